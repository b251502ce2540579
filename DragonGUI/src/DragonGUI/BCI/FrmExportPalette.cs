/*
 * Lets the user choose a file and export through the CDEBCI engine given to the constructor. The
 * host sets the properties before showing the form: PalettePath fills the file box with a default
 * name, and Browse may replace it. Export passes the box's text and the two export flags to the
 * engine and reports the result in the form. Close only ends the dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DragonGUI.BCI
{
    /// <summary>
    /// Exports the palette to a file, by default in the palette folder.
    /// </summary>
    public class FrmExportPalette : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private Label lblMessage;
        private Button btnExport;
        private Button btnClose;

        private telvato.CDEBCI m_bci = null;
        private string m_palettePath = string.Empty;
        private string m_startupDirectory = string.Empty;
        private bool m_exportCmdWithIROnly;
        private bool m_exportUEI;

        public FrmExportPalette(telvato.CDEBCI bci)
        {
            m_bci = bci;
            InitializeComponent();
        }

        #region properties

        /// <summary>
        /// The folder the file goes to unless the user picks another.
        /// </summary>
        public string PalettePath
        {
            set
            {
                m_palettePath = (value != null) ? value : string.Empty;
                // Setting it replaces whatever is in the box; with a null or empty path the box
                // holds just "Exported Palette.xml".
                txtFile.Text = Path.Combine(m_palettePath, "Exported Palette.xml");
            }
        }

        /// <summary>
        /// Where the file dialog opens when the palette folder does not exist.
        /// </summary>
        public string StartupDirectory
        {
            set { m_startupDirectory = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// Export only the commands that hold an IR code.
        /// </summary>
        public bool ExportCmdWithIROnly
        {
            set { m_exportCmdWithIROnly = value; }
        }

        /// <summary>
        /// Export the IR library as well.
        /// </summary>
        public bool ExportUEI
        {
            set { m_exportUEI = value; }
        }

        #endregion /properties

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Palette files (*.xml)|*.xml";
                dlg.OverwritePrompt = true;
                // A path that is empty or does not exist falls back to the startup directory.
                dlg.InitialDirectory = Directory.Exists(m_palettePath) ? m_palettePath : m_startupDirectory;
                // Only the file-name part of the box is offered; the folder comes from
                // InitialDirectory.
                dlg.FileName = Path.GetFileName(txtFile.Text);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dlg.FileName;
                }
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // With no engine or an empty box the click does nothing and shows no message.
            if (m_bci != null && txtFile.Text.Length > 0)
            {
                bool success;
                using (new CalveRio.WaitCursor())
                {
                    // The export runs on the UI thread, so the form does not respond until it
                    // returns.
                    success = m_bci.ExportBCI(txtFile.Text, m_exportCmdWithIROnly, m_exportUEI);
                }
                // Shows the file name only, e.g. "Exported to Exported Palette.xml." for the
                // default box.
                lblMessage.Text = success ? "Exported to " + Path.GetFileName(txtFile.Text) + "." : "Failed to export.";
            }
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.txtFile = new TextBox();
            this.btnBrowse = new Button();
            this.lblMessage = new Label();
            this.btnExport = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(9, 15);
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "File:";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(45, 12);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(261, 20);
            this.txtFile.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(312, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(9, 45);
            this.lblMessage.Name = "lblMessage";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(231, 70);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(312, 70);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            // 
            // FrmExportPalette
            // 
            this.AcceptButton = this.btnExport;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(399, 103);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExportPalette";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export Palette";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
