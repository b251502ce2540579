using System;
using System.Windows.Forms;
using telvato.marshal;

namespace GUICommon
{
	/// <summary>
	/// A dialog around the RF2IR settings control: the network ID, name and serial settings of
	/// each receiver. OK writes the edits back into the receivers; Cancel leaves them as they were.
	/// </summary>
	public class FrmRFIrSettings : FrmOkCancel
	{
		private XTXTR39.XTRFIrSettings xtRFIrSettings;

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

		private void btnOk_Click(object sender, EventArgs e)
		{
			xtRFIrSettings.ApplyChanges();
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.xtRFIrSettings = new XTXTR39.XTRFIrSettings();
			this.SuspendLayout();
			// 
			// xtRFIrSettings
			// 
			this.xtRFIrSettings.Location = new System.Drawing.Point(0, 0);
			this.xtRFIrSettings.Name = "xtRFIrSettings";
			this.xtRFIrSettings.Size = new System.Drawing.Size(250, 255);
			this.xtRFIrSettings.TabIndex = 0;
			InitializeDialog("RF2IR Settings", new System.Drawing.Size(252, 292), new System.Drawing.Point(88, 262), new EventHandler(this.btnOk_Click), true, this.xtRFIrSettings);
			this.ResumeLayout(false);
		}
	}
}
