/*
 * Wraps a macro list handed in by the caller in a borderless form that the list fills, so the list
 * can be shown as a dockable page; disposing the form disposes the list too.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BaseUnit
{
	/// <summary>
	/// The dockable window that holds a unit's macro list. The unit control creates it around its
	/// list and owns it.
	/// </summary>
	public class FrmMacro : Form
	{
		private System.ComponentModel.IContainer components;
		private BaseMacroList macroList;

		#region Constructor/Destructor

		public FrmMacro(BaseMacroList ctrl)
		{
			macroList = ctrl;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// The list was made by the caller, yet its life ends here with the form's.
				if (macroList != null)
				{
					macroList.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Other Functions

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// macroList
			// 
			if (this.macroList != null)
			{
				this.macroList.Dock = DockStyle.Fill;
				this.macroList.Location = new System.Drawing.Point(0, 0);
				this.macroList.TabIndex = 0;
				this.Controls.Add(this.macroList);
			}
			// 
			// FrmMacro
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 470);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FrmMacro";
			this.Text = "Macro";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
