/*
 * Extends the shared unit options with MRC base-unit settings, in three layered classes.
 * GUIOptionsMrc adds per-sense debounce with a default, fixed backlight choices, and two
 * hashtables that UI controls receive by reference. GUIOptionsMrc44 and GUIOptionsMrc88 each
 * override CreateZoneOptions so that newly created zones get their own type. The MRC88 driver
 * flags have no storage of their own: they are read back from the RS232 options that EnableDriver
 * and DisableDriver write. iPort settings are created on first read, music-server output settings
 * are replaced on each set, and GUIPagingOptions keeps the paging setup with per-zone actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato.BaseOptions
{
    /// <summary>
    /// Options shared by the MRC base units: the debounce setting of each sense input, the expanded
    /// system, IR routing, zone linking and monitor lockout.
    /// </summary>
    [Serializable]
    public partial class GUIOptionsMrc : GUIOptionsBase
    {
        /// <summary>
        /// Holds only the senses that were set. GetSenseDebounceSetting reads any missing sense as
        /// 3.
        /// </summary>
        private SortedDictionary<uint, uint> m_senseDebounce = new SortedDictionary<uint, uint>();
        private bool m_expandedSystem;
        private bool m_irRoutingEnabled;
        /// <summary>
        /// Both hashtables are created once and exposed without setters, so controls change their
        /// contents in place rather than replacing them.
        /// </summary>
        private Hashtable m_zoneLinkingOptions = new Hashtable();
        private Hashtable m_monitorLockoutOptions = new Hashtable();

        public bool ExpandedSystem
        {
            get
            {
                return m_expandedSystem;
            }
            set
            {
                m_expandedSystem = value;
            }
        }

        public bool IrRoutingEnabled
        {
            get
            {
                return m_irRoutingEnabled;
            }
            set
            {
                m_irRoutingEnabled = value;
            }
        }

        /// <summary>The debounce level (1 to 5) of the sense; 3 until one is set.</summary>
        public uint GetSenseDebounceSetting(uint sense)
        {
            uint setting;
            // For example, before any set, sense 2 reads 3; after SetSenseDebounceSetting(2, 5) it
            // reads 5. The setter stores any value, so the 1 to 5 range is not enforced here.
            return m_senseDebounce.TryGetValue(sense, out setting) ? setting : 3;
        }

        public void SetSenseDebounceSetting(uint sense, uint setting)
        {
            m_senseDebounce[sense] = setting;
        }

        /// <summary>
        /// The backlight timeouts offered, in seconds.
        /// </summary>
        public ArrayList SupportedBackLightSettings
        {
            get
            {
                ArrayList list = new ArrayList();
                // Six entries, each wrapped in a new GUITimeSetting. A fresh ArrayList is built on
                // every read, so callers may edit it freely.
                foreach (int seconds in new int[] { 0, 5, 10, 15, 30, 60 })
                {
                    list.Add(new GUITimeSetting(seconds));
                }
                return list;
            }
        }

        /// <summary>
        /// Which zones are linked; kept for the zone-link control, which reads and writes it.
        /// </summary>
        public Hashtable ZoneLinkingOptions
        {
            get
            {
                return m_zoneLinkingOptions;
            }
        }

        /// <summary>
        /// Which zones lock out which monitors; kept for the monitor-lockout control.
        /// </summary>
        public Hashtable MonitorLockoutOptions
        {
            get
            {
                return m_monitorLockoutOptions;
            }
        }
    }

    [Serializable]
    public partial class GUIOptionsMrc44 : GUIOptionsMrc
    {
        /// <summary>
        /// All three IR outputs start at Medium, which is one of the three levels that
        /// SupportedIrIntensitySettings offers.
        /// </summary>
        private IrOutIntensityType m_ir3Intensity = IrOutIntensityType.Medium;
        private IrOutIntensityType m_ir4Intensity = IrOutIntensityType.Medium;
        private IrOutIntensityType m_irCommonIntensity = IrOutIntensityType.Medium;

        public IrOutIntensityType Ir3Intensity
        {
            get
            {
                return m_ir3Intensity;
            }
            set
            {
                m_ir3Intensity = value;
            }
        }

        public IrOutIntensityType Ir4Intensity
        {
            get
            {
                return m_ir4Intensity;
            }
            set
            {
                m_ir4Intensity = value;
            }
        }

        public IrOutIntensityType IrCommonIntensity
        {
            get
            {
                return m_irCommonIntensity;
            }
            set
            {
                m_irCommonIntensity = value;
            }
        }

        public ArrayList SupportedIrIntensitySettings
        {
            get
            {
                ArrayList list = new ArrayList();
                // Each level becomes a new GUIIrIntensity, in Low, Medium, High order, in a fresh
                // list on every read.
                foreach (IrOutIntensityType type in new IrOutIntensityType[] { IrOutIntensityType.Low, IrOutIntensityType.Medium, IrOutIntensityType.High })
                {
                    list.Add(new GUIIrIntensity(type));
                }
                return list;
            }
        }

        /// <summary>
        /// Makes GetZoneOptions create GUIZoneMrc44Options for the zones of this unit.
        /// </summary>
        protected override GUIZoneOptionsBase CreateZoneOptions()
        {
            return new GUIZoneMrc44Options();
        }
    }

    /// <summary>
    /// MRC88 options. The drivers (dual tuner, HD88, music server, iPorts) count as enabled while
    /// the RS232 options give them a port.
    /// </summary>
    [Serializable]
    public partial class GUIOptionsMrc88 : GUIOptionsMrc
    {
        /// <summary>
        /// Records one music server output's connection. It must be [Serializable] because its
        /// instances are stored in m_xmsSettings of this serializable class.
        /// </summary>
        [Serializable]
        private class XMSSetting
        {
            public bool ConnectSource;
            public uint Source;
            public bool ConnectZoneAudio;
            public uint ZoneAudioInput;
        }

        private bool m_primaryZoneAudioInputEnabled;
        private bool m_secondaryZoneAudioInputEnabled;
        private uint m_dualTunerOutput1Source;
        private uint m_dualTunerOutput2Source;
        private GUIPagingOptions m_pagingOptions = new GUIPagingOptions();
        private GUIRs232OptionsMrc88 m_rs232Options = new GUIRs232OptionsMrc88();
        private SortedDictionary<int, GUIIPortSettings> m_iPorts = new SortedDictionary<int, GUIIPortSettings>();
        /// <summary>
        /// Keyed by music server output. An entry exists only after SetXMSSetting has been called
        /// for that output.
        /// </summary>
        private SortedDictionary<int, XMSSetting> m_xmsSettings = new SortedDictionary<int, XMSSetting>();

        public bool PrimaryZoneAudioInputEnabled
        {
            get
            {
                return m_primaryZoneAudioInputEnabled;
            }
            set
            {
                m_primaryZoneAudioInputEnabled = value;
            }
        }

        public bool SecondaryZoneAudioInputEnabled
        {
            get
            {
                return m_secondaryZoneAudioInputEnabled;
            }
            set
            {
                m_secondaryZoneAudioInputEnabled = value;
            }
        }

        public uint DualTunerOutput1Source
        {
            get
            {
                return m_dualTunerOutput1Source;
            }
            set
            {
                m_dualTunerOutput1Source = value;
            }
        }

        public uint DualTunerOutput2Source
        {
            get
            {
                return m_dualTunerOutput2Source;
            }
            set
            {
                m_dualTunerOutput2Source = value;
            }
        }

        /// <summary>
        /// DualTunerEnabled, HD88Enabled and MusicServerEnabled have no field of their own. Each
        /// reads m_rs232Options through IsDriverEnabled, so they change only through EnableDriver,
        /// DisableDriver or edits made via Rs232Options.
        /// </summary>
        public bool DualTunerEnabled
        {
            get
            {
                return IsDriverEnabled(DriverType.DRV_TUNER);
            }
        }

        public bool HD88Enabled
        {
            get
            {
                return IsDriverEnabled(DriverType.DRV_HD88);
            }
        }

        public bool MusicServerEnabled
        {
            get
            {
                return IsDriverEnabled(DriverType.DRV_MCS);
            }
        }

        public GUIPagingOptions PagingOptions
        {
            get
            {
                return m_pagingOptions;
            }
        }

        public GUIRs232OptionsMrc88 Rs232Options
        {
            get
            {
                return m_rs232Options;
            }
        }

        private bool IsDriverEnabled(DriverType driver)
        {
            bool bSystemPort = false;
            bool bRouterPort = false;
            int systemPort = 0;
            int routerPort = 0;
            // Asks about device 0 only and discards the port values that GetDriverPort fills in.
            // Only the return value is used as the answer.
            return m_rs232Options.GetDriverPort(ref bSystemPort, ref systemPort, ref bRouterPort, ref routerPort, driver, 0);
        }

        public void EnableDriver(DriverType driver, bool bSystemPort, int systemPort, bool bRouterPort, int routerPort, int deviceId)
        {
            // Forwards to the RS232 options, which is where the driver-enabled properties look, so
            // no separate flag needs updating.
            m_rs232Options.SetDriverPort(driver, bSystemPort, systemPort, bRouterPort, routerPort, deviceId);
        }

        public void DisableDriver(DriverType driver, int deviceId)
        {
            m_rs232Options.RemoveDriverPort(driver, deviceId);
        }

        /// <summary>
        /// The settings of iPort key (1 to 4), made when first asked for (on source 1, the panel's first).
        /// </summary>
        public GUIIPortSettings GetIPortSettings(int key)
        {
            GUIIPortSettings settings;
            // The first call for a key adds a default entry with no zone-audio inputs and source
            // 1. A read therefore creates state, and later calls return the same object, which
            // callers may edit in place.
            if (!m_iPorts.TryGetValue(key, out settings))
            {
                settings = new GUIIPortSettings();
                settings.Key = key;
                settings.ZoneAudioInput = new int[0];
                settings.Source = 1;
                m_iPorts.Add(key, settings);
            }
            return settings;
        }

        public void SetIPortSettings(GUIIPortSettings settings)
        {
            // A null argument is ignored. Otherwise the entry under settings.Key is replaced, so
            // the key comes from the object rather than from a separate parameter.
            if (settings != null)
            {
                m_iPorts[settings.Key] = settings;
            }
        }

        /// <summary>
        /// The source and zone-audio connection of music server output (from 0).
        /// </summary>
        public void GetXMSSetting(int output, ref bool bConnectSource, ref uint source, ref bool bConnectZoneAudio, ref uint zoneAudioInput)
        {
            XMSSetting setting;
            // For an output with no entry, the ref arguments are left as the caller passed them,
            // so callers must initialise them to the defaults they want.
            if (m_xmsSettings.TryGetValue(output, out setting))
            {
                bConnectSource = setting.ConnectSource;
                source = setting.Source;
                bConnectZoneAudio = setting.ConnectZoneAudio;
                zoneAudioInput = setting.ZoneAudioInput;
            }
        }

        public void SetXMSSetting(int output, bool bConnectSource, uint source, bool bConnectZoneAudio, uint zoneAudioInput)
        {
            // A new record replaces the whole entry each time, so all four values are always
            // written together.
            XMSSetting setting = new XMSSetting();
            setting.ConnectSource = bConnectSource;
            setting.Source = source;
            setting.ConnectZoneAudio = bConnectZoneAudio;
            setting.ZoneAudioInput = zoneAudioInput;
            m_xmsSettings[output] = setting;
        }

        /// <summary>
        /// Makes GetZoneOptions create GUIZoneMrc88Options for the zones of this unit.
        /// </summary>
        protected override GUIZoneOptionsBase CreateZoneOptions()
        {
            return new GUIZoneMrc88Options();
        }
    }

    /// <summary>
    /// Paging of an MRC88: on or off, its audio and control source, how long a page lasts
    /// (seconds; PageLengthControl leaves it to the control source) and what each zone does.
    /// </summary>
    [Serializable]
    public partial class GUIPagingOptions
    {
        private bool m_enabled;
        private PagingAudioSourceType m_audioSourceType = PagingAudioSourceType.Source1;
        private PagingControlSourceType m_controlSourceType = PagingControlSourceType.One;
        private PagingSwitchType m_switchType = PagingSwitchType.Audio;
        /// <summary>
        /// Starts at PageLengthControl (0), which is also MinPageLength, so a new paging setup
        /// leaves the page length to the control source.
        /// </summary>
        private uint m_length = PageLengthControl;
        private SortedDictionary<uint, PagingActionType> m_zoneActions = new SortedDictionary<uint, PagingActionType>();

        public static uint PageLengthControl
        {
            get
            {
                return 0;
            }
        }

        public uint MinPageLength
        {
            get
            {
                return PageLengthControl;
            }
        }

        /// <summary>
        /// With MinPageLength at 0, the usable range is 0 to 60 seconds. The Length setter stores
        /// any value, so keeping it in range is up to the caller.
        /// </summary>
        public uint MaxPageLength
        {
            get
            {
                return 60;
            }
        }

        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                m_enabled = value;
            }
        }

        public PagingAudioSourceType AudioSourceType
        {
            get
            {
                return m_audioSourceType;
            }
            set
            {
                m_audioSourceType = value;
            }
        }

        public PagingControlSourceType ControlSourceType
        {
            get
            {
                return m_controlSourceType;
            }
            set
            {
                m_controlSourceType = value;
            }
        }

        public PagingSwitchType SwitchType
        {
            get
            {
                return m_switchType;
            }
            set
            {
                m_switchType = value;
            }
        }

        public uint Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        public PagingActionType GetZonePagingActionType(uint zone)
        {
            PagingActionType action;
            // A zone that was never set yields default(PagingActionType), the enum member whose
            // value is 0.
            m_zoneActions.TryGetValue(zone, out action);
            return action;
        }

        public void SetZonePagingActionType(uint zone, PagingActionType action)
        {
            // Overwrites any earlier action for the zone.
            m_zoneActions[zone] = action;
        }
    }
}
