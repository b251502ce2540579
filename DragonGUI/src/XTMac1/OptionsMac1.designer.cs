namespace XTMac1
{
    partial class OptionsMac1
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtGroupCode = new SelvaRa.XTGroupCode();
            this.SuspendLayout();
            // 
            // xtGroupCode
            // 
            this.xtGroupCode.Caption = "Group Code";
            this.xtGroupCode.Location = new System.Drawing.Point(32, 8);
            this.xtGroupCode.Name = "xtGroupCode";
            this.xtGroupCode.Size = new System.Drawing.Size(112, 88);
            this.xtGroupCode.TabIndex = 19;
            // 
            // OptionsMac1
            // 
            this.Controls.Add(this.xtGroupCode);
            this.Name = "OptionsMac1";
            this.Size = new System.Drawing.Size(176, 160);
            this.Controls.SetChildIndex(this.xtGroupCode, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private SelvaRa.XTGroupCode xtGroupCode;
    }
}
