/*
 * Holds the settings that every unit type shares and creates each zone's options on first request.
 * GetZoneOptions creates a missing zone through the virtual CreateZoneOptions. Each subclass that
 * overrides it chooses the concrete zone-options type, while the base keeps the dictionary and
 * gives the zone its default name. GUIOptionsBankTracking keeps one GUIBank per source level. A
 * GUIBank pairs that level with a bank number fixed at construction.
 */
using System;
using System.Collections.Generic;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato.BaseOptions
{
    /// <summary>
    /// The options of a unit: backlight, bank tracking, serial settings and the options of each
    /// zone (made when first asked for).
    /// </summary>
    [Serializable]
    public partial class GUIOptionsBase
    {
        private int m_backLightTimeout;
        private GUIOptionsBankTracking m_bankTrackingOptions = new GUIOptionsBankTracking();
        private GUIRs232Settings m_rs232Settings = new GUIRs232Settings();
        /// <summary>
        /// Sorted by zone number. An entry appears only when GetZoneOptions is asked for that zone,
        /// so zones never requested stay absent.
        /// </summary>
        private SortedDictionary<uint, GUIZoneOptionsBase> m_zones = new SortedDictionary<uint, GUIZoneOptionsBase>();

        public int BackLightTimeout
        {
            get
            {
                return m_backLightTimeout;
            }
            set
            {
                m_backLightTimeout = value;
            }
        }

        public GUIOptionsBankTracking BankTrackingOptions
        {
            get
            {
                return m_bankTrackingOptions;
            }
        }

        public GUIRs232Settings Rs232Settings
        {
            get
            {
                return m_rs232Settings;
            }
            set
            {
                m_rs232Settings = value;
            }
        }

        /// <summary>
        /// Each get builds a new array, so a caller may change its copy without affecting other
        /// callers. The same holds for the three supported-value lists below.
        /// </summary>
        public RS232BaudRateType[] SupportedRs232BaudRates
        {
            get
            {
                return new RS232BaudRateType[] {
                    RS232BaudRateType.BaudRate110, RS232BaudRateType.BaudRate300, RS232BaudRateType.BaudRate1200,
                    RS232BaudRateType.BaudRate2400, RS232BaudRateType.BaudRate4800, RS232BaudRateType.BaudRate9600,
                    RS232BaudRateType.BaudRate19200, RS232BaudRateType.BaudRate38400, RS232BaudRateType.BaudRate57600,
                    RS232BaudRateType.BaudRate115200 };
            }
        }

        public RS232DataBitsType[] SupportedRs232DataBits
        {
            get
            {
                return new RS232DataBitsType[] { RS232DataBitsType.Five, RS232DataBitsType.Six, RS232DataBitsType.Seven, RS232DataBitsType.Eight };
            }
        }

        public RS232ParityType[] SupportedRs232ParityTypes
        {
            get
            {
                return new RS232ParityType[] { RS232ParityType.None, RS232ParityType.Odd, RS232ParityType.Even };
            }
        }

        public RS232StopBitsType[] SupportedRS232StopBits
        {
            get
            {
                return new RS232StopBitsType[] { RS232StopBitsType.One, RS232StopBitsType.OnePointFive, RS232StopBitsType.Two };
            }
        }

        /// <summary>
        /// The options of zone (from 1); null for zone 0.
        /// </summary>
        public GUIZoneOptionsBase GetZoneOptions(uint zone)
        {
            // Zone 0 skips the lookup and leaves options null. For zone 2 with no entry,
            // CreateZoneOptions makes the object, which is named "Zone 2" and stored, and the next
            // call returns that same instance.
            GUIZoneOptionsBase options = null;
            if (zone > 0 && !m_zones.TryGetValue(zone, out options))
            {
                options = CreateZoneOptions();
                options.Name = "Zone " + zone.ToString();
                m_zones.Add(zone, options);
            }
            return options;
        }

        /// <summary>
        /// Overridden by unit-specific options classes so that newly created zones get their own
        /// zone-options type. The base GetZoneOptions calls it only when a zone is first requested.
        /// </summary>
        protected virtual GUIZoneOptionsBase CreateZoneOptions()
        {
            return new GUIZoneOptionsBase();
        }
    }

    /// <summary>
    /// The bank each source is tracked under.
    /// </summary>
    [Serializable]
    public partial class GUIOptionsBankTracking
    {
        private SortedDictionary<uint, GUIBank> m_banks = new SortedDictionary<uint, GUIBank>();

        /// <summary>
        /// Replaces the bank of the same source.
        /// </summary>
        public void AddBankTracking(GUIBank bank)
        {
            // Keyed by bank.SourceLevel, so a second bank for the same source replaces the first.
            // A null bank throws NullReferenceException.
            m_banks[bank.SourceLevel] = bank;
        }

        public GUIBank GetBankBySource(uint source)
        {
            GUIBank bank;
            // TryGetValue leaves bank null when the source has none, so callers must handle a null
            // result.
            m_banks.TryGetValue(source, out bank);
            return bank;
        }
    }

    [Serializable]
    public partial class GUIBank
    {
        /// <summary>The banks a source GTL can track.</summary>
        public const uint BankCount = 8;

        private uint m_sourceLevel;
        private uint m_bank;

        /// <summary>
        /// Both values are fixed here and read-only afterwards. The bank number is stored as given,
        /// with no check against BankCount.
        /// </summary>
        public GUIBank(uint sourceLevel, uint bank)
        {
            m_sourceLevel = sourceLevel;
            m_bank = bank;
        }

        public uint SourceLevel
        {
            get
            {
                return m_sourceLevel;
            }
        }

        public uint Bank
        {
            get
            {
                return m_bank;
            }
        }
    }
}
