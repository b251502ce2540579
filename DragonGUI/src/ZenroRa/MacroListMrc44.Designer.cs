namespace ZenroRa
{
    partial class MacroListMrc44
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroListMrc44));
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
            // lvMacro
            // 
            this.lvMacro.Size = new System.Drawing.Size(252, 127);
            // 
            // MacroListMrc44
            // 
            this.Name = "MacroListMrc44";
            this.Size = new System.Drawing.Size(252, 311);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
