/*
 * Provides an options page for keypad addresses. For every address in the GUIOptionsSP3 range, it
 * caches a group code and a banking state read from the transaction engine. It shows the cached
 * pair for the address chosen in the hex up/down control and writes every cached pair back when OK
 * is pressed. Switching address first stores the on-screen values under the old address and then
 * loads the new one. Both switching and OK are refused while the bank-tracking control reports
 * conflicts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using telvato.BaseOptions;

namespace XTSmartpad3 
{
	public class OptionsSP3 : BaseUnit.BaseOptions
	{
		#region State Variables
		uint  m_keypadAddress;
		System.Windows.Forms.GroupBox grpBankTrack;
		private SelvaRa.XTBankTrack bnkTracking;
		System.Windows.Forms.Label label1;
		SelvaRa.XTNumericUpDown udKeypadAddress;
		System.ComponentModel.IContainer components;

		/// <summary>
		/// These caches are indexed directly by keypad address and sized LastKeypadAddress + 1, so
		/// the last address is itself a valid index.
		/// </summary>
		uint[] m_groupCodeState = new uint[GUIOptionsSP3.LastKeypadAddress + 1];
		SelvaRa.XTBankTrack.BankingState[] m_bankingState = new SelvaRa.XTBankTrack.BankingState[GUIOptionsSP3.LastKeypadAddress + 1]; 
		SelvaRa.XTGroupCode rc68GroupCode;
		#endregion

		#region Construction and Destruction
		
		[System.ComponentModel.DesignOnly(true)]
		public OptionsSP3()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public OptionsSP3(telvato.CDEGlobalEngine engine) : base(engine)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ReadInitialSettings();
			// m_keypadAddress still holds its default of 0 here, so the control and the loaded
			// cache slot refer to the same address.
			udKeypadAddress.Value = m_keypadAddress;
			UpdateDisplay();
		}
		#endregion

		#region Base Overrides
		
		protected telvato.CDETxnEngineSP3 TxnEngineSP3
		{
			get
			{
				// Returns null without an engine, which makes ReadInitialSettings, SaveOptions and
				// SetKeypadAddress do nothing.
				if (m_engine == null)
					return null;
				else
					return (TxnEngine as telvato.CDETxnEngineSP3);
			}
		}

		GUIOptionsSP3 SP3Options
		{
			get
			{
				return (m_options as GUIOptionsSP3);
			}
		}

		SelvaRa.XTBankTrack.BankingState CurrentBankingState
		{
			get
			{
				SelvaRa.XTBankTrack.BankingState bankState = null;
				// An out-of-range address reads as null here and as 0 for the group code, and
				// writes to it are dropped instead of throwing.
				if (m_keypadAddress < m_bankingState.Length)
					bankState = m_bankingState[m_keypadAddress];
				return bankState;
			}
			set
			{
				if (m_keypadAddress < m_bankingState.Length)
					m_bankingState[m_keypadAddress] = value;
			}
		}
		uint CurrentGroupCode
		{
			get
			{
				uint groupCode = 0;
				if (m_keypadAddress < m_groupCodeState.Length)
					groupCode = m_groupCodeState[m_keypadAddress];
				return groupCode;
			}
			set
			{
				if (m_keypadAddress < m_groupCodeState.Length)
					m_groupCodeState[m_keypadAddress] = value;
			}
		}
		void ReadInitialSettings()
		{
			if (null != TxnEngineSP3)
			{
				for (uint addr = GUIOptionsSP3.FirstKeypadAddress; addr <= GUIOptionsSP3.LastKeypadAddress; addr++)
				{
					GUIOptionsSP3 tmpOptions = TxnEngineSP3.GetGUIOptions(addr);
					if (tmpOptions != null)
					{
						// The group code comes from zone 1 only. If that zone is missing, the
						// cached code keeps its default of 0.
						if (tmpOptions.GetZoneOptions(1) != null)
							m_groupCodeState[addr] = tmpOptions.GetZoneOptions(1).Rc68DisplayGroupCode;
						m_bankingState[addr] = CreateBankingState(tmpOptions.BankTrackingOptions);
					}
				}
			}
		}
		void SaveCurrentState()
		{
			// Copies the values on screen into the slots for the displayed address, so they
			// survive an address change or a save.
			CurrentBankingState = bnkTracking.GetBankingInfo();
			CurrentGroupCode = rc68GroupCode.GroupCode;

		}
		void SaveBankingInfo(GUIOptionsBankTracking bankingOptions, SelvaRa.XTBankTrack.BankingState bankState)
		{
			if ((bankingOptions != null) && (bankState != null) )
			{
				for (uint source = SelvaRa.XTBankTrack.BankingState.FirstSource; source <= SelvaRa.XTBankTrack.BankingState.LastSource; source ++)
				{
					// Each source from FirstSource to LastSource gets a GUIBank carrying the level
					// cached for it.
					telvato.BaseOptions.GUIBank bank_source = new telvato.BaseOptions.GUIBank(source, bankState.GetBanking(source));
					if (bank_source != null)
						bankingOptions.AddBankTracking(bank_source);
				}
			}
		}
		void SaveOptions()
		{
			// Caching the page first keeps edits made to the displayed address since the last
			// switch; otherwise they would be lost.
			SaveCurrentState();
			// Save all settings back to the engine.
			if (null != TxnEngineSP3)
			{
				for (uint addr = GUIOptionsSP3.FirstKeypadAddress; addr <= GUIOptionsSP3.LastKeypadAddress; addr++)
				{
					GUIOptionsSP3 tmpOptions = TxnEngineSP3.GetGUIOptions(addr);
					if (tmpOptions != null)
					{
						if (tmpOptions.GetZoneOptions(1) != null)
							tmpOptions.GetZoneOptions(1).Rc68DisplayGroupCode = m_groupCodeState[addr];
						SaveBankingInfo(tmpOptions.BankTrackingOptions, m_bankingState[addr]);
					}
				}
			}
		}
		protected override void btnOk_Click(object sender, EventArgs e)
		{
			// When conflicts are reported, nothing is saved and the base OK handling is skipped.
			if (!this.bnkTracking.BankTrakingConflicts())
			{
				SaveOptions();
				base.btnOk_Click(sender, e);
			}
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent()
		{
			this.udKeypadAddress = new SelvaRa.XTNumericUpDown();
			this.grpBankTrack = new System.Windows.Forms.GroupBox();
			this.bnkTracking = new SelvaRa.XTBankTrack();
			this.label1 = new System.Windows.Forms.Label();
			this.rc68GroupCode = new SelvaRa.XTGroupCode();
			((System.ComponentModel.ISupportInitialize)(this.udKeypadAddress)).BeginInit();
			this.grpBankTrack.SuspendLayout();
			this.SuspendLayout();
			// 
			// udKeypadAddress
			// 
			this.udKeypadAddress.Hexadecimal = true;
			this.udKeypadAddress.Location = new System.Drawing.Point(148, 25);
			this.udKeypadAddress.Maximum = new System.Decimal(new int[] {
																			15,
																			0,
																			0,
																			0});
			this.udKeypadAddress.Name = "udKeypadAddress";
			this.udKeypadAddress.Size = new System.Drawing.Size(48, 20);
			this.udKeypadAddress.TabIndex = 23;
			this.udKeypadAddress.Wrappable = true;
			this.udKeypadAddress.Value = new System.Decimal(0);
			this.udKeypadAddress.ValueChanged += new System.EventHandler(this.udKeypadAddress_ValueChanged);
			// 
			// grpBankTrack
			// 
			this.grpBankTrack.Controls.Add(this.bnkTracking);
			this.grpBankTrack.Location = new System.Drawing.Point(8, 61);
			this.grpBankTrack.Name = "grpBankTrack";
			this.grpBankTrack.Size = new System.Drawing.Size(320, 168);
			this.grpBankTrack.TabIndex = 20;
			this.grpBankTrack.TabStop = false;
			this.grpBankTrack.Text = "Bank Tracking";
			// 
			// bnkTracking
			// 
			this.bnkTracking.ChangeConflictingSourcesColor = false;
			this.bnkTracking.Location = new System.Drawing.Point(8, 23);
			this.bnkTracking.Name = "bnkTracking";
			this.bnkTracking.Size = new System.Drawing.Size(304, 136);
			this.bnkTracking.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(146, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = "Address";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rc68GroupCode
			// 
			this.rc68GroupCode.Caption = "Group Code";
			this.rc68GroupCode.Location = new System.Drawing.Point(72, 241);
			this.rc68GroupCode.Name = "rc68GroupCode";
			this.rc68GroupCode.Size = new System.Drawing.Size(192, 72);
			this.rc68GroupCode.TabIndex = 22;
			// 
			// OptionsSP3
			// 
			this.Controls.Add(this.rc68GroupCode);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grpBankTrack);
			this.Controls.Add(this.udKeypadAddress);
			this.Name = "OptionsSP3";
			this.Size = new System.Drawing.Size(344, 376);
			this.Controls.SetChildIndex(this.udKeypadAddress, 0);
			this.Controls.SetChildIndex(this.grpBankTrack, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.rc68GroupCode, 0);
			((System.ComponentModel.ISupportInitialize)(this.udKeypadAddress)).EndInit();
			this.grpBankTrack.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region private Methods
		SelvaRa.XTBankTrack.BankingState CreateBankingState(GUIOptionsBankTracking banking)
		{
			SelvaRa.XTBankTrack.BankingState bankState = new SelvaRa.XTBankTrack.BankingState();
			for (uint source = SelvaRa.XTBankTrack.BankingState.FirstSource; source <= SelvaRa.XTBankTrack.BankingState.LastSource; source ++)
			{
				// Sources with no bank in the options keep the new BankingState's defaults. The
				// level is set by the bank's own SourceLevel.
				GUIBank bank = banking.GetBankBySource(source);
				if (bank != null)
				{
					bankState.SetBanking(bank.SourceLevel, bank.Bank);
				}
			}
			return bankState;
		}

		void UpdateDisplay()
		{
			// Update the Bank Tracking:
			bnkTracking.SetBankingInfo(m_bankingState[m_keypadAddress]);
			rc68GroupCode.GroupCode = m_groupCodeState[m_keypadAddress];
		}
		void SetKeypadAddress(uint address)
		{
			if (TxnEngineSP3 != null)
			{
				// Addresses outside the GUIOptionsSP3 range are ignored entirely, and the control
				// is not reset.
				if ((GUIOptionsSP3.FirstKeypadAddress <= address) && (address <= GUIOptionsSP3.LastKeypadAddress))
				{
					// With conflicts present, the switch is refused: the displayed values stay,
					// and the control is set back below.
					if (!this.bnkTracking.BankTrakingConflicts())
					{
						SaveCurrentState();
						m_keypadAddress = address;
						UpdateDisplay();
					}
					// Runs whether or not the switch happened, so the up/down either confirms the
					// new address or snaps back to the old one.
					udKeypadAddress.Value = m_keypadAddress;
				}
			}
		}



		private void udKeypadAddress_ValueChanged(object sender, EventArgs e)
		{
			SelvaRa.XTNumericUpDown ud = sender as SelvaRa.XTNumericUpDown;
			// Comparing with m_keypadAddress skips the change raised when SetKeypadAddress writes
			// the current address back, avoiding re-entry.
			if (ud!= null && m_keypadAddress != (uint)ud.Value)
			{
				SetKeypadAddress((uint)udKeypadAddress.Value);
			}
		}
		#endregion
	 
	}
}
