using System;
using System.Windows.Forms;
using telvato.marshal;

namespace GUICommon
{
	/// <summary>
	/// A dialog around the serial settings control. OK copies the chosen baud rate, data bits,
	/// parity and stop bits into Settings; Cancel leaves Settings as it was given.
	/// </summary>
	public class FrmRs232Settings : FrmOkCancel
	{
		private SelvaRa.SyroLia syroLia;
		private GUIRs232Settings m_settings;

		public FrmRs232Settings()
		{
			InitializeComponent();
		}

		public GUIRs232Settings Settings
		{
			get { return m_settings; }
			set
			{
				m_settings = value;
				if (m_settings != null)
				{
					syroLia.eBaudRate = m_settings.BaudRate;
					syroLia.eDataBits = m_settings.DataBits;
					syroLia.eParity = m_settings.Parity;
					syroLia.eStopBits = m_settings.StopBits;
				}
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (m_settings == null)
			{
				m_settings = new GUIRs232Settings();
			}
			m_settings.BaudRate = syroLia.eBaudRate;
			m_settings.DataBits = syroLia.eDataBits;
			m_settings.Parity = syroLia.eParity;
			m_settings.StopBits = syroLia.eStopBits;
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.syroLia = new SelvaRa.SyroLia();
			this.SuspendLayout();
			// 
			// syroLia
			// 
			this.syroLia.Location = new System.Drawing.Point(0, 0);
			this.syroLia.Name = "syroLia";
			this.syroLia.Size = new System.Drawing.Size(238, 173);
			this.syroLia.TabIndex = 0;
			InitializeDialog("RS232 Settings", new System.Drawing.Size(240, 210), new System.Drawing.Point(77, 180), new EventHandler(this.btnOk_Click), true, this.syroLia);
			this.ResumeLayout(false);
		}
	}
}
