/*
 * Holds the options of the Smartpad keypads and of the MRC88m. GUIOptionsSP3 only adds the keypad
 * address range. GUIOptionsSP4 adds display and router settings and owns a GUIPasswordOptions and
 * a GUIMrc88Emulation, both created with it and exposed without setters. Router port settings live
 * in a fixed eight-slot array that is filled on first read and passed in and out through Copy.
 * GUIOptionsMrc88m extends the MRC88 options with per-GTL source names and types, keyed by the
 * GTL's ObjId, plus XIS100 settings created on first read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato.BaseOptions
{
    /// <summary>
    /// Options of a Smartpad3 keypad; each keypad address (0 to F, as OptionsSP3 offers them) has its own.
    /// </summary>
    [Serializable]
    public partial class GUIOptionsSP3 : GUIOptionsBase
    {
        /// <summary>
        /// FirstKeypadAddress and LastKeypadAddress are inclusive bounds, giving sixteen addresses
        /// in all.
        /// </summary>
        public static uint FirstKeypadAddress
        {
            get
            {
                return 0;
            }
        }

        public static uint LastKeypadAddress
        {
            get
            {
                return 15;
            }
        }
    }

    /// <summary>
    /// Options of a SmartpadLCD (and XTR39): display, password, MRC88 emulation and the RS232
    /// router with its eight ports (stored from 0).
    /// </summary>
    [Serializable]
    public partial class GUIOptionsSP4 : GUIOptionsBase
    {
        /// <summary>
        /// Sizes m_routerSettings and bounds every port index below, so valid ports are 0 to 7.
        /// </summary>
        internal const uint ROUTER_PORT_COUNT = 8;

        private DisplayOrientationType m_displayOrientation = DisplayOrientationType.Up;
        private StatusLineRoleType m_statusLineRole = StatusLineRoleType.Input;
        private bool m_trackLED;
        private GUIPasswordOptions m_passwordOptions = new GUIPasswordOptions();
        private GUIMrc88Emulation m_mrc88Emulation = new GUIMrc88Emulation();
        private bool m_routerEnabled;
        private bool m_routerDefaultPortEnabled;
        private uint m_routerDefaultPort;
        /// <summary>
        /// Each slot stays null until GetRouterRs232Settings first reads it or
        /// SetRouterRs232Settings fills it.
        /// </summary>
        private GUIRs232Settings[] m_routerSettings = new GUIRs232Settings[ROUTER_PORT_COUNT];

        public DisplayOrientationType DisplayOrientation
        {
            get
            {
                return m_displayOrientation;
            }
            set
            {
                m_displayOrientation = value;
            }
        }

        public StatusLineRoleType StatusLineRole
        {
            get
            {
                return m_statusLineRole;
            }
            set
            {
                m_statusLineRole = value;
            }
        }

        public bool TrackLED
        {
            get
            {
                return m_trackLED;
            }
            set
            {
                m_trackLED = value;
            }
        }

        public GUIPasswordOptions PasswordOptions
        {
            get
            {
                return m_passwordOptions;
            }
        }

        public GUIMrc88Emulation Mrc88Emulation
        {
            get
            {
                return m_mrc88Emulation;
            }
        }

        public bool RouterEnabled
        {
            get
            {
                return m_routerEnabled;
            }
            set
            {
                m_routerEnabled = value;
            }
        }

        public bool RouterDefaultPortEnabled
        {
            get
            {
                return m_routerDefaultPortEnabled;
            }
            set
            {
                m_routerDefaultPortEnabled = value;
            }
        }

        public uint RouterDefaultPort
        {
            get
            {
                return m_routerDefaultPort;
            }
            set
            {
                m_routerDefaultPort = value;
            }
        }

        /// <summary>
        /// The backlight timeouts offered, in seconds.
        /// </summary>
        public ArrayList GetAllowedBacklightSettings()
        {
            ArrayList list = new ArrayList();
            // Seven choices, different from the MRC list. A fresh list of new GUITimeSetting
            // objects is built on each call.
            foreach (int seconds in new int[] { 0, 10, 20, 30, 60, 120, 300 })
            {
                list.Add(new GUITimeSetting(seconds));
            }
            return list;
        }

        /// <summary>
        /// A copy of the settings of router port (from 0); null past the last port.
        /// </summary>
        public GUIRs232Settings GetRouterRs232Settings(uint port)
        {
            GUIRs232Settings settings = null;
            // port is unsigned, so this one check covers the whole range: port 8 or above returns
            // null. When port 3 is read for the first time, a default entry with Port 3 is stored
            // before its copy is returned.
            if (port < ROUTER_PORT_COUNT)
            {
                if (m_routerSettings[port] == null)
                {
                    m_routerSettings[port] = new GUIRs232Settings();
                    m_routerSettings[port].Port = port;
                }
                // The caller gets the result of Copy() rather than the array entry itself, so
                // changes to it reach these options only through SetRouterRs232Settings.
                settings = m_routerSettings[port].Copy();
            }
            return settings;
        }

        public void SetRouterRs232Settings(uint port, GUIRs232Settings settings)
        {
            // An out-of-range port or null settings is ignored without error. Otherwise the result
            // of Copy() is stored instead of the caller's object.
            if (port < ROUTER_PORT_COUNT && settings != null)
            {
                m_routerSettings[port] = settings.Copy();
            }
        }

        protected override GUIZoneOptionsBase CreateZoneOptions()
        {
            return new GUIZoneOptionsSP4();
        }
    }

    /// <summary>
    /// The keypad password: a number of MinPasswordLength to MaxPasswordLength digits, and the
    /// time (seconds) after which the keypad locks.
    /// </summary>
    [Serializable]
    public partial class GUIPasswordOptions
    {
        private bool m_enabled;
        /// <summary>
        /// The default of four zeros is exactly MinPasswordLength digits, so it passes
        /// IsPasswordValid.
        /// </summary>
        private string m_password = "0000";
        private uint m_lockTimeout;

        public static int MinPasswordLength
        {
            get
            {
                return 4;
            }
        }

        public static int MaxPasswordLength
        {
            get
            {
                return 10;
            }
        }

        public static bool IsPasswordValid(string password)
        {
            // The length must be 4 to 10 and every character a digit: "1234" passes, "123" fails
            // on length, and "12a4" fails on the 'a'. Char.IsDigit accepts any Unicode decimal
            // digit, not only 0 to 9.
            bool bValid = password != null && password.Length >= MinPasswordLength && password.Length <= MaxPasswordLength;
            if (bValid)
            {
                foreach (char ch in password)
                {
                    bValid = bValid && Char.IsDigit(ch);
                }
            }
            return bValid;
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

        public string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                // Stores the string as given; IsPasswordValid is not called here.
                m_password = value;
            }
        }

        public uint LockTimeout
        {
            get
            {
                return m_lockTimeout;
            }
            set
            {
                m_lockTimeout = value;
            }
        }

        public ArrayList GetAllowedPasswordLockTimeoutSettings()
        {
            ArrayList list = new ArrayList();
            // Zero, one minute, five, ten and thirty minutes, and one hour, each wrapped in a new
            // GUITimeSetting.
            foreach (int seconds in new int[] { 0, 60, 300, 600, 1800, 3600 })
            {
                list.Add(new GUITimeSetting(seconds));
            }
            return list;
        }
    }

    /// <summary>
    /// How a SmartpadLCD emulates an MRC88 keypad: the emulation, its keypad address and the
    /// names of the sources (keyed by source number).
    /// </summary>
    [Serializable]
    public partial class GUIMrc88Emulation
    {
        private KeypadEmulationType m_emulationType = KeypadEmulationType.KEYPADEMUL_NoEmul;
        /// <summary>
        /// Starts at keypad address 1 with KEYPADEMUL_NoEmul.
        /// </summary>
        private int m_keypadAddress = 1;
        private Hashtable m_sourceNames = new Hashtable();

        public KeypadEmulationType EmulationType
        {
            get
            {
                return m_emulationType;
            }
            set
            {
                m_emulationType = value;
            }
        }

        public int KeypadAddress
        {
            get
            {
                return m_keypadAddress;
            }
            set
            {
                m_keypadAddress = value;
            }
        }

        public Hashtable SourceNames
        {
            get
            {
                return m_sourceNames;
            }
        }

        public void SetSrcName(int source, string name)
        {
            // The key is cast to uint, so lookups in SourceNames must use a boxed uint: in a
            // Hashtable, a boxed int 3 does not equal a boxed uint 3. A negative source wraps, so
            // -1 becomes 4294967295.
            m_sourceNames[(uint)source] = name;
        }
    }

    /// <summary>
    /// Options of an MRC88m: those of an MRC88, the name and kind of each source GTL and the XIS100's settings.
    /// </summary>
    [Serializable]
    public partial class GUIOptionsMrc88m : GUIOptionsMrc88
    {
        private Dictionary<uint, string> m_sourceNames = new Dictionary<uint, string>();
        private Dictionary<uint, SourceTypes> m_sourceTypes = new Dictionary<uint, SourceTypes>();
        /// <summary>
        /// Null until XIS100Settings is first read.
        /// </summary>
        private GUIIPortSettings m_xis100Settings;

        /// <summary>The XIS100's settings, made when first asked for (on source 1, the panel's first); its port is the DRV_XIS100 driver's.</summary>
        public GUIIPortSettings XIS100Settings
        {
            get
            {
                // Created on first read with no zone-audio inputs and source 1. Unlike
                // GetIPortSettings in the MRC88 options, this leaves Key at its default.
                if (m_xis100Settings == null)
                {
                    m_xis100Settings = new GUIIPortSettings();
                    m_xis100Settings.ZoneAudioInput = new int[0];
                    m_xis100Settings.Source = 1;
                }
                return m_xis100Settings;
            }
        }

        public static uint GetMaxSourceNameLength()
        {
            // A limit for callers to apply; SetSourceName stores names of any length.
            return 12;
        }

        public string GetSourceName(GUIGTL gtl)
        {
            string name;
            // If no name is stored, the GTL's own Name is returned. Both lookups and sets key on
            // ObjId, so a null gtl throws NullReferenceException.
            if (!m_sourceNames.TryGetValue(gtl.ObjId, out name))
            {
                name = gtl.Name;
            }
            return name;
        }

        public void SetSourceName(GUIGTL gtl, string name)
        {
            m_sourceNames[gtl.ObjId] = name;
        }

        public SourceTypes GetSourceType(GUIGTL gtl)
        {
            SourceTypes type;
            // A GTL with no type set yields default(SourceTypes), the member with value 0.
            m_sourceTypes.TryGetValue(gtl.ObjId, out type);
            return type;
        }

        public void SetSourceType(GUIGTL gtl, SourceTypes type)
        {
            m_sourceTypes[gtl.ObjId] = type;
        }
    }
}
