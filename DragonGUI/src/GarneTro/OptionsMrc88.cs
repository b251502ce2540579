/*
 * Edits controller options in a tabbed WinForms panel by copying values between its controls and a
 * GUIOptionsMrc88 object taken from the base class's m_options. On Load, the backlight list and
 * RS232 controls are prepared, then ReadOptions fills every tab. Switching tabs in either tab
 * control runs SaveOptions and then ReadOptions. OK saves, asks the transaction engine to
 * recompute memory and reports a failed save. The expanded-system checkbox drives
 * UpdateExpandedGui, which switches zone-related counts between 8 and 16, relabels the RS232
 * groups, and adds or removes the upper zones. Tuner, HD88, music-server and iPort drivers are
 * bound to ports picked from XTGUIPort lists built from both system ports; HD88 code runs only
 * when the instance's ToString text equals one fixed class name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using telvato.BaseOptions;
using ZenroRa;
using SelvaRa;
using CalveRio;

namespace GarneTro
{
    /// <summary>
    /// Options panel whose controls are loaded from and saved to m_optionsMrc88; the RS232 router
    /// controls, zone list, paging, debounce, zone link and monitor lockout controls each read and
    /// write their own slice of that object.
    /// </summary>
    public  class OptionsMrc88 : BaseUnit.BaseOptions
    {
        #region Data Members
        
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Options object that every Read and Save method works on; it is null when the base
        /// options are not a GUIOptionsMrc88, and most methods then do nothing.
        /// </summary>
        protected GUIOptionsMrc88 m_optionsMrc88;
        /// <summary>
        /// RS232 options taken from m_optionsMrc88 in InitializeRs232Options; port lists, driver
        /// lookups and RS232 saves all go through it, so that call must come before ReadOptions.
        /// </summary>
        protected GUIRs232OptionsMrc88 m_rs232Options;
        protected System.Windows.Forms.TabPage tpSourceComponents;
        protected System.Windows.Forms.TabPage tpDualTuner;
        protected System.Windows.Forms.TabControl tabControl2;
        protected System.Windows.Forms.Panel pnlDualTuner;
        protected System.Windows.Forms.Label lbTunerPort;
        protected System.Windows.Forms.GroupBox grpTunerOutput1;
        protected System.Windows.Forms.ComboBox cmbTunerPort;
        protected System.Windows.Forms.CheckBox chkTunerEnabled;
        protected System.Windows.Forms.TabPage tpMusicServer;
        protected System.Windows.Forms.CheckBox chkMusicServerEnabled;
        protected System.Windows.Forms.TabPage tpRS232;
        protected System.Windows.Forms.Panel pnlRs232Settings;
        protected System.Windows.Forms.GroupBox grpRs232SecondaryPort;
        protected XTRs232RouterSettings xtRs232SecondaryPort;
        protected System.Windows.Forms.GroupBox grpRs232PrimaryPort;
        protected XTRs232RouterSettings xtRs232PrimaryPort;
        protected System.Windows.Forms.TabPage tpDebounce;
        protected System.Windows.Forms.Panel pnlDebounceSettings;
        protected XTDebounceSettingsMrc88 xtDebounceSettingsMrc88;
        protected System.Windows.Forms.TabPage tpZoneSettings;
        protected XTZoneOptionsMrc88 zoneOptions;
        protected System.Windows.Forms.TabPage tpZoneLinking;
        protected System.Windows.Forms.Panel pnlZoneLinking;
        protected SelvaRa.XTZoneLink xtZoneLink;
        protected System.Windows.Forms.TabPage tpPaging;
        protected XTPagingOptionsMrc88 pagingOptions;
        protected System.Windows.Forms.TabPage tpController;
        protected System.Windows.Forms.Panel pnlController;
        protected System.Windows.Forms.GroupBox grpBox;
        protected System.Windows.Forms.ComboBox cmbBackLight;
        protected System.Windows.Forms.GroupBox grpIrRouting;
        protected System.Windows.Forms.CheckBox chkIrRoutingEnabled;
        protected SelvaRa.XTMonitorLockout xtMonitorLockout;
        protected GroupBox grpZoneAudioInput;
        protected CheckBox chkSecZoneAudioInput;
        protected CheckBox chkPriZoneAudioInput;
        protected GroupBox grpExpanded;
        protected CheckBox chkExpanded;
        protected TabControl tabControl1;
        protected ComboBox cmbTunerOutput1Source;
        protected Label lbTunerOutput1Source;
        protected GroupBox grpTunerOutput2Source;
        protected ComboBox cmbTunerOutput2Source;
        protected Label lbTunerOutput2Source;
        protected Panel pnlMusicServerSettings;
        protected Label lblMusicServerPort;
        protected ComboBox cmbMusicServerPort;
        protected XTMusicServerSetting xtMusicServerOutput4;
        protected XTMusicServerSetting xtMusicServerOutput3;
        protected XTMusicServerSetting xtMusicServerOutput2;
        protected XTMusicServerSetting xtMusicServerOutput1;
        protected TabPage tpIPort;
        protected Label lblIPort;
        protected ComboBox cmbIPorts;
        protected XTIPortOptionsMrc88 xtIPortSettings;
        /// <summary>
        /// Holds the engine only if it is a CDETxnEngineMrc88, otherwise null; SaveOptions and
        /// btnOk_Click check for null before using it.
        /// </summary>
        protected CDETxnEngineMrc m_txnEngineMrc88;
        protected TabPage tpHD88;
        protected CheckBox chkHD88Enabled;
        protected Label lbHD88Port;
        protected Panel pnlHD88;
        protected ComboBox cmbHD88Port;
        protected Label lbHD88;

        #endregion 	// Data Members

        #region Properites

        private CDETxnEngineMrc TxnEngineMrc88
        {
            get { return m_txnEngineMrc88; }
        }

        #endregion		// Properites

        #region Construction

        /// <summary>
        /// Parameterless constructor for the designer: it builds the controls but sets up no engine
        /// or options, so the Read and Save paths find null and skip their work.
        /// </summary>
        [DesignOnly(true)]
		public OptionsMrc88()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Builds the controls first, then captures the transaction engine and the options object;
        /// the RS232 options and control values are filled later in the Load handler.
        /// </summary>
        public OptionsMrc88(telvato.CDEGlobalEngine engine)
            : base(engine)
        {
            InitializeComponent();
            InitializeTxnEngine(engine.TxnEngine);
            InitializeOptions();
        }
		/// <summary>
		/// The checkbox is the stored state; the setter also runs UpdateExpandedGui, because
		/// setting Checked in code does not raise the Click event that chkExpanded_Click listens
		/// to.
		/// </summary>
		protected bool ExpandedSystem 
		{ 
			get { return this.chkExpanded.Checked; }
			set 
			{ 
				this.chkExpanded.Checked = value; 
				UpdateExpandedGui(value);
			}
		}

		private bool IrRoutingEnabled
		{
			get { return this.chkIrRoutingEnabled.Checked; }
			set { this.chkIrRoutingEnabled.Checked = value; }
		}
		
        private bool DualTunerEnabled
		{
			get { return this.chkTunerEnabled.Checked; }
			set { this.chkTunerEnabled.Checked = value; }
		}

        private bool HD88Enabled
        {
            get { return this.chkHD88Enabled.Checked; }
            set { this.chkHD88Enabled.Checked = value; }
        }

        private bool MusicServerEnabled
        {
            get { return this.chkMusicServerEnabled.Checked; }
            set { this.chkMusicServerEnabled.Checked = value; }
        }

		/// <summary>
		/// Timeout value of the selected GUITimeSetting; returns 0 when nothing is selected or the
		/// item is not a GUITimeSetting.
		/// </summary>
		private int BacklightSetting
		{
			get
			{
				int nTimeout=0;
				if (this.cmbBackLight.SelectedIndex >= 0)
				{
					GUITimeSetting setting = this.cmbBackLight.Items[this.cmbBackLight.SelectedIndex] as GUITimeSetting;
					if(setting!=null)
						nTimeout=setting.Value;
				}

				return nTimeout;
			}
			set 
			{
				// Matches the value to a list entry by display text. If no entry has that exact
				// text, FindStringExact gives -1, the selection is cleared, and the getter then
				// returns 0.
				GUITimeSetting setting = new GUITimeSetting(value);
				this.cmbBackLight.SelectedIndex = this.cmbBackLight.FindStringExact(setting.ToString());
			}
		}

		private bool PrimaryZoneAudioInputEnabled
		{
			get { return this.chkPriZoneAudioInput.Checked; }
			set { this.chkPriZoneAudioInput.Checked = value; }
		}

		private bool SecondaryZoneAudioInputEnabled
		{
			get { return this.chkSecZoneAudioInput.Checked; }
			set { this.chkSecZoneAudioInput.Checked = value; }
		}

		#endregion	// Properites

		#region Private Methods

		/// <summary>
		/// Refills the backlight combo from the supported settings; it runs before ReadOptions so
		/// that the BacklightSetting setter has entries to match against.
		/// </summary>
		private void PopulateBacklightList()
		{
			this.cmbBackLight.SuspendLayout();
			this.cmbBackLight.Items.Clear();
			if (this.m_optionsMrc88 != null)
			{
				ArrayList timeouts = this.m_optionsMrc88.SupportedBackLightSettings;
				this.cmbBackLight.Items.AddRange(timeouts.ToArray(typeof(Object)) as object[]);
			}
			this.cmbBackLight.ResumeLayout();
		}

        private void InitializeTxnEngine(telvato.CBaseTxnEngine engine)
		{
            // The 'as' cast leaves the field null for any other engine type, which the null checks
            // in SaveOptions and btnOk_Click allow for.
            this.m_txnEngineMrc88 = engine as CDETxnEngineMrc88;
        }


        private void InitializeOptions()
        {
            // Narrows the base class's m_options to the type this panel edits, or null if it is
            // another type.
            this.m_optionsMrc88 = m_options as GUIOptionsMrc88;
        }

        /// <summary>
        /// Fetches the RS232 options and tags the two router controls with their system ports;
        /// ReadRs232Options and GetRs232Control depend on those SystemPort values.
        /// </summary>
        private void InitializeRs232Options()
		{
			if(m_optionsMrc88 != null)
			{
				m_rs232Options = m_optionsMrc88.Rs232Options;
				InitializeRs232Control(xtRs232PrimaryPort, GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT);
				InitializeRs232Control(xtRs232SecondaryPort, GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT);
			}		
		}

		/// <summary>
		/// Sets the system port and replaces the designer's default baud, data-bit, parity and
		/// stop-bit lists with those the options object reports as supported.
		/// </summary>
		private void InitializeRs232Control(XTRs232RouterSettings rs232Control, uint systemPort)
		{
			if(rs232Control != null && m_optionsMrc88 != null)
			{
				rs232Control.SystemPort = systemPort;
				rs232Control.SupportedBaudRates = this.m_optionsMrc88.SupportedRs232BaudRates;
				rs232Control.SupportedDataBits = this.m_optionsMrc88.SupportedRs232DataBits;
				rs232Control.SupportedParities = this.m_optionsMrc88.SupportedRs232ParityTypes;
				rs232Control.SupportedStopBits = this.m_optionsMrc88.SupportedRS232StopBits;
			}
		}

		/// <summary>
		/// Copies every stored option into the controls. It is virtual, and it also runs after each
		/// tab change to redisplay what SaveOptions just wrote.
		/// </summary>
		protected virtual void ReadOptions()
		{
			if(this.m_optionsMrc88 != null)
			{
				this.BacklightSetting = this.m_optionsMrc88.BackLightTimeout;
				// Setting ExpandedSystem runs UpdateExpandedGui, which refills the tuner, HD88 and
				// music-server port lists with labels for the new mode and adds or removes the
				// upper zones before the later reads.
				this.ExpandedSystem = this.m_optionsMrc88.ExpandedSystem;
				this.IrRoutingEnabled = this.m_optionsMrc88.IrRoutingEnabled;
				this.PrimaryZoneAudioInputEnabled = m_optionsMrc88.PrimaryZoneAudioInputEnabled;
				this.SecondaryZoneAudioInputEnabled = m_optionsMrc88.SecondaryZoneAudioInputEnabled;
				ReadTunerOptions();
                // HD88 options are read only when this instance's ToString text equals this exact
                // class name; InitializeComponent and SaveSourceComponentOptions use the same
                // test.
                if (this.ToString() == "WelraVo.OptionsMrc88m")
                {
                    ReadHD88Options();
                }
                ReadMusicServerOptions();
                this.xtZoneLink.ReadOptions(this.m_optionsMrc88.ZoneLinkingOptions);
				this.xtMonitorLockout.ReadSettings(this.m_optionsMrc88.MonitorLockoutOptions);
				this.pagingOptions.ReadOptions(this.m_optionsMrc88.PagingOptions);
				ReadRs232Options();
				this.xtDebounceSettingsMrc88.ReadDebounceSettings(this.m_optionsMrc88);
				// ReadZoneOptions clears and rebuilds the zone list from stored options, replacing
				// any zones that UpdateExpandedGui added or removed above.
				ReadZoneOptions();
                ReadIPortOptions();
			}
		}

        private void ReadHD88Options()
        {
            if (this.m_optionsMrc88 != null)
            {
                this.HD88Enabled = this.m_optionsMrc88.HD88Enabled;
            }
        }

		private void ReadTunerOptions()
		{
			if(this.m_optionsMrc88 != null)
			{
				// A change to Checked raises CheckedChanged, which calls UpdateDualTunerGUI to
				// enable the panel and refill the tuner lists.
				this.DualTunerEnabled = this.m_optionsMrc88.DualTunerEnabled;
			}
		}

		/// <summary>
		/// Rebuilds the zone control from stored per-zone options, covering zones 1 through the
		/// expanded or non-expanded count chosen by the stored ExpandedSystem flag.
		/// </summary>
		private void ReadZoneOptions()
		{
			if(this.m_optionsMrc88 != null)
			{
				this.zoneOptions.ClearZones();
				List<ZoneOptionsStateMrc> zoneOptions = new List<ZoneOptionsStateMrc>();

				// The count comes from the stored flag, not the checkbox, so the list matches what
				// the options object holds.
				uint maxZones=(m_optionsMrc88.ExpandedSystem)? GUIZoneMrc88Options.ExpandedZoneCount : GUIZoneMrc88Options.NonExpandedZoneCount;
				for(uint zone=1 ; zone <= maxZones; ++zone)
				{
					ZoneOptionsStateMrc88 state = new ZoneOptionsStateMrc88(zone);
					
					if(state != null)
					{
						GUIZoneMrc88Options guiZoneOptions = m_optionsMrc88.GetZoneOptions(zone) as GUIZoneMrc88Options;
						// A zone without GUIZoneMrc88Options is left out of the list, so the
						// control may hold fewer zones than maxZones.
						if(guiZoneOptions != null)
						{
							state.ZoneName = guiZoneOptions.Name;
							state.RC68GroupCode = guiZoneOptions.Rc68DisplayGroupCode;
							state.PreampVolumeType = guiZoneOptions.PreampVolumeType;
							state.IrLoopbackEnabled = guiZoneOptions.IrLoopbackEnabled;
							state.SubZoneKeypads = guiZoneOptions.SubZoneKeypads;

							zoneOptions.Add(state);
						}
					}
				}

				this.zoneOptions.AddZones(zoneOptions);
				// Shows zone 1 so that the control's current zone is one that exists after the
				// rebuild.
				this.zoneOptions.DisplayZone(1);
			}
		}

        /// <summary>
        /// Saves the tuner driver binding and output sources, then also saves the paging and zone
        /// options. The result is only the paging save result; the tuner and zone steps report
        /// nothing.
        /// </summary>
        private bool SaveDualTunerOptions()
		{
			bool bSuccess = false;
			
			if (m_optionsMrc88 != null)
			{
				if(chkTunerEnabled.Checked)
				{
                    XTGUIPort port = cmbTunerPort.SelectedItem as XTGUIPort;
					if(port != null)
					{
						// Binds the tuner driver to the chosen system or router port, with device
						// ID 0. With no port selected the driver is left unchanged, but the output
						// sources below are still saved.
						m_optionsMrc88.EnableDriver(DriverType.DRV_TUNER, false==port.IsRouterPort, port.SysPort, port.IsRouterPort, port.RouterPort, 0);
					}
                    XTSource source = cmbTunerOutput1Source.SelectedItem as XTSource;
                    if(source != null)
                    {
                        m_optionsMrc88.DualTunerOutput1Source = source.Source;
                    }
                    source = cmbTunerOutput2Source.SelectedItem as XTSource;
                    if(source != null)
                    {
                        m_optionsMrc88.DualTunerOutput2Source = source.Source;
                    }
				}
				else
				{
					// An unchecked box disables the tuner driver for device 0 and leaves the
					// stored output sources as they are.
					m_optionsMrc88.DisableDriver(DriverType.DRV_TUNER, 0);
				}
				
				bSuccess = pagingOptions.SaveOptions(m_optionsMrc88.PagingOptions);

                // Zone options are saved here, so they are written only through
                // SaveSourceComponentOptions, which SaveOptions calls only after the RS232 save
                // succeeds.
                SaveZoneOptions();
			}
			return bSuccess;
		}

        /// <summary>
        /// Enables the HD88 driver on the selected port when checked, or disables it; with no port
        /// selected while checked, nothing changes.
        /// </summary>
        private void SaveHD88Options()
        {
            if (m_optionsMrc88 != null)
            {
                if (chkHD88Enabled.Checked)
                {
                    XTGUIPort port = cmbHD88Port.SelectedItem as XTGUIPort;
                    if (port != null)
                    {
                        m_optionsMrc88.EnableDriver(DriverType.DRV_HD88, false == port.IsRouterPort, port.SysPort, port.IsRouterPort, port.RouterPort, 0);
                    }
                }
                else
                {
                    m_optionsMrc88.DisableDriver(DriverType.DRV_HD88, 0);
                }
            }
        }

		/// <summary>
		/// Writes all controls back to the options object under a wait cursor. It returns false
		/// when there is no options object, or when the RS232 or source-component save fails. The
		/// debounce settings are still saved after a failure.
		/// </summary>
		private bool SaveOptions()
		{
			bool bSuccess = false;

			using (new WaitCursor())
			{	
				if (m_optionsMrc88 != null)
				{				
					bSuccess = true;

					// The engine is told about an expanded-mode change before the stored flag is
					// overwritten below; after the overwrite, this comparison would always find
					// the two values equal.
					if((TxnEngineMrc88 != null) && (this.ExpandedSystem != m_optionsMrc88.ExpandedSystem))
					{
						TxnEngineMrc88.SetExpandedSystem(this.ExpandedSystem);
					}
			
					this.m_optionsMrc88.IrRoutingEnabled = this.IrRoutingEnabled;
					this.m_optionsMrc88.ExpandedSystem = this.ExpandedSystem;
					this.m_optionsMrc88.BackLightTimeout = this.BacklightSetting;
					this.m_optionsMrc88.PrimaryZoneAudioInputEnabled = PrimaryZoneAudioInputEnabled;
					this.m_optionsMrc88.SecondaryZoneAudioInputEnabled = SecondaryZoneAudioInputEnabled;
					this.xtZoneLink.SaveOptions(m_optionsMrc88.ZoneLinkingOptions);
					this.xtMonitorLockout.SaveSettings(m_optionsMrc88.MonitorLockoutOptions);

					// RS232 is saved first, and the source components only if that succeeds; a
					// failed RS232 save skips the tuner, HD88, iPort, music-server, paging and
					// zone saves.
					if(bSuccess)
						bSuccess = SaveRs232Options();
				
					if(bSuccess)
						bSuccess = SaveSourceComponentOptions();

					this.xtDebounceSettingsMrc88.SaveDebounceSettings(m_optionsMrc88);
				}
			}
			return bSuccess;
		}

		/// <summary>
		/// Runs the HD88 save only under the ToString name test, then saves the tuner (with paging
		/// and zones), iPorts and music server; only the tuner step's result is returned.
		/// </summary>
		protected virtual bool SaveSourceComponentOptions()
		{
            if (this.ToString() == "WelraVo.OptionsMrc88m")
            {
                SaveHD88Options();
            }
			bool bSuccess = SaveDualTunerOptions();
			SaveIPortOptions();
            SaveMusicServerOptions();

			return bSuccess;
		}

		/// <summary>
		/// Copies each zone's edited state from the zone control back into the matching
		/// GUIZoneMrc88Options, skipping zones missing on either side.
		/// </summary>
		private void SaveZoneOptions()
		{
			if(this.m_optionsMrc88 != null)
			{
				// The zone currently on screen is committed into its state first; otherwise edits
				// to that zone would not be in GetZoneState and would be lost.
				zoneOptions.SaveZoneState(zoneOptions.CurrentZone);

				for (uint zone = 1; zone <= zoneOptions.ZoneCount ; ++zone)
				{
					ZoneOptionsStateMrc88 state = zoneOptions.GetZoneState(zone) as ZoneOptionsStateMrc88;
					if (state != null)
					{
						GUIZoneMrc88Options guiZoneOptions = m_optionsMrc88.GetZoneOptions(zone) as GUIZoneMrc88Options;
						if(guiZoneOptions != null)
						{
							guiZoneOptions.Name = state.ZoneName;
							guiZoneOptions.Rc68DisplayGroupCode = state.RC68GroupCode;
							guiZoneOptions.IrLoopbackEnabled = state.IrLoopbackEnabled;
							guiZoneOptions.PreampVolumeType = state.PreampVolumeType;
							guiZoneOptions.SubZoneKeypads = state.SubZoneKeypads;
						}	
					}

				}

			}
		}

        /// <summary>
        /// Enables the tuner panel from the checkbox, refills the port and source lists, and allows
        /// enabling only when at least one port is available.
        /// </summary>
        private void UpdateDualTunerGUI()
		{
			this.pnlDualTuner.Enabled = DualTunerEnabled;
            FillTunerPortList();
            // With no available port, the enable checkbox is greyed out, but its current checked
            // state is kept.
            this.chkTunerEnabled.Enabled = this.cmbTunerPort.Items.Count > 0;
			this.FillTunerOutSourceList();
		}

        /// <summary>
        /// Same pattern as UpdateDualTunerGUI for the HD88 panel and port list.
        /// </summary>
        private void UpdateHD88GUI()
        {
            this.pnlHD88.Enabled = HD88Enabled;
            FillHD88PortList();
            this.chkHD88Enabled.Enabled = this.cmbHD88Port.Items.Count > 0;
        }

        /// <summary>
        /// Same pattern for the music server, then refreshes the four output controls for the
        /// current expanded mode.
        /// </summary>
        private void UpdateMusicServerGUI()
        {
            this.pnlMusicServerSettings.Enabled = this.MusicServerEnabled;
            FillMusicServerPortList();
            this.chkMusicServerEnabled.Enabled = this.cmbMusicServerPort.Items.Count > 0;
            FillMusicServerOutputSettings();
        }

        /// <summary>
        /// Rebuilds the tuner port list from ports free for the tuner driver on both system ports.
        /// If the tuner is enabled in the stored options, it selects the port the driver is bound
        /// to; otherwise it selects the first entry.
        /// </summary>
        private void FillTunerPortList()
        {
            this.cmbTunerPort.SuspendLayout();
            this.cmbTunerPort.Items.Clear();

            ArrayList availablePorts = GetAvailablePorts(DriverType.DRV_TUNER, 0);
            this.cmbTunerPort.Items.AddRange(availablePorts.ToArray());

            if (this.m_optionsMrc88.DualTunerEnabled)
            {
                bool bRouterEnabled = false;
                bool bRouterPort = false;
                int sysPort = 0;
                int routerPort = 0;
                // Reads the tuner's current binding from the RS232 options; the first flag is
                // filled but not used here.
                m_rs232Options.GetDriverPort(ref bRouterEnabled,
                                                ref sysPort,
                                                ref bRouterPort,
                                                ref routerPort,
                                                DriverType.DRV_TUNER,
                                                0);
                // If no entry matches the stored binding, SelectedItem becomes null and nothing is
                // selected.
                this.cmbTunerPort.SelectedItem = GetDualTunerPortItem(sysPort, bRouterPort, routerPort);
            }
            else if (cmbTunerPort.Items.Count > 0)
            {
                this.cmbTunerPort.SelectedIndex = 0;
            }

            this.cmbTunerPort.ResumeLayout(false);
        }

        /// <summary>
        /// Same as FillTunerPortList for the HD88 driver and its combo box.
        /// </summary>
        private void FillHD88PortList()
        {
            this.cmbHD88Port.SuspendLayout();
            this.cmbHD88Port.Items.Clear();

            ArrayList availablePorts = GetAvailablePorts(DriverType.DRV_HD88, 0);
            this.cmbHD88Port.Items.AddRange(availablePorts.ToArray());

            if (this.m_optionsMrc88.HD88Enabled)
            {
                bool bRouterEnabled = false;
                bool bRouterPort = false;
                int sysPort = 0;
                int routerPort = 0;
                m_rs232Options.GetDriverPort(ref bRouterEnabled,
                                                ref sysPort,
                                                ref bRouterPort,
                                                ref routerPort,
                                                DriverType.DRV_HD88,
                                                0);
                this.cmbHD88Port.SelectedItem = GetHD88PortItem(sysPort, bRouterPort, routerPort);
            }
            else if (cmbHD88Port.Items.Count > 0)
            {
                this.cmbHD88Port.SelectedIndex = 0;
            }

            this.cmbHD88Port.ResumeLayout(false);
        }

        /// <summary>
        /// Same as FillTunerPortList for the music-server driver and its combo box.
        /// </summary>
        private void FillMusicServerPortList()
        {
            this.cmbMusicServerPort.SuspendLayout();
            this.cmbMusicServerPort.Items.Clear();

            ArrayList availablePorts = GetAvailablePorts(DriverType.DRV_MCS, 0);
            this.cmbMusicServerPort.Items.AddRange(availablePorts.ToArray());

            if (this.m_optionsMrc88.MusicServerEnabled)
            {
                bool bRouterEnabled = false;
                bool bRouterPort = false;
                int sysPort = 0;
                int routerPort = 0;
                m_rs232Options.GetDriverPort(ref bRouterEnabled,
                                                ref sysPort,
                                                ref bRouterPort,
                                                ref routerPort,
                                                DriverType.DRV_MCS,
                                                0);
                this.cmbMusicServerPort.SelectedItem = GetMusicServerPortItem(sysPort, bRouterPort, routerPort);
            }
            else if (cmbMusicServerPort.Items.Count > 0)
            {
                this.cmbMusicServerPort.SelectedIndex = 0;
            }

            this.cmbMusicServerPort.ResumeLayout(false);
        }

        /// <summary>
        /// Finds the list entry for a binding. For a router binding, the system port and router
        /// port must both match. For a direct binding, only non-router entries with the same system
        /// port match. The loop does not stop at a match, so the last one wins, and the result is
        /// null if there is none.
        /// </summary>
        private XTGUIPort GetDualTunerPortItem(int sysPort, bool bRouter, int routerPort)
        {
            XTGUIPort item = null;
            ComboBox.ObjectCollection items = this.cmbTunerPort.Items;
            for (int i = 0; i < items.Count; ++i)
            {
                XTGUIPort port = items[i] as XTGUIPort;

                if (bRouter)
                {
                    if (port.IsRouterPort && port.SysPort == sysPort && port.RouterPort == routerPort)
                    {
                        item = port;
                    }
                }
                else if (false == port.IsRouterPort)
                {
                    if (port.SysPort == sysPort)
                    {
                        item = port;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Same matching as GetDualTunerPortItem, over the HD88 port list.
        /// </summary>
        private XTGUIPort GetHD88PortItem(int sysPort, bool bRouter, int routerPort)
        {
            XTGUIPort item = null;
            ComboBox.ObjectCollection items = this.cmbHD88Port.Items;
            for (int i = 0; i < items.Count; ++i)
            {
                XTGUIPort port = items[i] as XTGUIPort;

                if (bRouter)
                {
                    if (port.IsRouterPort && port.SysPort == sysPort && port.RouterPort == routerPort)
                    {
                        item = port;
                    }
                }
                else if (false == port.IsRouterPort)
                {
                    if (port.SysPort == sysPort)
                    {
                        item = port;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Same matching as GetDualTunerPortItem, over the music-server port list.
        /// </summary>
        private XTGUIPort GetMusicServerPortItem(int sysPort, bool bRouter, int routerPort)
        {
            XTGUIPort item = null;
            ComboBox.ObjectCollection items = this.cmbMusicServerPort.Items;
            for (int i = 0; i < items.Count; ++i)
            {
                XTGUIPort port = items[i] as XTGUIPort;

                if (bRouter)
                {
                    if (port.IsRouterPort && port.SysPort == sysPort && port.RouterPort == routerPort)
                    {
                        item = port;
                    }
                }
                else if (false == port.IsRouterPort)
                {
                    if (port.SysPort == sysPort)
                    {
                        item = port;
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Fills both tuner output lists with sources 1 to 8; output 2 also gets a leading "None"
        /// entry for source 0, so the two lists are offset by one.
        /// </summary>
        private void FillTunerOutSourceList()
        {
            this.cmbTunerOutput1Source.Items.Clear();
            this.cmbTunerOutput2Source.Items.Clear();

            this.cmbTunerOutput2Source.Items.Add(new XTSource(0));
            for (uint source = 1; source <= 8; ++source)
            {
                this.cmbTunerOutput1Source.Items.Add(new XTSource(source));
                this.cmbTunerOutput2Source.Items.Add(new XTSource(source));
            }

            if (this.m_optionsMrc88.DualTunerEnabled)
            {
                // Because of that offset, a stored source of 3 selects index 2 in output 1 and
                // index 3 in output 2. A stored output-1 source of 0 would give index -1, which
                // clears the selection.
                this.cmbTunerOutput1Source.SelectedIndex = ((int)m_optionsMrc88.DualTunerOutput1Source) - 1;
                this.cmbTunerOutput2Source.SelectedIndex = ((int)m_optionsMrc88.DualTunerOutput2Source);
            }
            else
            {
                this.cmbTunerOutput1Source.SelectedIndex = 0;
                this.cmbTunerOutput2Source.SelectedIndex = 0;
            }

        }
        #endregion // Private Methods

        /// <summary>
        /// Disposes the designer's component container when disposing, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::GarneTro.OptionsMrc88));
            this.tpHD88 = new System.Windows.Forms.TabPage();
            this.lbHD88Port = new System.Windows.Forms.Label();
            this.chkHD88Enabled = new System.Windows.Forms.CheckBox();
            this.pnlHD88 = new System.Windows.Forms.Panel();
            this.cmbHD88Port = new System.Windows.Forms.ComboBox();
            this.lbHD88 = new System.Windows.Forms.Label();
            this.pnlZoneLinking = new System.Windows.Forms.Panel();
            this.xtZoneLink = new SelvaRa.XTZoneLink();
            this.tpZoneLinking = new System.Windows.Forms.TabPage();
            this.pnlController = new System.Windows.Forms.Panel();
            this.grpBox = new System.Windows.Forms.GroupBox();
            this.cmbBackLight = new System.Windows.Forms.ComboBox();
            this.grpIrRouting = new System.Windows.Forms.GroupBox();
            this.chkIrRoutingEnabled = new System.Windows.Forms.CheckBox();
            this.grpZoneAudioInput = new System.Windows.Forms.GroupBox();
            this.chkSecZoneAudioInput = new System.Windows.Forms.CheckBox();
            this.chkPriZoneAudioInput = new System.Windows.Forms.CheckBox();
            this.xtMonitorLockout = new SelvaRa.XTMonitorLockout();
            this.grpExpanded = new System.Windows.Forms.GroupBox();
            this.chkExpanded = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpSourceComponents = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tpDualTuner = new System.Windows.Forms.TabPage();
            this.pnlDualTuner = new System.Windows.Forms.Panel();
            this.grpTunerOutput2Source = new System.Windows.Forms.GroupBox();
            this.cmbTunerOutput2Source = new System.Windows.Forms.ComboBox();
            this.lbTunerOutput2Source = new System.Windows.Forms.Label();
            this.lbTunerPort = new System.Windows.Forms.Label();
            this.grpTunerOutput1 = new System.Windows.Forms.GroupBox();
            this.cmbTunerOutput1Source = new System.Windows.Forms.ComboBox();
            this.lbTunerOutput1Source = new System.Windows.Forms.Label();
            this.cmbTunerPort = new System.Windows.Forms.ComboBox();
            this.chkTunerEnabled = new System.Windows.Forms.CheckBox();
            this.tpMusicServer = new System.Windows.Forms.TabPage();
            this.pnlMusicServerSettings = new System.Windows.Forms.Panel();
            this.xtMusicServerOutput4 = new SelvaRa.XTMusicServerSetting();
            this.xtMusicServerOutput3 = new SelvaRa.XTMusicServerSetting();
            this.xtMusicServerOutput2 = new SelvaRa.XTMusicServerSetting();
            this.xtMusicServerOutput1 = new SelvaRa.XTMusicServerSetting();
            this.lblMusicServerPort = new System.Windows.Forms.Label();
            this.cmbMusicServerPort = new System.Windows.Forms.ComboBox();
            this.chkMusicServerEnabled = new System.Windows.Forms.CheckBox();
            this.tpIPort = new System.Windows.Forms.TabPage();
            this.xtIPortSettings = new GarneTro.XTIPortOptionsMrc88();
            this.lblIPort = new System.Windows.Forms.Label();
            this.cmbIPorts = new System.Windows.Forms.ComboBox();
            this.tpRS232 = new System.Windows.Forms.TabPage();
            this.pnlRs232Settings = new System.Windows.Forms.Panel();
            this.grpRs232SecondaryPort = new System.Windows.Forms.GroupBox();
            this.xtRs232SecondaryPort = new SelvaRa.XTRs232RouterSettings();
            this.grpRs232PrimaryPort = new System.Windows.Forms.GroupBox();
            this.xtRs232PrimaryPort = new SelvaRa.XTRs232RouterSettings();
            this.tpDebounce = new System.Windows.Forms.TabPage();
            this.pnlDebounceSettings = new System.Windows.Forms.Panel();
            this.xtDebounceSettingsMrc88 = new GarneTro.XTDebounceSettingsMrc88();
            this.tpZoneSettings = new System.Windows.Forms.TabPage();
            this.zoneOptions = new GarneTro.XTZoneOptionsMrc88();
            this.tpPaging = new System.Windows.Forms.TabPage();
            this.pagingOptions = new GarneTro.XTPagingOptionsMrc88();
            this.tpController = new System.Windows.Forms.TabPage();
            this.pnlZoneLinking.SuspendLayout();
            this.pnlController.SuspendLayout();
            this.grpBox.SuspendLayout();
            this.grpIrRouting.SuspendLayout();
            this.grpZoneAudioInput.SuspendLayout();
            this.grpExpanded.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpSourceComponents.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tpDualTuner.SuspendLayout();
            this.pnlDualTuner.SuspendLayout();
            this.grpTunerOutput2Source.SuspendLayout();
            this.grpTunerOutput1.SuspendLayout();
            this.tpMusicServer.SuspendLayout();
            this.pnlMusicServerSettings.SuspendLayout();
            this.tpIPort.SuspendLayout();
            this.tpRS232.SuspendLayout();
            this.pnlRs232Settings.SuspendLayout();
            this.grpRs232SecondaryPort.SuspendLayout();
            this.grpRs232PrimaryPort.SuspendLayout();
            this.tpDebounce.SuspendLayout();
            this.pnlDebounceSettings.SuspendLayout();
            this.tpZoneSettings.SuspendLayout();
            this.tpZoneLinking.SuspendLayout();
            this.tpPaging.SuspendLayout();
            this.tpHD88.SuspendLayout();
            this.pnlHD88.SuspendLayout();
            this.tpController.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlZoneLinking
            // 
            this.pnlZoneLinking.Controls.Add(this.xtZoneLink);
            this.pnlZoneLinking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlZoneLinking.Location = new System.Drawing.Point(0, 0);
            this.pnlZoneLinking.Name = "pnlZoneLinking";
            this.pnlZoneLinking.Size = new System.Drawing.Size(192, 74);
            this.pnlZoneLinking.TabIndex = 24;
            // 
            // xtZoneLink
            // 
            this.xtZoneLink.EnabledZones = 8;
            this.xtZoneLink.Location = new System.Drawing.Point(59, 7);
            this.xtZoneLink.Name = "xtZoneLink";
            this.xtZoneLink.Size = new System.Drawing.Size(406, 473);
            this.xtZoneLink.TabIndex = 0;
            this.xtZoneLink.ZoneCount = ((uint)(16u));
            // 
            // tpZoneLinking
            // 
            this.tpZoneLinking.Controls.Add(this.pnlZoneLinking);
            this.tpZoneLinking.Location = new System.Drawing.Point(4, 22);
            this.tpZoneLinking.Name = "tpZoneLinking";
            this.tpZoneLinking.Size = new System.Drawing.Size(192, 74);
            this.tpZoneLinking.TabIndex = 2;
            this.tpZoneLinking.Text = "Zone Linking";
            this.tpZoneLinking.UseVisualStyleBackColor = true;
            // 
            // pnlController
            // 
            this.pnlController.Controls.Add(this.grpBox);
            this.pnlController.Controls.Add(this.grpIrRouting);
            this.pnlController.Controls.Add(this.grpZoneAudioInput);
            this.pnlController.Controls.Add(this.xtMonitorLockout);
            this.pnlController.Controls.Add(this.grpExpanded);
            this.pnlController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlController.Location = new System.Drawing.Point(0, 0);
            this.pnlController.Name = "pnlController";
            this.pnlController.Size = new System.Drawing.Size(524, 487);
            this.pnlController.TabIndex = 22;
            // 
            // grpBox
            // 
            this.grpBox.Controls.Add(this.cmbBackLight);
            this.grpBox.Location = new System.Drawing.Point(34, 13);
            this.grpBox.Name = "grpBox";
            this.grpBox.Size = new System.Drawing.Size(120, 62);
            this.grpBox.TabIndex = 1;
            this.grpBox.TabStop = false;
            this.grpBox.Text = "Backlight Settings";
            // 
            // cmbBackLight
            // 
            this.cmbBackLight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBackLight.Location = new System.Drawing.Point(11, 27);
            this.cmbBackLight.Name = "cmbBackLight";
            this.cmbBackLight.Size = new System.Drawing.Size(98, 21);
            this.cmbBackLight.TabIndex = 0;
            // 
            // grpIrRouting
            // 
            this.grpIrRouting.Controls.Add(this.chkIrRoutingEnabled);
            this.grpIrRouting.Location = new System.Drawing.Point(202, 13);
            this.grpIrRouting.Name = "grpIrRouting";
            this.grpIrRouting.Size = new System.Drawing.Size(120, 62);
            this.grpIrRouting.TabIndex = 0;
            this.grpIrRouting.TabStop = false;
            this.grpIrRouting.Text = "IR Routing";
            // 
            // chkIrRoutingEnabled
            // 
            this.chkIrRoutingEnabled.Location = new System.Drawing.Point(26, 32);
            this.chkIrRoutingEnabled.Name = "chkIrRoutingEnabled";
            this.chkIrRoutingEnabled.Size = new System.Drawing.Size(68, 16);
            this.chkIrRoutingEnabled.TabIndex = 1;
            this.chkIrRoutingEnabled.Text = "Enabled";
            // 
            // grpZoneAudioInput
            // 
            this.grpZoneAudioInput.Controls.Add(this.chkSecZoneAudioInput);
            this.grpZoneAudioInput.Controls.Add(this.chkPriZoneAudioInput);
            this.grpZoneAudioInput.Location = new System.Drawing.Point(34, 81);
            this.grpZoneAudioInput.Name = "grpZoneAudioInput";
            this.grpZoneAudioInput.Size = new System.Drawing.Size(456, 45);
            this.grpZoneAudioInput.TabIndex = 3;
            this.grpZoneAudioInput.TabStop = false;
            this.grpZoneAudioInput.Text = "Zone Audio Input";
            // 
            // chkSecZoneAudioInput
            // 
            this.chkSecZoneAudioInput.Location = new System.Drawing.Point(236, 19);
            this.chkSecZoneAudioInput.Name = "chkSecZoneAudioInput";
            this.chkSecZoneAudioInput.Size = new System.Drawing.Size(152, 16);
            this.chkSecZoneAudioInput.TabIndex = 2;
            this.chkSecZoneAudioInput.Text = "Secondary Unit Enabled";
            // 
            // chkPriZoneAudioInput
            // 
            this.chkPriZoneAudioInput.Location = new System.Drawing.Point(42, 19);
            this.chkPriZoneAudioInput.Name = "chkPriZoneAudioInput";
            this.chkPriZoneAudioInput.Size = new System.Drawing.Size(136, 16);
            this.chkPriZoneAudioInput.TabIndex = 1;
            this.chkPriZoneAudioInput.Text = "Primary Unit Enabled";
            // 
            // xtMonitorLockout
            // 
            this.xtMonitorLockout.EnabledZones = 8;
            this.xtMonitorLockout.LayoutInfo = new SelvaRa.XTMonitorLockLayoutInfoType(8, 16, 0, 0);
            this.xtMonitorLockout.Location = new System.Drawing.Point(34, 132);
            this.xtMonitorLockout.Name = "xtMonitorLockout";
            this.xtMonitorLockout.PriorityLockoutEnabled = false;
            this.xtMonitorLockout.Size = new System.Drawing.Size(456, 352);
            this.xtMonitorLockout.TabIndex = 4;
            this.xtMonitorLockout.WholeHouseEnabled = false;
            // 
            // grpExpanded
            // 
            this.grpExpanded.Controls.Add(this.chkExpanded);
            this.grpExpanded.Location = new System.Drawing.Point(370, 13);
            this.grpExpanded.Name = "grpExpanded";
            this.grpExpanded.Size = new System.Drawing.Size(120, 62);
            this.grpExpanded.TabIndex = 2;
            this.grpExpanded.TabStop = false;
            this.grpExpanded.Text = "Expanded System";
            // 
            // chkExpanded
            // 
            this.chkExpanded.Location = new System.Drawing.Point(26, 32);
            this.chkExpanded.Name = "chkExpanded";
            this.chkExpanded.Size = new System.Drawing.Size(68, 16);
            this.chkExpanded.TabIndex = 0;
            this.chkExpanded.Text = "Enabled";
            this.chkExpanded.Click += new System.EventHandler(this.chkExpanded_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpController);
            this.tabControl1.Controls.Add(this.tpPaging);
            this.tabControl1.Controls.Add(this.tpZoneLinking);
            this.tabControl1.Controls.Add(this.tpZoneSettings);
            this.tabControl1.Controls.Add(this.tpDebounce);
            this.tabControl1.Controls.Add(this.tpRS232);
            if (this.ToString() == "WelraVo.OptionsMrc88m")
            {
                this.tabControl1.Controls.Add(this.tpHD88);
            }
            this.tabControl1.Controls.Add(this.tpSourceComponents);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(532, 513);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Deselecting);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpSourceComponents
            // 
            this.tpSourceComponents.Controls.Add(this.tabControl2);
            this.tpSourceComponents.Location = new System.Drawing.Point(4, 22);
            this.tpSourceComponents.Name = "tpSourceComponents";
            this.tpSourceComponents.Padding = new System.Windows.Forms.Padding(3);
            this.tpSourceComponents.Size = new System.Drawing.Size(524, 487);
            this.tpSourceComponents.TabIndex = 7;
            this.tpSourceComponents.Text = "Source Components";
            this.tpSourceComponents.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tpDualTuner);
            this.tabControl2.Controls.Add(this.tpMusicServer);
            this.tabControl2.Controls.Add(this.tpIPort);
            this.tabControl2.Location = new System.Drawing.Point(6, 6);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(512, 475);
            this.tabControl2.TabIndex = 0;
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            // 
            // tpDualTuner
            // 
            this.tpDualTuner.Controls.Add(this.pnlDualTuner);
            this.tpDualTuner.Controls.Add(this.chkTunerEnabled);
            this.tpDualTuner.Location = new System.Drawing.Point(4, 22);
            this.tpDualTuner.Name = "tpDualTuner";
            this.tpDualTuner.Padding = new System.Windows.Forms.Padding(3);
            this.tpDualTuner.Size = new System.Drawing.Size(504, 449);
            this.tpDualTuner.TabIndex = 0;
            this.tpDualTuner.Text = "XDT";
            this.tpDualTuner.UseVisualStyleBackColor = true;
            // 
            // tpHD88
            // 
            this.tpHD88.Controls.Add(this.pnlHD88);
            this.tpHD88.Controls.Add(this.lbHD88);
            this.tpHD88.Controls.Add(this.chkHD88Enabled);
            this.tpHD88.Location = new System.Drawing.Point(4, 22);
            this.tpHD88.Name = "tpHD88";
            this.tpHD88.Padding = new System.Windows.Forms.Padding(3);
            this.tpHD88.Size = new System.Drawing.Size(504, 449);
            this.tpHD88.TabIndex = 0;
            this.tpHD88.Text = "HD88";
            this.tpHD88.UseVisualStyleBackColor = true;
            // 
            // pnlDualTuner
            // 
            this.pnlDualTuner.Controls.Add(this.grpTunerOutput2Source);
            this.pnlDualTuner.Controls.Add(this.lbTunerPort);
            this.pnlDualTuner.Controls.Add(this.grpTunerOutput1);
            this.pnlDualTuner.Controls.Add(this.cmbTunerPort);
            this.pnlDualTuner.Enabled = false;
            this.pnlDualTuner.Location = new System.Drawing.Point(127, 142);
            this.pnlDualTuner.Name = "pnlDualTuner";
            this.pnlDualTuner.Size = new System.Drawing.Size(250, 164);
            this.pnlDualTuner.TabIndex = 7;
            // 
            // pnlHD88
            // 
            this.pnlHD88.Controls.Add(this.lbHD88Port);
            this.pnlHD88.Controls.Add(this.cmbHD88Port);
            this.pnlHD88.Enabled = false;
            this.pnlHD88.Location = new System.Drawing.Point(127, 182);
            this.pnlHD88.Name = "pnlHD88";
            this.pnlHD88.Size = new System.Drawing.Size(250, 164);
            this.pnlHD88.TabIndex = 7;
            // 
            // grpTunerOutput2Source
            // 
            this.grpTunerOutput2Source.Controls.Add(this.cmbTunerOutput2Source);
            this.grpTunerOutput2Source.Controls.Add(this.lbTunerOutput2Source);
            this.grpTunerOutput2Source.Location = new System.Drawing.Point(8, 95);
            this.grpTunerOutput2Source.Name = "grpTunerOutput2Source";
            this.grpTunerOutput2Source.Size = new System.Drawing.Size(229, 59);
            this.grpTunerOutput2Source.TabIndex = 6;
            this.grpTunerOutput2Source.TabStop = false;
            this.grpTunerOutput2Source.Text = "Tuner Output 2";
            // 
            // cmbTunerOutput2Source
            // 
            this.cmbTunerOutput2Source.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTunerOutput2Source.FormattingEnabled = true;
            this.cmbTunerOutput2Source.Location = new System.Drawing.Point(59, 25);
            this.cmbTunerOutput2Source.Name = "cmbTunerOutput2Source";
            this.cmbTunerOutput2Source.Size = new System.Drawing.Size(152, 21);
            this.cmbTunerOutput2Source.TabIndex = 1;
            // 
            // lbTunerOutput2Source
            // 
            this.lbTunerOutput2Source.AutoSize = true;
            this.lbTunerOutput2Source.Location = new System.Drawing.Point(6, 28);
            this.lbTunerOutput2Source.Name = "lbTunerOutput2Source";
            this.lbTunerOutput2Source.Size = new System.Drawing.Size(47, 13);
            this.lbTunerOutput2Source.TabIndex = 0;
            this.lbTunerOutput2Source.Text = "Source :";
            // 
            // lbTunerPort
            // 
            this.lbTunerPort.Location = new System.Drawing.Point(5, 2);
            this.lbTunerPort.Name = "lbTunerPort";
            this.lbTunerPort.Size = new System.Drawing.Size(41, 21);
            this.lbTunerPort.TabIndex = 4;
            this.lbTunerPort.Text = "Port :";
            this.lbTunerPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbHD88Port
            // 
            this.lbHD88Port.Location = new System.Drawing.Point(5, 42);
            this.lbHD88Port.Name = "lbHD88Port";
            this.lbHD88Port.Size = new System.Drawing.Size(41, 21);
            this.lbHD88Port.TabIndex = 4;
            this.lbHD88Port.Text = "Port :";
            this.lbHD88Port.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // grpTunerOutput1
            // 
            this.grpTunerOutput1.Controls.Add(this.cmbTunerOutput1Source);
            this.grpTunerOutput1.Controls.Add(this.lbTunerOutput1Source);
            this.grpTunerOutput1.Location = new System.Drawing.Point(8, 30);
            this.grpTunerOutput1.Name = "grpTunerOutput1";
            this.grpTunerOutput1.Size = new System.Drawing.Size(229, 59);
            this.grpTunerOutput1.TabIndex = 5;
            this.grpTunerOutput1.TabStop = false;
            this.grpTunerOutput1.Text = "Tuner Output 1";
            // 
            // cmbTunerOutput1Source
            // 
            this.cmbTunerOutput1Source.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTunerOutput1Source.FormattingEnabled = true;
            this.cmbTunerOutput1Source.Location = new System.Drawing.Point(59, 25);
            this.cmbTunerOutput1Source.Name = "cmbTunerOutput1Source";
            this.cmbTunerOutput1Source.Size = new System.Drawing.Size(152, 21);
            this.cmbTunerOutput1Source.TabIndex = 1;
            // 
            // lbTunerOutput1Source
            // 
            this.lbTunerOutput1Source.AutoSize = true;
            this.lbTunerOutput1Source.Location = new System.Drawing.Point(6, 28);
            this.lbTunerOutput1Source.Name = "lbTunerOutput1Source";
            this.lbTunerOutput1Source.Size = new System.Drawing.Size(47, 13);
            this.lbTunerOutput1Source.TabIndex = 0;
            this.lbTunerOutput1Source.Text = "Source :";
            // 
            // cmbTunerPort
            // 
            this.cmbTunerPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTunerPort.Location = new System.Drawing.Point(52, 3);
            this.cmbTunerPort.Name = "cmbTunerPort";
            this.cmbTunerPort.Size = new System.Drawing.Size(167, 21);
            this.cmbTunerPort.TabIndex = 3;
            // 
            // cmbHD88Port
            // 
            this.cmbHD88Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHD88Port.Location = new System.Drawing.Point(52, 43);
            this.cmbHD88Port.Name = "cmbHD88Port";
            this.cmbHD88Port.Size = new System.Drawing.Size(167, 21);
            this.cmbHD88Port.TabIndex = 3;
            // 
            // chkTunerEnabled
            // 
            this.chkTunerEnabled.AutoSize = true;
            this.chkTunerEnabled.Location = new System.Drawing.Point(127, 93);
            this.chkTunerEnabled.Name = "chkTunerEnabled";
            this.chkTunerEnabled.Size = new System.Drawing.Size(121, 17);
            this.chkTunerEnabled.TabIndex = 2;
            this.chkTunerEnabled.Text = "Dual Tuner Enabled";
            this.chkTunerEnabled.CheckedChanged += new System.EventHandler(this.chkDualTunerChanged);
            // 
            // lbHD88
            // 
            this.lbHD88.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbHD88.Text = "\nEnabling this device will cause the MRC88m to ASSUME that\n";
            this.lbHD88.Text += "an HD88C or HD88CC5 is connected as a COMPANION SWITCHER.\n\n";
            this.lbHD88.Text += "If Expanded system is enabled (2 MRC88m’s connected together), then it is\n";
            this.lbHD88.Text += "assumed that there are 2 HD88s connected together in Expansion mode as well.";
            this.lbHD88.Bounds = new System.Drawing.Rectangle(60, 50, 410, 90);
            // 
            // chkHD88Enabled
            // 
            this.chkHD88Enabled.AutoSize = true;
            this.chkHD88Enabled.Location = new System.Drawing.Point(127, 153);
            this.chkHD88Enabled.Name = "chkHD88Enabled";
            this.chkHD88Enabled.Size = new System.Drawing.Size(121, 17);
            this.chkHD88Enabled.TabIndex = 2;
            this.chkHD88Enabled.Text = "HD88 Enabled";
            this.chkHD88Enabled.CheckedChanged += new System.EventHandler(this.chkHD88Changed);
            // 
            // tpMusicServer
            // 
            this.tpMusicServer.Controls.Add(this.pnlMusicServerSettings);
            this.tpMusicServer.Controls.Add(this.chkMusicServerEnabled);
            this.tpMusicServer.Location = new System.Drawing.Point(4, 22);
            this.tpMusicServer.Name = "tpMusicServer";
            this.tpMusicServer.Padding = new System.Windows.Forms.Padding(3);
            this.tpMusicServer.Size = new System.Drawing.Size(504, 449);
            this.tpMusicServer.TabIndex = 1;
            this.tpMusicServer.Text = "XMusic";
            this.tpMusicServer.UseVisualStyleBackColor = true;
            // 
            // pnlMusicServerSettings
            // 
            this.pnlMusicServerSettings.Controls.Add(this.xtMusicServerOutput4);
            this.pnlMusicServerSettings.Controls.Add(this.xtMusicServerOutput3);
            this.pnlMusicServerSettings.Controls.Add(this.xtMusicServerOutput2);
            this.pnlMusicServerSettings.Controls.Add(this.xtMusicServerOutput1);
            this.pnlMusicServerSettings.Controls.Add(this.lblMusicServerPort);
            this.pnlMusicServerSettings.Controls.Add(this.cmbMusicServerPort);
            this.pnlMusicServerSettings.Enabled = false;
            this.pnlMusicServerSettings.Location = new System.Drawing.Point(54, 86);
            this.pnlMusicServerSettings.Name = "pnlMusicServerSettings";
            this.pnlMusicServerSettings.Size = new System.Drawing.Size(397, 318);
            this.pnlMusicServerSettings.TabIndex = 1;
            // 
            // xtMusicServerOutput4
            // 
            this.xtMusicServerOutput4.Location = new System.Drawing.Point(209, 185);
            this.xtMusicServerOutput4.Name = "xtMusicServerOutput4";
            this.xtMusicServerOutput4.Size = new System.Drawing.Size(185, 132);
            this.xtMusicServerOutput4.SourceInputCount = 8;
            this.xtMusicServerOutput4.TabIndex = 0;
            this.xtMusicServerOutput4.Title = "Output 4";
            this.xtMusicServerOutput4.ZoneAudioInputCount = 8;
            // 
            // xtMusicServerOutput3
            // 
            this.xtMusicServerOutput3.Location = new System.Drawing.Point(16, 185);
            this.xtMusicServerOutput3.Name = "xtMusicServerOutput3";
            this.xtMusicServerOutput3.Size = new System.Drawing.Size(187, 132);
            this.xtMusicServerOutput3.SourceInputCount = 8;
            this.xtMusicServerOutput3.TabIndex = 1;
            this.xtMusicServerOutput3.Title = "Output 3";
            this.xtMusicServerOutput3.ZoneAudioInputCount = 8;
            // 
            // xtMusicServerOutput2
            // 
            this.xtMusicServerOutput2.Location = new System.Drawing.Point(209, 46);
            this.xtMusicServerOutput2.Name = "xtMusicServerOutput2";
            this.xtMusicServerOutput2.Size = new System.Drawing.Size(185, 133);
            this.xtMusicServerOutput2.SourceInputCount = 8;
            this.xtMusicServerOutput2.TabIndex = 2;
            this.xtMusicServerOutput2.Title = "Output 2";
            this.xtMusicServerOutput2.ZoneAudioInputCount = 8;
            // 
            // xtMusicServerOutput1
            // 
            this.xtMusicServerOutput1.Location = new System.Drawing.Point(16, 46);
            this.xtMusicServerOutput1.Name = "xtMusicServerOutput1";
            this.xtMusicServerOutput1.Size = new System.Drawing.Size(187, 133);
            this.xtMusicServerOutput1.SourceInputCount = 8;
            this.xtMusicServerOutput1.TabIndex = 0;
            this.xtMusicServerOutput1.Title = "Output 1";
            this.xtMusicServerOutput1.ZoneAudioInputCount = 8;
            // 
            // lblMusicServerPort
            // 
            this.lblMusicServerPort.AutoSize = true;
            this.lblMusicServerPort.Location = new System.Drawing.Point(13, 22);
            this.lblMusicServerPort.Name = "lblMusicServerPort";
            this.lblMusicServerPort.Size = new System.Drawing.Size(32, 13);
            this.lblMusicServerPort.TabIndex = 1;
            this.lblMusicServerPort.Text = "Port :";
            // 
            // cmbMusicServerPort
            // 
            this.cmbMusicServerPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMusicServerPort.FormattingEnabled = true;
            this.cmbMusicServerPort.Location = new System.Drawing.Point(51, 19);
            this.cmbMusicServerPort.Name = "cmbMusicServerPort";
            this.cmbMusicServerPort.Size = new System.Drawing.Size(241, 21);
            this.cmbMusicServerPort.TabIndex = 0;
            // 
            // chkMusicServerEnabled
            // 
            this.chkMusicServerEnabled.AutoSize = true;
            this.chkMusicServerEnabled.Location = new System.Drawing.Point(70, 48);
            this.chkMusicServerEnabled.Name = "chkMusicServerEnabled";
            this.chkMusicServerEnabled.Size = new System.Drawing.Size(167, 17);
            this.chkMusicServerEnabled.TabIndex = 0;
            this.chkMusicServerEnabled.Text = "Enable Telvato Music Server";
            this.chkMusicServerEnabled.UseVisualStyleBackColor = true;
            this.chkMusicServerEnabled.CheckedChanged += new System.EventHandler(this.chkMusicServerEnabled_CheckedChanged);
            // 
            // tpIPort
            // 
            this.tpIPort.Controls.Add(this.xtIPortSettings);
            this.tpIPort.Controls.Add(this.lblIPort);
            this.tpIPort.Controls.Add(this.cmbIPorts);
            this.tpIPort.Location = new System.Drawing.Point(4, 22);
            this.tpIPort.Name = "tpIPort";
            this.tpIPort.Padding = new System.Windows.Forms.Padding(3);
            this.tpIPort.Size = new System.Drawing.Size(192, 74);
            this.tpIPort.TabIndex = 2;
            this.tpIPort.Text = "iPort";
            this.tpIPort.UseVisualStyleBackColor = true;
            // 
            // xtIPortSettings
            // 
            this.xtIPortSettings.AvailablePorts = null;
            this.xtIPortSettings.IPort = null;
            this.xtIPortSettings.Location = new System.Drawing.Point(97, 88);
            this.xtIPortSettings.Name = "xtIPortSettings";
            this.xtIPortSettings.Size = new System.Drawing.Size(311, 272);
            this.xtIPortSettings.TabIndex = 0;
            // 
            // lblIPort
            // 
            this.lblIPort.AutoSize = true;
            this.lblIPort.Location = new System.Drawing.Point(108, 64);
            this.lblIPort.Name = "lblIPort";
            this.lblIPort.Size = new System.Drawing.Size(34, 13);
            this.lblIPort.TabIndex = 2;
            this.lblIPort.Text = "iPort :";
            // 
            // cmbIPorts
            // 
            this.cmbIPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIPorts.FormattingEnabled = true;
            this.cmbIPorts.Location = new System.Drawing.Point(161, 61);
            this.cmbIPorts.Name = "cmbIPorts";
            this.cmbIPorts.Size = new System.Drawing.Size(120, 21);
            this.cmbIPorts.TabIndex = 0;
            this.cmbIPorts.SelectedIndexChanged += new System.EventHandler(this.cmbIPorts_SelectedIndexChanged);
            // 
            // tpRS232
            // 
            this.tpRS232.Controls.Add(this.pnlRs232Settings);
            this.tpRS232.Location = new System.Drawing.Point(4, 22);
            this.tpRS232.Name = "tpRS232";
            this.tpRS232.Size = new System.Drawing.Size(192, 74);
            this.tpRS232.TabIndex = 3;
            this.tpRS232.Text = "RS232";
            this.tpRS232.UseVisualStyleBackColor = true;
            // 
            // pnlRs232Settings
            // 
            this.pnlRs232Settings.Controls.Add(this.grpRs232SecondaryPort);
            this.pnlRs232Settings.Controls.Add(this.grpRs232PrimaryPort);
            this.pnlRs232Settings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRs232Settings.Location = new System.Drawing.Point(0, 0);
            this.pnlRs232Settings.Name = "pnlRs232Settings";
            this.pnlRs232Settings.Size = new System.Drawing.Size(192, 74);
            this.pnlRs232Settings.TabIndex = 27;
            // 
            // grpRs232SecondaryPort
            // 
            this.grpRs232SecondaryPort.Controls.Add(this.xtRs232SecondaryPort);
            this.grpRs232SecondaryPort.Location = new System.Drawing.Point(264, 51);
            this.grpRs232SecondaryPort.Name = "grpRs232SecondaryPort";
            this.grpRs232SecondaryPort.Size = new System.Drawing.Size(252, 385);
            this.grpRs232SecondaryPort.TabIndex = 25;
            this.grpRs232SecondaryPort.TabStop = false;
            this.grpRs232SecondaryPort.Text = "Expanded Port";
            // 
            // xtRs232SecondaryPort
            // 
            this.xtRs232SecondaryPort.CurrentDriver = telvato.ManagedEnums.DriverType.DRV_NONE;
            this.xtRs232SecondaryPort.DefaultPort = ((uint)(1u));
            this.xtRs232SecondaryPort.eBaudRate = telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_9600;
            this.xtRs232SecondaryPort.eDataBits = telvato.ManagedEnums.RS232DataBitsType.RS232_8_BITS;
            this.xtRs232SecondaryPort.eParity = telvato.ManagedEnums.RS232ParityType.RS232_NO_PARITY;
            this.xtRs232SecondaryPort.eStopBits = telvato.ManagedEnums.RS232StopBitsType.RS232_1_STOP;
            this.xtRs232SecondaryPort.Location = new System.Drawing.Point(4, 19);
            this.xtRs232SecondaryPort.Name = "xtRs232SecondaryPort";
            this.xtRs232SecondaryPort.RouterDefaultPortEnabled = true;
            this.xtRs232SecondaryPort.RouterEnabled = false;
            this.xtRs232SecondaryPort.Rs232RouterSettings = ((System.Collections.ArrayList)(resources.GetObject("xtRs232SecondaryPort.Rs232RouterSettings")));
            this.xtRs232SecondaryPort.Rs232Settings = null;
            this.xtRs232SecondaryPort.ShowDriverList = false;
            this.xtRs232SecondaryPort.Size = new System.Drawing.Size(244, 360);
            this.xtRs232SecondaryPort.SupportedBaudRates = new telvato.ManagedEnums.RS232BaudRateType[] {
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_110,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_300,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_1200,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_2400,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_4800,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_9600,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_19200,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_38400,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_57600};
            this.xtRs232SecondaryPort.SupportedDataBits = new telvato.ManagedEnums.RS232DataBitsType[] {
        telvato.ManagedEnums.RS232DataBitsType.RS232_7_BITS,
        telvato.ManagedEnums.RS232DataBitsType.RS232_6_BITS,
        telvato.ManagedEnums.RS232DataBitsType.RS232_5_BITS,
        telvato.ManagedEnums.RS232DataBitsType.RS232_8_BITS};
            this.xtRs232SecondaryPort.SupportedDrivers = null;
            this.xtRs232SecondaryPort.SupportedParities = new telvato.ManagedEnums.RS232ParityType[] {
        telvato.ManagedEnums.RS232ParityType.RS232_NO_PARITY,
        telvato.ManagedEnums.RS232ParityType.RS232_ODD_PARITY,
        telvato.ManagedEnums.RS232ParityType.RS232_EVEN_PARITY};
            this.xtRs232SecondaryPort.SupportedStopBits = new telvato.ManagedEnums.RS232StopBitsType[] {
        telvato.ManagedEnums.RS232StopBitsType.RS232_1_STOP,
        telvato.ManagedEnums.RS232StopBitsType.RS232_1_AND_HALF_STOP,
        telvato.ManagedEnums.RS232StopBitsType.RS232_2_STOP};
            this.xtRs232SecondaryPort.SystemPort = ((uint)(0u));
            this.xtRs232SecondaryPort.TabIndex = 22;
            // 
            // grpRs232PrimaryPort
            // 
            this.grpRs232PrimaryPort.Controls.Add(this.xtRs232PrimaryPort);
            this.grpRs232PrimaryPort.Location = new System.Drawing.Point(8, 51);
            this.grpRs232PrimaryPort.Name = "grpRs232PrimaryPort";
            this.grpRs232PrimaryPort.Size = new System.Drawing.Size(250, 385);
            this.grpRs232PrimaryPort.TabIndex = 24;
            this.grpRs232PrimaryPort.TabStop = false;
            this.grpRs232PrimaryPort.Text = "Com Port";
            // 
            // xtRs232PrimaryPort
            // 
            this.xtRs232PrimaryPort.CurrentDriver = telvato.ManagedEnums.DriverType.DRV_NONE;
            this.xtRs232PrimaryPort.DefaultPort = ((uint)(1u));
            this.xtRs232PrimaryPort.eBaudRate = telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_9600;
            this.xtRs232PrimaryPort.eDataBits = telvato.ManagedEnums.RS232DataBitsType.RS232_8_BITS;
            this.xtRs232PrimaryPort.eParity = telvato.ManagedEnums.RS232ParityType.RS232_NO_PARITY;
            this.xtRs232PrimaryPort.eStopBits = telvato.ManagedEnums.RS232StopBitsType.RS232_1_STOP;
            this.xtRs232PrimaryPort.Location = new System.Drawing.Point(3, 19);
            this.xtRs232PrimaryPort.Name = "xtRs232PrimaryPort";
            this.xtRs232PrimaryPort.RouterDefaultPortEnabled = true;
            this.xtRs232PrimaryPort.RouterEnabled = false;
            this.xtRs232PrimaryPort.Rs232RouterSettings = ((System.Collections.ArrayList)(resources.GetObject("xtRs232PrimaryPort.Rs232RouterSettings")));
            this.xtRs232PrimaryPort.Rs232Settings = null;
            this.xtRs232PrimaryPort.ShowDriverList = false;
            this.xtRs232PrimaryPort.Size = new System.Drawing.Size(245, 360);
            this.xtRs232PrimaryPort.SupportedBaudRates = new telvato.ManagedEnums.RS232BaudRateType[] {
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_110,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_300,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_1200,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_2400,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_4800,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_9600,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_19200,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_38400,
        telvato.ManagedEnums.RS232BaudRateType.RS232_BAUDS_57600};
            this.xtRs232PrimaryPort.SupportedDataBits = new telvato.ManagedEnums.RS232DataBitsType[] {
        telvato.ManagedEnums.RS232DataBitsType.RS232_7_BITS,
        telvato.ManagedEnums.RS232DataBitsType.RS232_6_BITS,
        telvato.ManagedEnums.RS232DataBitsType.RS232_5_BITS,
        telvato.ManagedEnums.RS232DataBitsType.RS232_8_BITS};
            this.xtRs232PrimaryPort.SupportedDrivers = null;
            this.xtRs232PrimaryPort.SupportedParities = new telvato.ManagedEnums.RS232ParityType[] {
        telvato.ManagedEnums.RS232ParityType.RS232_NO_PARITY,
        telvato.ManagedEnums.RS232ParityType.RS232_ODD_PARITY,
        telvato.ManagedEnums.RS232ParityType.RS232_EVEN_PARITY};
            this.xtRs232PrimaryPort.SupportedStopBits = new telvato.ManagedEnums.RS232StopBitsType[] {
        telvato.ManagedEnums.RS232StopBitsType.RS232_1_STOP,
        telvato.ManagedEnums.RS232StopBitsType.RS232_1_AND_HALF_STOP,
        telvato.ManagedEnums.RS232StopBitsType.RS232_2_STOP};
            this.xtRs232PrimaryPort.SystemPort = ((uint)(0u));
            this.xtRs232PrimaryPort.TabIndex = 22;
            // 
            // tpDebounce
            // 
            this.tpDebounce.Controls.Add(this.pnlDebounceSettings);
            this.tpDebounce.Location = new System.Drawing.Point(4, 22);
            this.tpDebounce.Name = "tpDebounce";
            this.tpDebounce.Size = new System.Drawing.Size(192, 74);
            this.tpDebounce.TabIndex = 5;
            this.tpDebounce.Text = "De-bounce";
            this.tpDebounce.UseVisualStyleBackColor = true;
            // 
            // pnlDebounceSettings
            // 
            this.pnlDebounceSettings.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDebounceSettings.Controls.Add(this.xtDebounceSettingsMrc88);
            this.pnlDebounceSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDebounceSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlDebounceSettings.Name = "pnlDebounceSettings";
            this.pnlDebounceSettings.Size = new System.Drawing.Size(192, 74);
            this.pnlDebounceSettings.TabIndex = 29;
            // 
            // xtDebounceSettingsMrc88
            // 
            this.xtDebounceSettingsMrc88.BackColor = System.Drawing.Color.Transparent;
            this.xtDebounceSettingsMrc88.Location = new System.Drawing.Point(159, 65);
            this.xtDebounceSettingsMrc88.Name = "xtDebounceSettingsMrc88";
            this.xtDebounceSettingsMrc88.Size = new System.Drawing.Size(206, 356);
            this.xtDebounceSettingsMrc88.TabIndex = 28;
            // 
            // tpZoneSettings
            // 
            this.tpZoneSettings.Controls.Add(this.zoneOptions);
            this.tpZoneSettings.Location = new System.Drawing.Point(4, 22);
            this.tpZoneSettings.Name = "tpZoneSettings";
            this.tpZoneSettings.Size = new System.Drawing.Size(192, 74);
            this.tpZoneSettings.TabIndex = 4;
            this.tpZoneSettings.Text = "Zone";
            this.tpZoneSettings.UseVisualStyleBackColor = true;
            // 
            // zoneOptions
            // 
            this.zoneOptions.CurrentGroupCode = ((uint)(0u));
            this.zoneOptions.CurrentZoneName = "Zone";
            this.zoneOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoneOptions.IrLoopbackEnabled = false;
            this.zoneOptions.Location = new System.Drawing.Point(0, 0);
            this.zoneOptions.Name = "zoneOptions";
            this.zoneOptions.PreampVolumeType = telvato.ManagedEnums.PreampVolumeType.PreampOutputVolume;
            this.zoneOptions.Size = new System.Drawing.Size(192, 74);
            this.zoneOptions.TabIndex = 0;
            // 
            // tpPaging
            // 
            this.tpPaging.Controls.Add(this.pagingOptions);
            this.tpPaging.Location = new System.Drawing.Point(4, 22);
            this.tpPaging.Name = "tpPaging";
            this.tpPaging.Size = new System.Drawing.Size(192, 74);
            this.tpPaging.TabIndex = 1;
            this.tpPaging.Text = "Paging";
            this.tpPaging.UseVisualStyleBackColor = true;
            // 
            // pagingOptions
            // 
            this.pagingOptions.ExpandedSystem = false;
            this.pagingOptions.Location = new System.Drawing.Point(35, 42);
            this.pagingOptions.Name = "pagingOptions";
            this.pagingOptions.PagingAudioSourceType = telvato.ManagedEnums.PagingAudioSourceType.EXCLUDE_AUDIO;
            this.pagingOptions.PagingControlSourceType = telvato.ManagedEnums.PagingControlSourceType.EXCLUDE_CONTROL;
            this.pagingOptions.PagingDuration = ((uint)(0u));
            this.pagingOptions.PagingEnabled = false;
            this.pagingOptions.Size = new System.Drawing.Size(455, 402);
            this.pagingOptions.TabIndex = 0;
            // 
            // tpController
            // 
            this.tpController.Controls.Add(this.pnlController);
            this.tpController.Location = new System.Drawing.Point(4, 22);
            this.tpController.Name = "tpController";
            this.tpController.Size = new System.Drawing.Size(524, 487);
            this.tpController.TabIndex = 0;
            this.tpController.Text = "Controller";
            this.tpController.UseVisualStyleBackColor = true;
            // 
            // OptionsMrc88
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "OptionsMrc88";
            this.Size = new System.Drawing.Size(532, 569);
            this.Load += new System.EventHandler(this.OptionsMrc88_Load);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            if (this.ToString() == "WelraVo.OptionsMrc88m")
            {
                this.tpHD88.ResumeLayout(false);
                this.tpHD88.PerformLayout();
            }
            this.pnlZoneLinking.ResumeLayout(false);
            this.pnlController.ResumeLayout(false);
            this.grpBox.ResumeLayout(false);
            this.grpIrRouting.ResumeLayout(false);
            this.grpZoneAudioInput.ResumeLayout(false);
            this.grpExpanded.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpSourceComponents.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tpDualTuner.ResumeLayout(false);
            this.tpDualTuner.PerformLayout();
            this.pnlDualTuner.ResumeLayout(false);
            this.grpTunerOutput2Source.ResumeLayout(false);
            this.grpTunerOutput2Source.PerformLayout();
            this.grpTunerOutput1.ResumeLayout(false);
            this.grpTunerOutput1.PerformLayout();
            this.tpMusicServer.ResumeLayout(false);
            this.tpMusicServer.PerformLayout();
            this.pnlMusicServerSettings.ResumeLayout(false);
            this.pnlMusicServerSettings.PerformLayout();
            this.tpIPort.ResumeLayout(false);
            this.tpIPort.PerformLayout();
            this.tpRS232.ResumeLayout(false);
            this.pnlRs232Settings.ResumeLayout(false);
            this.grpRs232SecondaryPort.ResumeLayout(false);
            this.grpRs232PrimaryPort.ResumeLayout(false);
            this.tpDebounce.ResumeLayout(false);
            this.pnlDebounceSettings.ResumeLayout(false);
            this.tpZoneSettings.ResumeLayout(false);
            this.tpZoneLinking.ResumeLayout(false);
            this.tpPaging.ResumeLayout(false);
            this.tpController.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        #region Event Handlers

        /// <summary>
        /// Commits both RS232 router controls whenever the user leaves the RS232 tab, before the
        /// tab change triggers the full save and read.
        /// </summary>
        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
		{
			if (e.TabPage == this.tpRS232)
			{
				this.SaveRs232Options();
			}
		}

        /// <summary>
        /// Applies expanded or normal mode to the dependent controls. It runs from the
        /// ExpandedSystem setter and from a user click on the checkbox.
        /// </summary>
        private void UpdateExpandedGui(bool expanded)
		{
			this.UpdateDualTunerGUI();
            if (this.ToString() == "WelraVo.OptionsMrc88m")
            {
                this.UpdateHD88GUI();
            }

			// Expanded mode uses 16 zones for monitor lockout and zone linking, enables the
			// secondary zone audio input, and relabels the two RS232 groups by unit.
			if(expanded)
			{	
				this.xtMonitorLockout.EnabledZones = 16;
				this.xtZoneLink.EnabledZones = 16;
				this.chkSecZoneAudioInput.Enabled = true;
				this.grpRs232PrimaryPort.Text = "Primary Unit Port";
				this.grpRs232SecondaryPort.Text = "Secondary Unit Port";
				this.pagingOptions.ExpandedSystem = true;
				AddExpandedZones();
			}
			else
			{	
				this.xtMonitorLockout.EnabledZones = 8;
				this.xtZoneLink.EnabledZones = 8;
				// Leaving expanded mode also clears the secondary input, so a stale checked value
				// is not saved while the box is disabled.
				this.chkSecZoneAudioInput.Enabled = false;
				this.chkSecZoneAudioInput.Checked = false;
				this.grpRs232PrimaryPort.Text = "Com Port";
				this.grpRs232SecondaryPort.Text = "Expanded Port";
				this.pagingOptions.ExpandedSystem = false;
				RemoveExpandedZones();
			}
		}

		/// <summary>
		/// User clicks on the checkbox go through here; programmatic changes use the ExpandedSystem
		/// setter instead.
		/// </summary>
		private void chkExpanded_Click(object sender, System.EventArgs e)
		{
			UpdateExpandedGui(this.chkExpanded.Checked);
		}

		/// <summary>
		/// Saves all options, asks the engine to recompute memory whether or not the save
		/// succeeded, shows an error box on failure, and always passes on to the base OK handling.
		/// </summary>
		protected override void btnOk_Click(object sender, System.EventArgs e)
		{	
			bool bResult = SaveOptions();
			if(this.m_txnEngineMrc88 != null)
			{
				this.TxnEngineMrc88.CalculateMemory();
			}
	
			if(false == bResult)
			{	
				MessageBox.Show(this, "Error setting options", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			base.btnOk_Click (sender, e);
		}

		/// <summary>
		/// Writes one control's router table, router-enabled flag, default-port flag and default
		/// port under that control's system port.
		/// </summary>
		private void SaveRs232RouterOptions(XTRs232RouterSettings rs232Control)
		{
			if(m_rs232Options != null && rs232Control != null)
			{
				m_rs232Options.SetRouterSettings(rs232Control.SystemPort, rs232Control.Rs232RouterSettings);
				m_rs232Options.SetRouterEnabled(rs232Control.SystemPort, rs232Control.RouterEnabled);
				m_rs232Options.EnableRouterDefaultPort(rs232Control.SystemPort, rs232Control.RouterDefaultPortEnabled);
				m_rs232Options.SetRouterDefaultPort(rs232Control.SystemPort, rs232Control.DefaultPort);
			}

		}

		/// <summary>
		/// Inverse of SaveRs232RouterOptions: loads the same four values for the control's system
		/// port.
		/// </summary>
		private void ReadRs232RouterOptions(XTRs232RouterSettings rs232Control)
		{
			if(m_rs232Options != null && rs232Control != null)
			{
				rs232Control.Rs232RouterSettings = m_rs232Options.GetRouterSettings(rs232Control.SystemPort);
				rs232Control.RouterEnabled = m_rs232Options.IsRouterEnabled(rs232Control.SystemPort);
				rs232Control.RouterDefaultPortEnabled = m_rs232Options.IsRouterDefaultPortEnabled(rs232Control.SystemPort);
				rs232Control.DefaultPort = m_rs232Options.GetRouterDefaultPort(rs232Control.SystemPort);
			}
		}

		/// <summary>
		/// Reads both router controls, primary first; each is found by the system port it was
		/// tagged with.
		/// </summary>
		private void ReadRs232Options()
		{
			ReadRs232Options(GetRs232Control(GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT));
			ReadRs232Options(GetRs232Control(GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT));
		}


		/// <summary>
		/// Loads router settings first, then the port's own RS232 settings, both keyed by the
		/// control's SystemPort.
		/// </summary>
		private void ReadRs232Options(XTRs232RouterSettings rs232Control)
		{
			if(m_rs232Options != null && rs232Control != null)
			{
				ReadRs232RouterOptions(rs232Control);
				rs232Control.Rs232Settings = m_rs232Options.GetRs232Settings(rs232Control.SystemPort);
			}
		}

		/// <summary>
		/// Removes the zones above the non-expanded count when the control holds at least the
		/// expanded count, then shows zone 1 so the current zone is one that remains.
		/// </summary>
		private void RemoveExpandedZones()
		{
			if(this.zoneOptions.ZoneCount >= GUIZoneMrc88Options.ExpandedZoneCount)
			{			
				uint[] zones = null;
				uint numzones = GUIZoneMrc88Options.ExpandedZoneCount - GUIZoneMrc44Options.NonExpandedZoneCount;

				zones = new uint[numzones];
				
				int mainzone = 0;
				// Collects zone numbers from just above the non-expanded count up to the expanded
				// count into the array for RemoveZones.
				for (uint idx = GUIZoneMrc88Options.NonExpandedZoneCount + 1; idx <= GUIZoneMrc88Options.ExpandedZoneCount; ++idx)
				{	
					zones[mainzone] = idx;
					++mainzone;
				}

				this.zoneOptions.RemoveZones(zones);
				this.zoneOptions.DisplayZone(1);
			}
		}

		/// <summary>
		/// Appends zones from just above the non-expanded count up to the expanded count, using
		/// default name, group code, IR loopback and preamp type, when the zone control holds fewer
		/// zones than the expanded count that this check reads.
		/// </summary>
		private void AddExpandedZones()
		{
			if(this.zoneOptions.ZoneCount < GUIZoneMrc44Options.ExpandedZoneCount)
			{
				List<ZoneOptionsStateMrc> zoneOptions = new List<ZoneOptionsStateMrc>();

				for (uint zone = GUIZoneMrc88Options.NonExpandedZoneCount + 1; zone <= GUIZoneMrc88Options.ExpandedZoneCount; ++zone)
				{
					ZoneOptionsStateMrc88 state = new ZoneOptionsStateMrc88(zone);
					
					if(state != null)
					{
						// New zones are named from their number, for example zone 9 becomes "Zone
						// 9"; their real stored values replace these when ReadZoneOptions next
						// runs.
						state.ZoneName = "Zone " + zone.ToString();
						state.RC68GroupCode = GUIZoneMrc88Options.DefaultDisplayGroupCode;
						state.IrLoopbackEnabled = GUIZoneMrc88Options.DefaultIrLoopbackEnabled;
						state.PreampVolumeType = GUIZoneMrc88Options.DefaultPreampVolumeType;

						zoneOptions.Add(state);
					}
				}

				this.zoneOptions.AddZones(zoneOptions);
			}
		}

		/// <summary>
		/// Saves the primary port, then the secondary port only if the primary save succeeded.
		/// </summary>
		private bool SaveRs232Options()
		{
			bool bSuccess = SaveRs232Options(GetRs232Control(GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT));
			if(bSuccess)
			{
				bSuccess = SaveRs232Options(GetRs232Control(GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT));
			}

			return bSuccess;
		}

		/// <summary>
		/// Returns false only when the RS232 options or the control is missing. A disabled control
		/// is skipped and still counts as success.
		/// </summary>
		private bool SaveRs232Options(XTRs232RouterSettings rs232Control)
		{
			bool bSuccess =false;

			if(m_rs232Options != null && rs232Control != null)
			{
				bSuccess = true;
				if(rs232Control.Enabled)
				{
					m_rs232Options.SetRs232Settings(rs232Control.SystemPort, rs232Control.Rs232Settings);
					SaveRs232RouterOptions(rs232Control);
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Any system port other than the secondary one maps to the primary control.
		/// </summary>
		private XTRs232RouterSettings GetRs232Control(uint systemPort)
		{
			XTRs232RouterSettings rs232Control = this.xtRs232PrimaryPort;
			if(GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT == systemPort)
			{
				rs232Control = this.xtRs232SecondaryPort;
			}

			return rs232Control;
		}
        /// <summary>
        /// Refreshes the tuner panel and lists each time the user or ReadTunerOptions changes the
        /// checkbox.
        /// </summary>
        private void chkDualTunerChanged(object sender, System.EventArgs e)
        {
            this.UpdateDualTunerGUI();
        }

        /// <summary>
        /// Refreshes the HD88 panel and port list each time the checkbox changes.
        /// </summary>
        private void chkHD88Changed(object sender, System.EventArgs e)
        {
            this.UpdateHD88GUI();
        }

        /// <summary>
        /// Sets every output to 8 source inputs and to 16 or 8 zone audio inputs by mode. When the
        /// music server is enabled, each output is loaded from the stored setting with the same
        /// index, 0 to 3.
        /// </summary>
        private void FillMusicServerOutputSettings()
        {
            this.xtMusicServerOutput1.SourceInputCount = 8;
            this.xtMusicServerOutput2.SourceInputCount = 8;
            this.xtMusicServerOutput3.SourceInputCount = 8;
            this.xtMusicServerOutput4.SourceInputCount = 8;
            if (this.ExpandedSystem)
            {
                this.xtMusicServerOutput1.ZoneAudioInputCount = 16;
                this.xtMusicServerOutput2.ZoneAudioInputCount = 16;
                this.xtMusicServerOutput3.ZoneAudioInputCount = 16;
                this.xtMusicServerOutput4.ZoneAudioInputCount = 16;
            }
            else
            {
                this.xtMusicServerOutput1.ZoneAudioInputCount = 8;
                this.xtMusicServerOutput2.ZoneAudioInputCount = 8;
                this.xtMusicServerOutput3.ZoneAudioInputCount = 8;
                this.xtMusicServerOutput4.ZoneAudioInputCount = 8;
            }

            if (this.MusicServerEnabled)
            {
                bool bConnectSource = false;
                bool bConnectZoneAudio = false;
                uint source = 0;
                uint zoneAudioInput = 0;
                // The four ref values are reused for all four calls; each result is shown before
                // the next call.
                this.m_optionsMrc88.GetXMSSetting(0, // output 1
                                                    ref bConnectSource,
                                                    ref source,
                                                    ref bConnectZoneAudio,
                                                    ref zoneAudioInput);
                this.xtMusicServerOutput1.UpdateGUI(bConnectSource, source, bConnectZoneAudio, zoneAudioInput);

                m_optionsMrc88.GetXMSSetting(1, // output 2
                                                    ref bConnectSource,
                                                    ref source,
                                                    ref bConnectZoneAudio,
                                                    ref zoneAudioInput);
                this.xtMusicServerOutput2.UpdateGUI(bConnectSource, source, bConnectZoneAudio, zoneAudioInput);
                m_optionsMrc88.GetXMSSetting(2, // output 3
                                                    ref bConnectSource,
                                                    ref source,
                                                    ref bConnectZoneAudio,
                                                    ref zoneAudioInput);
                this.xtMusicServerOutput3.UpdateGUI(bConnectSource, source, bConnectZoneAudio, zoneAudioInput);
                m_optionsMrc88.GetXMSSetting(3, // output 4
                                                    ref bConnectSource,
                                                    ref source,
                                                    ref bConnectZoneAudio,
                                                    ref zoneAudioInput);
                this.xtMusicServerOutput4.UpdateGUI(bConnectSource, source, bConnectZoneAudio, zoneAudioInput);
            }
        }

        /// <summary>
        /// When enabled, binds the music-server driver to the chosen port and stores all four
        /// outputs; the outputs are stored even if no port is selected. When disabled, it only
        /// disables the driver.
        /// </summary>
        private void SaveMusicServerOptions()
        {
            if (this.m_optionsMrc88 != null)
            {
                if (this.MusicServerEnabled)
                {
                    XTGUIPort port = this.cmbMusicServerPort.SelectedItem as XTGUIPort;
                    if (port != null)
                    {
                        m_optionsMrc88.EnableDriver(DriverType.DRV_MCS, false == port.IsRouterPort, port.SysPort, port.IsRouterPort, port.RouterPort, 0);
                    }

                    this.m_optionsMrc88.SetXMSSetting(0, // output 1
                                                        this.xtMusicServerOutput1.ConnectSource,
                                                        this.xtMusicServerOutput1.Source,
                                                        this.xtMusicServerOutput1.ConnectZoneAudio,
                                                        this.xtMusicServerOutput1.ZoneAudioInput);
                    this.m_optionsMrc88.SetXMSSetting(1, // output 2
                                                        this.xtMusicServerOutput2.ConnectSource,
                                                        this.xtMusicServerOutput2.Source,
                                                        this.xtMusicServerOutput2.ConnectZoneAudio,
                                                        this.xtMusicServerOutput2.ZoneAudioInput);
                    this.m_optionsMrc88.SetXMSSetting(2, // output 3
                                                        this.xtMusicServerOutput3.ConnectSource,
                                                        this.xtMusicServerOutput3.Source,
                                                        this.xtMusicServerOutput3.ConnectZoneAudio,
                                                        this.xtMusicServerOutput3.ZoneAudioInput);
                    this.m_optionsMrc88.SetXMSSetting(3, // output 4
                                                        this.xtMusicServerOutput4.ConnectSource,
                                                        this.xtMusicServerOutput4.Source,
                                                        this.xtMusicServerOutput4.ConnectZoneAudio,
                                                        this.xtMusicServerOutput4.ZoneAudioInput);
                }
                else
                {
                    m_optionsMrc88.DisableDriver(DriverType.DRV_MCS, 0);
                }
            }
        }

        /// <summary>
        /// Sets the checkbox from stored options, then refreshes the panel, port list and outputs
        /// from those options.
        /// </summary>
        private void ReadMusicServerOptions()
        {
            if (this.m_optionsMrc88 != null)
            {
                this.MusicServerEnabled = this.m_optionsMrc88.MusicServerEnabled;
                this.UpdateMusicServerGUI();
            }
        }

        /// <summary>
        /// Only toggles the panel. Unlike the tuner and HD88 handlers, it does not refill the port
        /// list or outputs; that happens in ReadOptions.
        /// </summary>
        private void chkMusicServerEnabled_CheckedChanged(object sender, EventArgs e)
        {
            this.pnlMusicServerSettings.Enabled = this.MusicServerEnabled;
        }

        /// <summary>
        /// Any sub-tab change saves every option and reads them back, so controls on the new tab
        /// reflect the latest saved state.
        /// </summary>
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveOptions();
            ReadOptions();
        }

        /// <summary>
        /// The same save-and-reread round trip for a change of the main tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveOptions();
            ReadOptions();
        }

        /// <summary>
        /// Lists ports free for the driver and device ID on the primary system port, then on the
        /// secondary one, as XTGUIPort entries labelled for the current checkbox mode.
        /// </summary>
        protected ArrayList GetAvailablePorts(DriverType driver, int deviceID)
        {
            ArrayList ports = new ArrayList();
            ArrayList availablePorts = this.m_rs232Options.GetAvailablePorts(GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT, driver, deviceID);
            for (int i = 0; i < availablePorts.Count; ++i)
            {
                GUIRs232Settings guiRs232Settings = availablePorts[i] as GUIRs232Settings;
                if (guiRs232Settings != null)
                {
                    // The router flag is whether routing is enabled on that whole system port, and
                    // the router port number is the entry's Port value.
                    ports.Add(new XTGUIPort(ExpandedSystem, (int)GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT, m_rs232Options.IsRouterEnabled(GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT), (int)guiRs232Settings.Port));
                }
            }
            availablePorts = this.m_rs232Options.GetAvailablePorts(GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT, driver, deviceID);
            for (int i = 0; i < availablePorts.Count; ++i)
            {
                GUIRs232Settings guiRs232Settings = availablePorts[i] as GUIRs232Settings;
                if (guiRs232Settings != null)
                {
                    ports.Add(new XTGUIPort(ExpandedSystem, (int)GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT, m_rs232Options.IsRouterEnabled(GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT), (int)guiRs232Settings.Port));
                }
            }
            return ports;
        }
        /// <summary>
        /// Rebuilds the iPort list with keys 1 to 4, each paired with its current port binding, or
        /// with a null port when GetDriverPort returns false.
        /// </summary>
        private void ReadIPortOptions()
        {
            int maxIPorts = 4;
            this.cmbIPorts.Items.Clear();
            for (int i = 1; i <= maxIPorts; ++i)
            {
                XTGUIPort port = null;
                bool bExpandedSys = false;
                int sysPort=0;
                bool bRouterPort=false;
                int routerPort=0;
                if (m_rs232Options.GetDriverPort(ref bExpandedSys,
                                                    ref sysPort,
                                                    ref bRouterPort,
                                                    ref routerPort,
                                                    DriverType.DRV_IPMC,
                                                    i))
                {
                    port = new XTGUIPort(bExpandedSys, sysPort, bRouterPort, routerPort);
                }
                GUIIPortSettings iPortSettings = m_optionsMrc88.GetIPortSettings(i);
                this.cmbIPorts.Items.Add(new XTGUIIPort(iPortSettings, port)); 
            }
            // Changing the selection from none to 0 raises SelectedIndexChanged, which binds the
            // first iPort to the settings control.
            this.cmbIPorts.SelectedIndex = 0;
        }

        /// <summary>
        /// Saves every iPort before switching, so edits made to the previous selection are kept,
        /// then binds the newly selected one.
        /// </summary>
        private void cmbIPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveIPortOptions();
            XTGUIIPort guiIPort = this.cmbIPorts.SelectedItem as XTGUIIPort;
            if (guiIPort != null)
            {
                this.xtIPortSettings.ExpandedSystem = this.ExpandedSystem;
                // The device ID is the list index plus one, which matches the keys 1 to 4 used in
                // ReadIPortOptions.
                this.xtIPortSettings.AvailablePorts = GetAvailablePorts(DriverType.DRV_IPMC, this.cmbIPorts.SelectedIndex + 1);
                this.xtIPortSettings.IPort = guiIPort;
            }
        }
        /// <summary>
        /// Stores each iPort's settings, then binds its driver under its key when it is enabled and
        /// has a port, or disables that driver otherwise.
        /// </summary>
        private void SaveIPortOptions()
        {
            for (int i = 0; i < this.cmbIPorts.Items.Count; ++i)
            {
                XTGUIIPort guiIPort = this.cmbIPorts.Items[i] as XTGUIIPort;
                if (guiIPort != null)
                {
                    m_optionsMrc88.SetIPortSettings(guiIPort.Settings);
                    if (guiIPort.Settings.Enabled)
                    {
                        XTGUIPort port = guiIPort.Port;
                        if (port != null)
                        {
                            m_optionsMrc88.EnableDriver(DriverType.DRV_IPMC, 
                                                            false == port.IsRouterPort, 
                                                            port.SysPort, 
                                                            port.IsRouterPort, 
                                                            port.RouterPort, 
                                                            guiIPort.Settings.Key);
                        }
                        else
                        {
                            m_optionsMrc88.DisableDriver(DriverType.DRV_IPMC, guiIPort.Settings.Key);
                        }
                    }
                    else
                    {
                        m_optionsMrc88.DisableDriver(DriverType.DRV_IPMC, guiIPort.Settings.Key);
                    }
                }
            }
        }

        #endregion // Event Handlers

        #region Nested Class

        /// <summary>
        /// List item for a tuner output source; 0 means no source.
        /// </summary>
        public class XTSource
        {
            uint m_source = 0;
            public XTSource(uint source)
            {
                m_source = source;
            }

            public uint Source { get { return this.m_source; } }
            /// <summary>
            /// Display text for the combo: 0 gives "None", and 3 gives "Source 3".
            /// </summary>
            public override string ToString()
            {
                string display = "";
                if (0 == this.m_source)
                {
                    display = "None";
                }
                else
                {
                    display = "Source " + Source.ToString();
                }

                return display;
            }
        }

        /// <summary>
        /// List item describing one driver binding: the system port, whether it goes through the
        /// router, the router port number, and the mode used for its label.
        /// </summary>
        public class XTGUIPort
        {
            bool m_bExpandedSystem;
            bool m_bRouterPort;
            int m_sysPort = 0;
            int m_routerPort = 0;
            
            public XTGUIPort(bool bExpandedSys, int sysPort, bool bRouterPort, int routerPort)
            {
                m_bExpandedSystem = bExpandedSys;
                m_sysPort = sysPort;
                m_bRouterPort = bRouterPort;
                m_routerPort = routerPort;
            }

            public bool IsExpandedSys { get { return this.m_bExpandedSystem; } }
            public int SysPort { get { return this.m_sysPort; } }
            public bool IsRouterPort { get { return this.m_bRouterPort; } }
            public int RouterPort { get { return this.m_routerPort; } }
            /// <summary>
            /// Labels are by unit in expanded mode and by port in normal mode, with a router
            /// suffix; for example, expanded, secondary system port and router port 3 give
            /// "Secondary Unit-&gt; Router Port 3".
            /// </summary>
            public override string ToString()
            {
                string display = "";
                if (m_bExpandedSystem)
                {
                    if (this.m_sysPort == (int)GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT)
                    {
                        display += "Primary Unit";
                    }
                    if (this.m_sysPort == (int)GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT)
                    {
                        display += "Secondary Unit";
                    }
                    if (this.m_bRouterPort)
                    {
                        display += "-> Router Port " + this.m_routerPort.ToString();
                    }
                }
                else
                {
                    if (this.m_sysPort == (int)GUIRs232OptionsMrc88.PRIMARY_SYSTEM_PORT)
                    {
                        display += "Com Port";
                    }
                    if (this.m_sysPort == (int)GUIRs232OptionsMrc88.SECONDARY_SYSTEM_PORT)
                    {
                        display += "Expanded Port";
                    }
                    if (this.m_bRouterPort)
                    {
                        display += "-> Router Port " + this.m_routerPort.ToString();
                    }
                }
                return display;
            }
        }

        /// <summary>
        /// Pairs one iPort's settings with its port binding; the settings control edits these
        /// objects and SaveIPortOptions reads them back.
        /// </summary>
        public class XTGUIIPort
        {
            XTGUIPort m_port;
            GUIIPortSettings m_settings;
            public XTGUIPort Port { get { return this.m_port; } set { this.m_port = value; } }

            public GUIIPortSettings Settings { get { return this.m_settings; } set { this.m_settings = value; } }
            public XTGUIIPort(GUIIPortSettings settings, XTGUIPort port)
            {
                this.m_port = port;
                this.m_settings = settings;
            }
            /// <summary>
            /// Shown in the iPort combo by key, for example "iPort-2".
            /// </summary>
            public override string ToString()
            {
                return "iPort-" + this.m_settings.Key;
            }
        }
        #endregion // Nested Class

        /// <summary>
        /// Order matters here: the backlight list must exist before BacklightSetting is set, and
        /// the RS232 options and system ports must be in place before ReadOptions builds port lists
        /// and reads the router controls.
        /// </summary>
        private void OptionsMrc88_Load(object sender, EventArgs e)
        {
            PopulateBacklightList();
            InitializeRs232Options();
            ReadOptions();
        }

    }
}
