/*
 * Edits an XTR39's options on two tabs. On Load it reads the bank-track group code from zone 1 of
 * the engine's server options and fills the RF2IR settings control from the engine's RF2IR list.
 * OK writes the group code back to zone 1 and applies the RF2IR edits. The transfer button guides
 * the user through setting an RF2IR to channel address F, applies the current edits to the
 * selected RF2IR and sends them through a modal progress dialog. Engine and option access goes
 * through properties that yield null when the engine is missing or of another type.
 */
#region Namespaces
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using telvato;
using GUICommon;
using SelvaRa;	
#endregion

namespace XTXTR39
{
	/// <summary>
	/// Options control for the XTR39.
	/// </summary>
	public class OptionsXTR39 : BaseUnit.BaseOptions
	{
		#region class data members
		private System.Windows.Forms.TabPage tpRFIr;
		private XTRFIrSettings RFIrSettings;
		private System.Windows.Forms.TabPage tpBanking;
		private XTGroupCode xtGroupCode;
		private System.Windows.Forms.TabControl tabOptions;
		private System.Windows.Forms.Button btnXferRFConfig;
		private System.ComponentModel.Container components = null;
		#endregion
		#region Constructor Destructor
		/// <summary>
		/// Desinger ctor, Dont use
		/// </summary>
		[DesignOnly(true)]
		public OptionsXTR39()
		{
			InitializeComponent();
		}
		/// <summary>
		/// normal user control ctor
		/// </summary>
		/// <param name="engine"></param>
		public OptionsXTR39( telvato.CDEGlobalEngine engine  )
				: base( engine )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion
		#region Private properties
		/// <summary>
		/// The as-cast yields null when the base engine is not an XTR39 engine, so each caller
		/// checks for null.
		/// </summary>
		private telvato.CDETxnEngineXTR39 TxnEngineXTR39
		{
			get 
			{
				if( TxnEngine == null )
					return null;
				return TxnEngine as telvato.CDETxnEngineXTR39;
			}
		}
		/// <summary>
		/// This is looked up afresh on every access, so each use sees the engine's current GUI
		/// options; it is null when there is no XTR39 engine or its options are not the SP4 type.
		/// </summary>
		private telvato.BaseOptions.GUIOptionsSP4 ServerOptions
		{
			get
			{
				telvato.BaseOptions.GUIOptionsSP4 serverOptions = null;
				if( TxnEngineXTR39  != null )
					serverOptions = TxnEngineXTR39.GUIOptions as telvato.BaseOptions.GUIOptionsSP4;
				return serverOptions;
			}
		}
		/// <summary>
		/// Getter / Setter for the bank track group code
		/// </summary>
		private uint BankTrackGroupCode
		{
			get
			{
				return this.xtGroupCode.GroupCode;
			}
			set
			{
				 xtGroupCode.GroupCode = value;
			}
		}
		#endregion

		#region Private data access methods
		/// <summary>
		/// save the current state of the options. If any information
		/// needs to be saved to the server ... do it here.
		/// </summary>
		/// <returns></returns>
		private bool SaveOptions()
		{
			// The result is true whenever server options exist, even if zone 1 is missing or is
			// not the SP4 zone type and so the group code is not written.
			bool res = false;
			if( ServerOptions != null )
			{
				telvato.BaseOptions.GUIZoneOptionsSP4 zoneOptions = ServerOptions.GetZoneOptions( 1 ) as 
					telvato.BaseOptions.GUIZoneOptionsSP4;
				if( zoneOptions != null )
					zoneOptions.BankTrackDisplayRc68Code = xtGroupCode.GroupCode;
				res = true;
			}
           	// RF2IR edits are applied whether or not server options exist.
           	RFIrSettings.ApplyChanges();
			return res;
		}
		/// <summary>
		/// get the current config params from the server
		/// </summary>
		private void ReadOptions()
		{
			if( ServerOptions != null )
			{
				telvato.BaseOptions.GUIZoneOptionsSP4 zoneOptions = ServerOptions.GetZoneOptions( 1 ) as 
					telvato.BaseOptions.GUIZoneOptionsSP4;
				if( zoneOptions != null )
					xtGroupCode.GroupCode = zoneOptions.BankTrackDisplayRc68Code;
			}
		}
		#endregion

		#region Event handlers
		private void OptionsXTR39_Load(object sender, System.EventArgs e)
		{
			// The group code is read before the RF2IR list is loaded; with no XTR39 engine,
			// Initialize is never called on the RF2IR control.
			ReadOptions();
			if( TxnEngineXTR39 != null )
			{
				RFIrSettings.Initialize(TxnEngineXTR39.GetRFIrList() );
			}
		}
		/// <summary>
		/// Define the button click handler.
		/// Call SaveOptions() to save the parameters.
		/// Call the base class's EventHandler..whch will terminate this dlg.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void btnOk_Click(object sender, System.EventArgs e)
		{
			// With no server options only the RF2IR changes are saved and no error is shown, but the
			// base handler still runs and closes the dialog.
			if( !SaveOptions() && ServerOptions != null )
			{
				MessageBox.Show(this,"Error setting options","Error!",MessageBoxButtons.OK,MessageBoxIcon.Stop);	
			}

			base.btnOk_Click (sender, e);

		}
        #endregion

        /// <summary>
        /// Handle the event to transfer the rfir configuration data to the hardware.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RFIrSettings_TransferRFIrConfigEvent(object sender, System.EventArgs e)
        {
            // These instructions for putting the RF2IR on channel address F are shown only when an
            // engine, its transfer object and a selected RF2IR all exist.
            string msg =
                "The RF2IR Series Modules are configured using an XTR39.\n"
                + "The RF2IR must be on Channel Address 'F' in order \n"
                + "to receive the configuration data.\n\n"
                + "Please follow the steps below:\n\n"
                + "1) Using the XTR39 programming cable, connect the XTR39 to the PC.\n\n"
                + "2) Place the RF2IR within 6 feet of the XTR39.\n\n"
                + "3) Remove power from the RF2IR.\n\n"
                + "4) Change the RF2IR Channel Address to 'F' using\n"
                + "    the rotary selector on the bottom of the RF2IR unit.\n\n"
                + "5) Re-apply power to the RF2IR.\n\n"
                + "6) Wait approximately 10 seconds for the IR and RF LEDs to turn off.\n\n"
                + "7) Press OK.";

            // validate that the modle and configuration (id) are valid
            if (TxnEngineXTR39 != null
               && TxnEngineXTR39.Xfer != null
               && RFIrSettings.CurrentRFIr != null)
            {
                // Choosing Cancel leaves the current RF2IR edits unapplied and sends nothing.
                if (MessageBox.Show(this.ParentForm, msg, "RF2IR Configuration", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    // Apply the current settings to the RFIr and then transfer the configuration to the hardware.
                    RFIrSettings.ApplyChangesToCurrentRFIR();
                    // The engine's TransferRFIrConfig method is wrapped as the delegate that the
                    // progress dialog receives, along with the transfer object and the selected
                    // RF2IR.
                    FrmCommProgress.TransferDelegate handler = new FrmCommProgress.TransferDelegate(TxnEngineXTR39.TransferRFIrConfig);
                    FrmCommProgress dlgProgress = new FrmCommProgress(TxnEngineXTR39.Xfer, RFIrSettings.CurrentRFIr, handler);
                    dlgProgress.TopLevel = true;
                    dlgProgress.Text = "RF2IR Configuration";
                    // ShowDialog blocks until the progress dialog closes, so the success flag read
                    // next reflects the finished transfer.
                    dlgProgress.ShowDialog();
                    // The result is captured before Dispose releases the dialog.
                    bool transferSucceeded = dlgProgress.SendDataSucceeded;
                    dlgProgress.Dispose();

                    // On failure no further message is shown here, and the restore instructions
                    // are skipped.
                    if (transferSucceeded)
                    {
                        msg =
                            "The RF2IR has received the configuration data.\n\n"
                            + "To put the RF2IR back into normal usage mode you must\n"
                            + "change the Channel Address back to its original setting.\n\n"
                            + "To restore the Channel Address, follow the steps below:\n\n"
                            + "1) Wait for the IR and RF LEDs to turn off.\n\n"
                            + "2) Remove power from the RF2IR.\n\n"
                            + "3) Change the Channel Address to the original address.\n\n"
                            + "4) Re-apply power to the RF2IR.\n\n"
                            + "5) Press OK.";
                        MessageBox.Show(this.ParentForm, msg, "RF2IR Configuration");
                    }
                }
            }
        }

		/// <summary>
		/// Delegate reporting a transfer status and message.
		/// </summary>
		/// <param name="status"></param>
		/// <param name="message"></param>
		private delegate void TransferStatusHandler( bool status, string message );

        #region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit dispose, not from a finaliser.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
            this.tpRFIr = new System.Windows.Forms.TabPage();
            this.RFIrSettings = new XTXTR39.XTRFIrSettings();
            this.tpBanking = new System.Windows.Forms.TabPage();
            this.xtGroupCode = new SelvaRa.XTGroupCode();
            this.tabOptions = new System.Windows.Forms.TabControl();
            this.btnXferRFConfig = new System.Windows.Forms.Button();
            this.tpRFIr.SuspendLayout();
            this.tpBanking.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpRFIr
            // 
            this.tpRFIr.Controls.Add(this.btnXferRFConfig);
            this.tpRFIr.Controls.Add(this.RFIrSettings);
            this.tpRFIr.Location = new System.Drawing.Point(4, 22);
            this.tpRFIr.Name = "tpRFIr";
            this.tpRFIr.Padding = new System.Windows.Forms.Padding(3);
            this.tpRFIr.Size = new System.Drawing.Size(272, 324);
            this.tpRFIr.TabIndex = 1;
            this.tpRFIr.Text = "RF2IR Module";
            this.tpRFIr.UseVisualStyleBackColor = true;
            this.tpRFIr.Visible = false;
            // 
            // RFIrSettings
            // 
            this.RFIrSettings.Location = new System.Drawing.Point(8, 12);
            this.RFIrSettings.Name = "RFIrSettings";
            this.RFIrSettings.Size = new System.Drawing.Size(256, 256);
            this.RFIrSettings.TabIndex = 0;
            // 
            // tpBanking
            // 
            this.tpBanking.Controls.Add(this.xtGroupCode);
            this.tpBanking.Location = new System.Drawing.Point(4, 22);
            this.tpBanking.Name = "tpBanking";
            this.tpBanking.Padding = new System.Windows.Forms.Padding(3);
            this.tpBanking.Size = new System.Drawing.Size(272, 324);
            this.tpBanking.TabIndex = 0;
            this.tpBanking.Text = "Bank Tracking";
            this.tpBanking.UseVisualStyleBackColor = true;
            // 
            // xtGroupCode
            // 
            this.xtGroupCode.Caption = "Bank Track Group Code";
            this.xtGroupCode.GroupCode = ((uint)(0u));
            this.xtGroupCode.Location = new System.Drawing.Point(67, 95);
            this.xtGroupCode.Name = "xtGroupCode";
            this.xtGroupCode.Size = new System.Drawing.Size(138, 134);
            this.xtGroupCode.TabIndex = 21;
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.tpBanking);
            this.tabOptions.Controls.Add(this.tpRFIr);
            this.tabOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabOptions.Location = new System.Drawing.Point(0, 0);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.SelectedIndex = 0;
            this.tabOptions.Size = new System.Drawing.Size(280, 350);
            this.tabOptions.TabIndex = 21;
            // 
            // btnXferRFConfig
            // 
            this.btnXferRFConfig.Location = new System.Drawing.Point(95, 274);
            this.btnXferRFConfig.Name = "btnXferRFConfig";
            this.btnXferRFConfig.Size = new System.Drawing.Size(82, 34);
            this.btnXferRFConfig.TabIndex = 1;
            this.btnXferRFConfig.Text = "Transfer Configuration";
            this.btnXferRFConfig.UseVisualStyleBackColor = true;
            this.btnXferRFConfig.Click += new System.EventHandler(this.RFIrSettings_TransferRFIrConfigEvent);
            // 
            // OptionsXTR39
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabOptions);
            this.Name = "OptionsXTR39";
            this.Size = new System.Drawing.Size(280, 406);
            this.Load += new System.EventHandler(this.OptionsXTR39_Load);
            this.Controls.SetChildIndex(this.tabOptions, 0);
            this.tpRFIr.ResumeLayout(false);
            this.tpBanking.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion		
		#endregion
	}
}
