namespace XTUrc2
{
    partial class Urc2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ctxMnuGTL = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuGTLCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLDeleteBegin = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLDeleteKey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLDeleteBank = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLPunchBegin = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLPunch = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMnuGTL.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_canvas
            // 
            this.m_canvas.Location = new System.Drawing.Point(0, 25);
            // 
            // ctxMnuGTL
            // 
            this.ctxMnuGTL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuGTLCopy,
            this.mnuGTLPaste,
            this.mnuGTLDeleteBegin,
            this.mnuGTLDeleteKey,
            this.mnuGTLDeleteBank,
            this.mnuGTLDeleteAll,
            this.mnuGTLPunchBegin,
            this.mnuGTLPunch});
            this.ctxMnuGTL.Name = "ctxMnuGTL";
            this.ctxMnuGTL.Size = new System.Drawing.Size(143, 148);
            this.ctxMnuGTL.Text = "Context Menu";
            // 
            // mnuGTLCopy
            // 
            this.mnuGTLCopy.Name = "mnuGTLCopy";
            this.mnuGTLCopy.Size = new System.Drawing.Size(142, 22);
            this.mnuGTLCopy.Text = "Copy Macro";
            this.mnuGTLCopy.Click += new System.EventHandler(this.mnuGTLCopy_Click);
            // 
            // mnuGTLPaste
            // 
            this.mnuGTLPaste.Name = "mnuGTLPaste";
            this.mnuGTLPaste.Size = new System.Drawing.Size(142, 22);
            this.mnuGTLPaste.Text = "Paste";
            this.mnuGTLPaste.Click += new System.EventHandler(this.mnuGTLPaste_Click);
            // 
            // mnuGTLDeleteBegin
            // 
            this.mnuGTLDeleteBegin.Name = "mnuGTLDeleteBegin";
            this.mnuGTLDeleteBegin.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuGTLDeleteKey
            // 
            this.mnuGTLDeleteKey.Name = "mnuGTLDeleteKey";
            this.mnuGTLDeleteKey.Size = new System.Drawing.Size(142, 22);
            this.mnuGTLDeleteKey.Text = "Delete Key";
            this.mnuGTLDeleteKey.Click += new System.EventHandler(this.mnuGTLDeleteKey_Click);
            // 
            // mnuGTLDeleteBank
            // 
            this.mnuGTLDeleteBank.Name = "mnuGTLDeleteBank";
            this.mnuGTLDeleteBank.Size = new System.Drawing.Size(142, 22);
            this.mnuGTLDeleteBank.Text = "Delete Bank";
            this.mnuGTLDeleteBank.Click += new System.EventHandler(this.mnuGTLDeleteBank_Click);
            // 
            // mnuGTLDeleteAll
            // 
            this.mnuGTLDeleteAll.Name = "mnuGTLDeleteAll";
            this.mnuGTLDeleteAll.Size = new System.Drawing.Size(142, 22);
            this.mnuGTLDeleteAll.Text = "Delete All";
            this.mnuGTLDeleteAll.Click += new System.EventHandler(this.mnuGTLDeleteAll_Click);
            // 
            // mnuGTLPunchBegin
            // 
            this.mnuGTLPunchBegin.Name = "mnuGTLPunchBegin";
            this.mnuGTLPunchBegin.Size = new System.Drawing.Size(139, 6);
            // 
            // mnuGTLPunch
            // 
            this.mnuGTLPunch.Name = "mnuGTLPunch";
            this.mnuGTLPunch.Size = new System.Drawing.Size(142, 22);
            this.mnuGTLPunch.Text = "Punch";
            this.mnuGTLPunch.Click += new System.EventHandler(this.mnuGTLPunch_Click);
            // 
            // Urc2
            // 
            this.Name = "Urc2";
            this.Size = new System.Drawing.Size(187, 211);
            this.Load += new System.EventHandler(this.Urc2_Load);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.ctxMnuGTL.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip ctxMnuGTL;
        private System.Windows.Forms.ToolStripMenuItem mnuGTLCopy;
        private System.Windows.Forms.ToolStripSeparator mnuGTLDeleteBegin;
        private System.Windows.Forms.ToolStripMenuItem mnuGTLDeleteKey;
        private System.Windows.Forms.ToolStripMenuItem mnuGTLDeleteBank;
        private System.Windows.Forms.ToolStripMenuItem mnuGTLDeleteAll;
        private System.Windows.Forms.ToolStripMenuItem mnuGTLPaste;
        private System.Windows.Forms.ToolStripMenuItem mnuGTLPunch;
        private System.Windows.Forms.ToolStripSeparator mnuGTLPunchBegin;
    }
}
