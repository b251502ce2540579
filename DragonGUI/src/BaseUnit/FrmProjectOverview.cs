/*
 * Shows a borderless form filled by one SelvaRa.ProjectOverview control, passes a BaseUnitCtrl on
 * to that control, and disposes it along with the form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BaseUnit
{
	public class FrmProjectOverview : Form
	{
		private System.ComponentModel.IContainer components;
		private SelvaRa.ProjectOverview sourceOverview;

		/// <summary>
		/// This property is write-only, so the form keeps no copy of the value and cannot read it
		/// back.
		/// </summary>
		public BaseUnitCtrl BaseUnit
		{
			set
			{
				if (sourceOverview != null)
				{
					sourceOverview.BaseUnitCtrl = value;
				}
			}
		}

		#region Constructor/Destructor

		public FrmProjectOverview()
		{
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

				if (sourceOverview != null)
				{
					sourceOverview.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Other Functions

		private void InitializeComponent()
		{
			this.sourceOverview = new SelvaRa.ProjectOverview();
			this.SuspendLayout();
			// 
			// sourceOverview
			// 
			this.sourceOverview.Dock = DockStyle.Fill;
			this.sourceOverview.Location = new System.Drawing.Point(0, 0);
			this.sourceOverview.Name = "sourceOverview";
			this.sourceOverview.Size = new System.Drawing.Size(292, 470);
			this.sourceOverview.TabIndex = 0;
			// 
			// FrmProjectOverview
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 470);
			this.Controls.Add(this.sourceOverview);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FrmProjectOverview";
			this.Text = "Project Overview";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
