namespace XTSmartpad3
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using BaseUnit;

	/// <summary>
	/// Summary description for MacroList.
	/// </summary>
	public class MacroListSP3 : BaseUnit.BaseMacroList
	{
		/// <summary>
		/// Holds components that Dispose releases; stays null unless the designer adds any.
		/// </summary>
		private System.ComponentModel.IContainer components;

        public MacroListSP3()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed parts are released, and only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroListSP3));
            this.SuspendLayout();
            this.ilMacro.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMacro.ImageStream")));
            this.ilMacro.Images.SetKeyName(0, "");
            this.ilMacro.Images.SetKeyName(1, "");
            this.ilMacro.Images.SetKeyName(2, "");
            this.ilMacro.Images.SetKeyName(3, "");
            this.ilMacro.Images.SetKeyName(4, "");
            this.ilMacro.Images.SetKeyName(5, "");
            this.Name = "MacroListSP3";
            this.Size = new System.Drawing.Size(299, 315);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
