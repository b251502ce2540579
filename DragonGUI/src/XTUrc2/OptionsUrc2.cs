/*
 * Edits a Urc2 unit's options. The engine constructor copies the bank-tracking state, zone 1's
 * display group code and the backlight timeout from m_options into the controls. OK writes them
 * back, but only when the bank-tracking control reports no conflicts. The design-time constructor
 * never loads m_options, so its controls keep their designer defaults.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using telvato;
using SelvaRa;

namespace XTUrc2
{
	/// <summary>
	/// Options Control for the Urc2
	/// </summary>
	public class OptionsUrc2 : BaseUnit.BaseOptions
	{
        private XTGroupCode rc68GroupCode;
        private GroupBox grpBankTrack;
        private XTBankTrack bnkTracking;
        private GroupBox grpSleepTimeOut;
        private ComboBox cmbSleepTimeout;
		private System.ComponentModel.Container components = null;

        [DesignOnly(true)]
		public OptionsUrc2()
		{
			InitializeComponent();
		}

		public OptionsUrc2( telvato.CDEGlobalEngine engine ) : base( engine )
		{
			InitializeComponent();
            // This must follow InitializeComponent, because UpdateDisplay writes into the controls
            // that InitializeComponent creates.
            UpdateDisplay();
		}

        private void UpdateDisplay()
        {
            if (m_options != null)
            {
                this.bnkTracking.SetBankInfo(m_options.BankTrackingOptions);
                this.rc68GroupCode.GroupCode = m_options.GetZoneOptions(1).Rc68DisplayGroupCode;
				int sleeptime = m_options.BackLightTimeout;
				// The combo box lists 0 to 10 in order, so the timeout doubles as the item index;
				// a stored value above 10, for example 15, is shown as item 6.
				if(sleeptime >10)
				{ 
					sleeptime = 6;
				}
				cmbSleepTimeout.SelectedIndex = sleeptime;
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.rc68GroupCode = new SelvaRa.XTGroupCode();
            this.grpBankTrack = new System.Windows.Forms.GroupBox();
            this.bnkTracking = new SelvaRa.XTBankTrack();
            this.grpSleepTimeOut = new System.Windows.Forms.GroupBox();
            this.cmbSleepTimeout = new System.Windows.Forms.ComboBox();
            this.grpBankTrack.SuspendLayout();
            this.grpSleepTimeOut.SuspendLayout();
            this.SuspendLayout();
            // 
            // rc68GroupCode
            // 
            this.rc68GroupCode.Caption = "Group Code";
            this.rc68GroupCode.Location = new System.Drawing.Point(8, 253);
            this.rc68GroupCode.Name = "rc68GroupCode";
            this.rc68GroupCode.Size = new System.Drawing.Size(320, 72);
            this.rc68GroupCode.TabIndex = 24;
            // 
            // grpBankTrack
            // 
            this.grpBankTrack.Controls.Add(this.bnkTracking);
            this.grpBankTrack.Location = new System.Drawing.Point(8, 77);
            this.grpBankTrack.Name = "grpBankTrack";
            this.grpBankTrack.Size = new System.Drawing.Size(320, 168);
            this.grpBankTrack.TabIndex = 23;
            this.grpBankTrack.TabStop = false;
            this.grpBankTrack.Text = "Bank Tracking";
            // 
            // bnkTracking
            // 
            this.bnkTracking.ChangeConflictingSourcesColor = false;
            this.bnkTracking.Location = new System.Drawing.Point(8, 24);
            this.bnkTracking.Name = "bnkTracking";
            this.bnkTracking.Size = new System.Drawing.Size(304, 136);
            this.bnkTracking.TabIndex = 0;
            // 
            // grpSleepTimeOut
            // 
            this.grpSleepTimeOut.Controls.Add(this.cmbSleepTimeout);
            this.grpSleepTimeOut.Location = new System.Drawing.Point(8, 6);
            this.grpSleepTimeOut.Name = "grpSleepTimeOut";
            this.grpSleepTimeOut.Size = new System.Drawing.Size(320, 64);
            this.grpSleepTimeOut.TabIndex = 25;
            this.grpSleepTimeOut.TabStop = false;
            this.grpSleepTimeOut.Text = "Sleep Timeout (0 - 10 Seconds)";
            // 
            // cmbSleepTimeout
            // 
            this.cmbSleepTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSleepTimeout.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cmbSleepTimeout.Location = new System.Drawing.Point(80, 24);
            this.cmbSleepTimeout.Name = "cmbSleepTimeout";
            this.cmbSleepTimeout.Size = new System.Drawing.Size(160, 21);
            this.cmbSleepTimeout.TabIndex = 0;
            // 
            // OptionsUrc2
            // 
            this.Controls.Add(this.grpSleepTimeOut);
            this.Controls.Add(this.rc68GroupCode);
            this.Controls.Add(this.grpBankTrack);
            this.Name = "OptionsUrc2";
            this.Size = new System.Drawing.Size(336, 392);
            this.Controls.SetChildIndex(this.grpBankTrack, 0);
            this.Controls.SetChildIndex(this.rc68GroupCode, 0);
            this.Controls.SetChildIndex(this.grpSleepTimeOut, 0);
            this.grpBankTrack.ResumeLayout(false);
            this.grpSleepTimeOut.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void UpdateOptions()
        {
            if (m_options != null)
            {
                this.bnkTracking.SaveBankInfoState(m_options.BankTrackingOptions);
                m_options.GetZoneOptions(1).Rc68DisplayGroupCode = rc68GroupCode.GroupCode;
				// With no item chosen SelectedIndex is -1, and the stored timeout is left
				// unchanged.
				if(cmbSleepTimeout.SelectedIndex >= 0)
				{	
					m_options.BackLightTimeout = cmbSleepTimeout.SelectedIndex;	
				}
            }
        }


		protected override void btnOk_Click(object sender, System.EventArgs e)
		{
            // On a conflict nothing is saved and the base handler is skipped, so the dialog stays
            // open.
            if (!bnkTracking.BankTrakingConflicts())
            {
                UpdateOptions();
                base.btnOk_Click(sender, e);
            }
		}

	}
}
