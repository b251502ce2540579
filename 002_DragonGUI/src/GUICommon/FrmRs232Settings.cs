using System;
using System.Windows.Forms;
using telvato.marshal;

namespace GUICommon
{
	/// <summary>
	/// A dialog around the serial settings control. OK copies the chosen baud rate, data bits,
	/// parity and stop bits into Settings; Cancel leaves Settings as it was given.
	/// </summary>
	public class FrmRs232Settings : Form
	{
		private System.ComponentModel.IContainer components = null;
		private SelvaRa.SyroLia syroLia;
		private Button btnOk;
		private Button btnCancel;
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
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// syroLia
			// 
			this.syroLia.Location = new System.Drawing.Point(0, 0);
			this.syroLia.Name = "syroLia";
			this.syroLia.Size = new System.Drawing.Size(238, 173);
			this.syroLia.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(77, 180);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(158, 180);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// FrmRs232Settings
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(240, 210);
			this.Controls.Add(this.syroLia);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmRs232Settings";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "RS232 Settings";
			this.ResumeLayout(false);
		}
	}
}
