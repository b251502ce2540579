namespace TalnoNix
{
    partial class MacroListSP4
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroListSP4));
            this.tsRouterPort = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRouterPortCombo = new System.Windows.Forms.ToolStripComboBox();
            this.SuspendLayout();
            // 
            // ilMacro
            // 
            this.ilMacro.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMacro.ImageStream")));
            this.ilMacro.Images.SetKeyName(0, "");
            this.ilMacro.Images.SetKeyName(1, "");
            this.ilMacro.Images.SetKeyName(2, "");
            this.ilMacro.Images.SetKeyName(3, "");
            this.ilMacro.Images.SetKeyName(4, "");
            this.ilMacro.Images.SetKeyName(5, "");
            // 
            // tsRouterPort
            // 
            this.tsRouterPort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRouterPortCombo});
            this.tsRouterPort.Name = "tsRouterPort";
            this.tsRouterPort.Size = new System.Drawing.Size(152, 22);
            this.tsRouterPort.Text = "Router Port";
            // 
            // tsRouterPortCombo
            // 
            this.tsRouterPortCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsRouterPortCombo.Name = "tsRouterPortCombo";
            this.tsRouterPortCombo.Size = new System.Drawing.Size(121, 21);
            this.tsRouterPortCombo.SelectedIndexChanged += new System.EventHandler(this.tsRouterPortCombo_SelectedIndexChanged);
            // 
            // MacroListSP4
            // 
            this.Name = "MacroListSP4";
            this.Size = new System.Drawing.Size(171, 193);
            this.Load += new System.EventHandler(this.MacroListSP4_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem tsRouterPort;
        private System.Windows.Forms.ToolStripComboBox tsRouterPortCombo;
    }
}
