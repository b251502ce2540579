/*
 * Wraps the serial settings control in the shared OK/Cancel frame, copying a GUIRs232Settings into
 * the control and, on OK, back into the same object.
 */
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
		private SelvaRa.XTRs232PortSettings xtRs232PortSettings;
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
				// With null the control keeps its current choices.
				if (m_settings != null)
				{
					xtRs232PortSettings.eBaudRate = m_settings.BaudRate;
					xtRs232PortSettings.eDataBits = m_settings.DataBits;
					xtRs232PortSettings.eParity = m_settings.Parity;
					xtRs232PortSettings.eStopBits = m_settings.StopBits;
				}
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// OK without a given Settings creates one, so Settings is never null after OK.
			if (m_settings == null)
			{
				m_settings = new GUIRs232Settings();
			}
			// The given object is changed in place, so its other holders see the new values too.
			m_settings.BaudRate = xtRs232PortSettings.eBaudRate;
			m_settings.DataBits = xtRs232PortSettings.eDataBits;
			m_settings.Parity = xtRs232PortSettings.eParity;
			m_settings.StopBits = xtRs232PortSettings.eStopBits;
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.xtRs232PortSettings = new SelvaRa.XTRs232PortSettings();
			this.SuspendLayout();
			// 
			// xtRs232PortSettings
			// 
			this.xtRs232PortSettings.Location = new System.Drawing.Point(0, 0);
			this.xtRs232PortSettings.Name = "xtRs232PortSettings";
			this.xtRs232PortSettings.Size = new System.Drawing.Size(238, 173);
			this.xtRs232PortSettings.TabIndex = 0;
			InitializeDialog("RS232 Settings", new System.Drawing.Size(240, 210), new System.Drawing.Point(77, 180), new EventHandler(this.btnOk_Click), true, this.xtRs232PortSettings);
			this.ResumeLayout(false);
		}
	}
}
