/*
 * Learns an IR code for one command through the CDEBCI engine. The caller sets BCIEngine,
 * ToggleMode and Command before showing it. Learn calls the engine and closes the dialog with OK
 * on success, or keeps it open with a retry message on failure, so LearnIRSuccess reads true only
 * after a learn that worked.
 */
using System;
using System.Windows.Forms;
using telvato;
using telvato.marshal;
using telvato.ManagedEnums;

namespace DragonGUI.BCI
{
    /// <summary>
    /// Learns the IR code of one command from the learning device. LearnIRSuccess tells whether a
    /// code was learned into the command.
    /// </summary>
    public class FrmLearnIR : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblMessage;
        private Button btnLearn;
        private Button btnClose;

        private CDEBCI m_bci;
        private BciToggleRecordType m_toggleMode;
        private GUIBCICommand m_command;
        private bool m_learnIRSuccess;

        public FrmLearnIR()
        {
            InitializeComponent();
        }

        #region properties

        public CDEBCI BCIEngine
        {
            set { m_bci = value; }
        }

        public BciToggleRecordType ToggleMode
        {
            set { m_toggleMode = value; }
        }

        public GUIBCICommand Command
        {
            set
            {
                m_command = value;
                // With a null command the message shows empty quotes where the name would be.
                lblMessage.Text = "Point the remote control at the learning device, press Learn, then press the button for \""
                    + ((m_command != null) ? m_command.Name : string.Empty) + "\".";
            }
        }

        public bool LearnIRSuccess
        {
            get { return m_learnIRSuccess; }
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

        private void btnLearn_Click(object sender, EventArgs e)
        {
            // Without an engine or a command the click does nothing and LearnIRSuccess keeps its
            // value.
            if (m_bci != null && m_command != null)
            {
                using (new CalveRio.WaitCursor())
                {
                    m_learnIRSuccess = m_bci.LearnIR(m_command, m_toggleMode);
                }

                if (m_learnIRSuccess)
                {
                    // Setting DialogResult on a modal form closes it, so success ends the dialog
                    // with no further click.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    lblMessage.Text = "No IR code was learned. Press Learn to try again.";
                }
            }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnLearn = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(320, 60);
            // 
            // btnLearn
            // 
            this.btnLearn.Location = new System.Drawing.Point(176, 80);
            this.btnLearn.Name = "btnLearn";
            this.btnLearn.Size = new System.Drawing.Size(75, 23);
            this.btnLearn.TabIndex = 0;
            this.btnLearn.Text = "Learn";
            this.btnLearn.Click += new EventHandler(this.btnLearn_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(257, 80);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Cancel";
            // 
            // FrmLearnIR
            // 
            this.AcceptButton = this.btnLearn;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(344, 113);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnLearn);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLearnIR";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Learn IR";
            this.ResumeLayout(false);
        }
    }
}
