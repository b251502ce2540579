/*
 * Runs an import of a set of files through an engine object, showing progress on a bar and listing
 * the components it reports in a tree grouped by brand. The caller sets Engine and Files before
 * the form loads. Load hooks the engine's progress, component and finish events, resets the
 * controls and then starts the import. Any event may arrive off the UI thread, so each handler
 * hands the work to the UI thread with BeginInvoke when InvokeRequired. OK stays disabled until
 * the finish event arrives, and the designer's Dispose unhooks the same three handlers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
namespace DragonGUI.BCI
{
    public partial class FrmImportPalette : Form
    {
        /// <summary>
        /// Only stored here; Initialize and ImportPalette both do nothing while it is null, so it
        /// must be set before the form loads.
        /// </summary>
        private telvato.CDEBCI m_bci = null;
        private string[] m_files = null;

        public FrmImportPalette()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize must run first so the handlers are attached before ImportBCI starts; events
        /// raised before hooking would be lost, leaving OK disabled and the tree empty.
        /// </summary>
        private void FrmImportPalette_Load(object sender, EventArgs e)
        {
            Initialize();
            ImportPalette();
        }

        #region properties

        public telvato.CDEBCI Engine
        {
            set { m_bci = value; }
        }

        public string[] Files
        {
            set { m_files = value; }
        }

        #endregion /properties

        #region methods

        /// <summary>
        /// With no engine nothing is hooked or reset, and OK keeps the enabled state the designer
        /// left it in.
        /// </summary>
        private void Initialize()
        {
            if (m_bci != null)
            {
                // hook up the events 
                m_bci.ImportBCIProgressEvent += new telvato.CDEBCI.__Delegate_ImportBCIProgressEvent(m_bci_ImportBCIProgressEvent);
                m_bci.ImportedComponentEvent += new telvato.CDEBCI.__Delegate_ImportedComponentEvent(m_bci_ImportedComponentEvent);
                m_bci.ImportBCIFinishEvent += new telvato.CDEBCI.__Delegate_ImportBCIFinishEvent(m_bci_ImportBCIFinishEvent);

                this.SuspendLayout();

                btnOK.Enabled = false;
                pbImport.Maximum = 100;
                pbImport.Minimum = 0;
                pbImport.Value = 0;
                tvImportedItems.Nodes.Clear();

                btnOK.Enabled = false;
                this.ResumeLayout();
            }
        }

        #endregion /methods

        #region bci event handlers

        /// <summary>
        /// BeginInvoke queues the call and returns, so the engine's thread does not wait for the UI
        /// thread.
        /// </summary>
        private void m_bci_ImportBCIFinishEvent()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new telvato.CDEBCI.__Delegate_ImportBCIFinishEvent(ImportFinished));
            }
            else
            {
                ImportFinished();
            }
        }

        /// <summary>
        /// The only place OK is enabled again after Initialize and ImportPalette disable it.
        /// </summary>
        private void ImportFinished()
        {
            btnOK.Enabled = true;
        }

        /// <summary>
        /// pct lands straight on a bar whose range Initialize set to 0..100, and ProgressBar.Value
        /// throws for values outside Minimum..Maximum. On a failed file the filename text is
        /// replaced by the error message.
        /// </summary>
        private void UpdateProgress(string filename, uint pct, bool success)
        {
            this.SuspendLayout();

            pbImport.Value = (int)pct;
            lblMessage.Text = "Filename: " + Path.GetFileName(filename);

            // error control
            if (!success || pct == 100)
            {
                if (!success)
                {
                    lblMessage.Text = "Unknown error. Failed to import.";
                }


            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Brand nodes are looked up by key, which CreateBrandNode sets to the brand text, so
        /// matching is exact on that string; returns null when absent.
        /// </summary>
        private TreeNode GetBrandNode(string brand)
        {
            TreeNode brandNode = null;

            // see if the brand node exist 
            if (tvImportedItems.Nodes.ContainsKey(brand))
            {
                brandNode = tvImportedItems.Nodes[brand];
            }

            return brandNode;
        }

        private TreeNode CreateBrandNode(string brand)
        {
            return tvImportedItems.Nodes.Add(brand, brand);
        }

        /// <summary>
        /// Components are appended under their brand with no duplicate check: a component reported
        /// twice appears twice. The brand node is expanded after each add so new entries stay
        /// visible.
        /// </summary>
        private void ImportedComponent(string brand, string component)
        {
            // see if the brand node exists, if not create it
            TreeNode brandNode = GetBrandNode(brand);

            // create a new brand node 
            if (brandNode == null)
            {
                brandNode = CreateBrandNode(brand);
            }

            if (brandNode != null)
            {
                brandNode.Nodes.Add(component);
                brandNode.Expand();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Does nothing unless both engine and a non-empty file list are set. ImportBCI is given an
        /// ArrayList, so the array is copied element by element; the label shows the first file's
        /// name until progress events replace it.
        /// </summary>
        public void ImportPalette()
        {
            if (m_bci != null && m_files != null && m_files.Length > 0)
            {
                ArrayList fileList = new ArrayList();
                foreach (string s in m_files)
                {
                    fileList.Add(s);
                }

                // see if we have any files, if we do show the first file name
                if (fileList.Count > 0)
                {
                    lblMessage.Text = Path.GetFileName(fileList[0] as string);
                }

                // import 
                m_bci.ImportBCI(fileList);
                btnOK.Enabled = false;
            }
        }
        #endregion /public methods

        #region bci events
        private void m_bci_ImportBCIProgressEvent(string filename, uint pct, bool success)
        {
            if (InvokeRequired)
            {
                // The three event arguments are packed into an object array in the delegate's
                // parameter order for BeginInvoke.
                BeginInvoke(new telvato.CDEBCI.__Delegate_ImportBCIProgressEvent(UpdateProgress), new object[] { filename, pct, success });
            }
            else
            {
                UpdateProgress(filename, pct, success);
            }
        }

        private void m_bci_ImportedComponentEvent(string brand, string component)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new telvato.CDEBCI.__Delegate_ImportedComponentEvent(ImportedComponent), new object[] { brand, component });
            }
            else
            {
                ImportedComponent(brand, component);
            }
        }

        #endregion /bci events

        #region button event handlers

        /// <summary>
        /// Setting DialogResult reports OK to a caller using ShowDialog; Close then shuts the form.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion /button event handlers
    }
}
