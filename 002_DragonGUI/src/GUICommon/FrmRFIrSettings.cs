using System;
using System.Windows.Forms;
using telvato.marshal;

namespace GUICommon
{
	/// <summary>
	/// A dialog around the RF2IR settings control: the network ID, name and serial settings of
	/// each receiver. OK writes the edits back into the receivers; Cancel leaves them as they were.
	/// </summary>
	public class FrmRFIrSettings : Form
	{
		private System.ComponentModel.IContainer components = null;
		private XTXTR39.XTRFIrSettings xtRFIrSettings;
		private Button btnOk;
		private Button btnCancel;

		public FrmRFIrSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Hands the receivers to the settings control (spelt as its callers spell it).
		/// </summary>
		public void Initalize(GUIRFIrList RF2IRList)
		{
			xtRFIrSettings.Initialize(RF2IRList);
		}

		public GUIRFIr CurrentRFIr
		{
			get { return xtRFIrSettings.CurrentRFIr; }
			set { xtRFIrSettings.CurrentRFIr = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			xtRFIrSettings.ApplyChanges();
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.xtRFIrSettings = new XTXTR39.XTRFIrSettings();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// xtRFIrSettings
			// 
			this.xtRFIrSettings.Location = new System.Drawing.Point(0, 0);
			this.xtRFIrSettings.Name = "xtRFIrSettings";
			this.xtRFIrSettings.Size = new System.Drawing.Size(250, 255);
			this.xtRFIrSettings.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(88, 262);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(169, 262);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// FrmRFIrSettings
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(252, 292);
			this.Controls.Add(this.xtRFIrSettings);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmRFIrSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "RF2IR Settings";
			this.ResumeLayout(false);
		}
	}
}
