/*
 * Holds the serializable settings of one zone of a unit: a base with a name and an RC68 display
 * group code, and three derived kinds that add their own fields. The SP4 kind adds one more RC68
 * code, the Mrc44 kind two keypad contrasts, and the Mrc88 kind IR loopback, a preamp volume type
 * and a list of sub-zone keypads. The Mrc44 and Mrc88 kinds also give static zone counts and
 * defaults, which their field initializers and constructors use to fill a new instance.
 */
using System;
using System.Collections.Generic;
using telvato.ManagedEnums;

namespace telvato.BaseOptions
{
    /// <summary>
    /// The options of one zone of a unit. (The code never names this type; it is what
    /// GUIOptionsBase.GetZoneOptions returns.)
    /// </summary>
    [Serializable]
    public partial class GUIZoneOptionsBase
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a fresh zone's Name can be read and
        /// compared without a null check.
        /// </summary>
        private string m_name = String.Empty;
        /// <summary>
        /// Defaults to 0 here; the Mrc44 and Mrc88 constructors set it again from their own
        /// DefaultDisplayGroupCode, which is also 0, so a new zone of any kind starts with code 0.
        /// </summary>
        private uint m_rc68DisplayGroupCode;

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public uint Rc68DisplayGroupCode
        {
            get
            {
                return m_rc68DisplayGroupCode;
            }
            set
            {
                m_rc68DisplayGroupCode = value;
            }
        }
    }

    [Serializable]
    public partial class GUIZoneOptionsSP4 : GUIZoneOptionsBase
    {
        private uint m_bankTrackDisplayRc68Code;

        public uint BankTrackDisplayRc68Code
        {
            get
            {
                return m_bankTrackDisplayRc68Code;
            }
            set
            {
                m_bankTrackDisplayRc68Code = value;
            }
        }
    }

    [Serializable]
    public partial class GUIZoneMrc44Options : GUIZoneOptionsBase
    {
        /// <summary>
        /// Both contrasts start at DefaultKeypadContrast (28); the setters below store any uint as
        /// given, with no range check.
        /// </summary>
        private uint m_primaryKeypadContrast = DefaultKeypadContrast;
        private uint m_secondaryKeypadContrast = DefaultKeypadContrast;

        public GUIZoneMrc44Options()
        {
            // Runs after the base class's field initializers, so this value replaces the base
            // default.
            Rc68DisplayGroupCode = DefaultDisplayGroupCode;
        }

        /// <summary>
        /// The expanded count is twice the non-expanded one: 4 and 8 zones here, against 8 and 16
        /// in the Mrc88 options.
        /// </summary>
        public static uint NonExpandedZoneCount
        {
            get
            {
                return 4;
            }
        }

        public static uint ExpandedZoneCount
        {
            get
            {
                return 8;
            }
        }

        public static uint DefaultDisplayGroupCode
        {
            get
            {
                return 0;
            }
        }

        public static uint DefaultKeypadContrast
        {
            get
            {
                return 28;
            }
        }

        public uint PrimaryKeypadContrast
        {
            get
            {
                return m_primaryKeypadContrast;
            }
            set
            {
                m_primaryKeypadContrast = value;
            }
        }

        public uint SecondaryKeypadContrast
        {
            get
            {
                return m_secondaryKeypadContrast;
            }
            set
            {
                m_secondaryKeypadContrast = value;
            }
        }
    }

    [Serializable]
    public partial class GUIZoneMrc88Options : GUIZoneOptionsBase
    {
        /// <summary>
        /// Field initializers copy the static defaults, so a new zone starts with loopback off and
        /// the preamp output volume type.
        /// </summary>
        private bool m_irLoopbackEnabled = DefaultIrLoopbackEnabled;
        private PreampVolumeType m_preampVolumeType = DefaultPreampVolumeType;
        /// <summary>
        /// Each instance gets its own empty list, so zones never share sub-zone keypads unless the
        /// setter is handed the same list.
        /// </summary>
        private List<uint> m_subZoneKeypads = new List<uint>();

        public GUIZoneMrc88Options()
        {
            Rc68DisplayGroupCode = DefaultDisplayGroupCode;
        }

        public static uint NonExpandedZoneCount
        {
            get
            {
                return 8;
            }
        }

        public static uint ExpandedZoneCount
        {
            get
            {
                return 16;
            }
        }

        public static uint DefaultDisplayGroupCode
        {
            get
            {
                return 0;
            }
        }

        public static bool DefaultIrLoopbackEnabled
        {
            get
            {
                return false;
            }
        }

        public static PreampVolumeType DefaultPreampVolumeType
        {
            get
            {
                return PreampVolumeType.PreampOutputVolume;
            }
        }

        public bool IrLoopbackEnabled
        {
            get
            {
                return m_irLoopbackEnabled;
            }
            set
            {
                m_irLoopbackEnabled = value;
            }
        }

        public PreampVolumeType PreampVolumeType
        {
            get
            {
                return m_preampVolumeType;
            }
            set
            {
                m_preampVolumeType = value;
            }
        }

        /// <summary>
        /// The keypad addresses that control this zone as sub-zones.
        /// </summary>
        public List<uint> SubZoneKeypads
        {
            get
            {
                return m_subZoneKeypads;
            }
            // The setter stores the reference it is given, null included, and the getter returns
            // that same list, so a caller's Add or Remove changes this zone's options directly.
            set
            {
                m_subZoneKeypads = value;
            }
        }
    }
}
