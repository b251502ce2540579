/*
 * Hosts a caller-supplied BaseOptions control in a fixed dialog, resizes the dialog to fit it on
 * load, and closes when the control raises its OK or Cancel event. The form owns the control and
 * disposes it with itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BaseUnit;
using GUICommon;

namespace DragonGUI
{
	public class FrmOptions : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private BaseUnit.BaseOptions m_options;

        public BaseUnit.BaseOptions OptionsCtrl { get { return m_options; } }

		/// <summary>
		/// The control must not be null, since its events are subscribed right away.
		/// </summary>
		public FrmOptions( BaseUnit.BaseOptions ctrl )
		{
			InitializeComponent();

			m_options = ctrl;

			this.Controls.Add( m_options );

			m_options.OkClickEvent += new System.EventHandler(m_options_OkClickEvent);
			m_options.CancelClickEvent += new System.EventHandler(m_options_CancelClickEvent);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_options.Dispose();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrmOptions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(282, 280);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmOptions";
			this.ShowInTaskbar = false;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.FrmOptions_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmOptions_Load(object sender, System.EventArgs e)
		{
			OptionsCtrl.Location = new System.Drawing.Point(0, 0 );
			OptionsCtrl.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top;
			OptionsCtrl.Visible = true;
			// Client size is taken from the control, replacing the designer's 282 by 280.
			this.ClientSize = OptionsCtrl.Size;
		}

		/// <summary>
		/// OK and Cancel both just close the form; no DialogResult is set here.
		/// </summary>
		private void m_options_OkClickEvent(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void m_options_CancelClickEvent(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
