using System;
using System.Collections.Generic;
using telvato.ManagedEnums;

namespace telvato.marshal
{
    /// <summary>
    /// How much of each memory area of a unit the project uses, and how much there is.
    /// </summary>
    [Serializable]
    public partial class GUIMemoryCount
    {
        /// <summary>
        /// Members run from 0 to 7, and IconSet is 0, the default of an unset field.
        /// </summary>
        public enum MemoryReportingType
        {
            IconSet = 0,
            Macro,
            GTL,
            Command,
            MacroTable,
            /// <summary>
            /// The MEMORY_ members are not aliases of the earlier ones. They take the new values 5,
            /// 6 and 7.
            /// </summary>
            MEMORY_GRAPHICS,
            MEMORY_BITMAP,
            MEMORY_MACRO
        }

        /// <summary>
        /// Being [Serializable], the class is written field by field under these private names.
        /// Renaming a field breaks reading data saved before the rename.
        /// </summary>
        private bool m_countBitmapDataMemory;
        /// <summary>
        /// Nothing here keeps a count within its capacity, and TotalMemCount is not summed from the
        /// areas. Each value is only what was last set.
        /// </summary>
        private uint m_totalMemCount;
        private uint m_totalMemCapacity;
        private uint m_gfxDataCount;
        private uint m_gfxDataMemCapacity;
        private uint m_bitmapDataCount;
        private uint m_bitmapDataMemCapacity;
        private uint m_macroDataCount;
        private uint m_macroDataMemCapacity;
        private uint m_cmdDataCount;
        private uint m_cmdDataMemCapacity;
        private uint m_gtlTableDatacount;
        private uint m_gtlTableMemCapacity;
        private uint m_macroTableDatacount;
        private uint m_macroTableMemCapacity;

        public bool CountBitmapDataMemory
        {
            get
            {
                return m_countBitmapDataMemory;
            }
            set
            {
                m_countBitmapDataMemory = value;
            }
        }

        public uint TotalMemCount
        {
            get
            {
                return m_totalMemCount;
            }
            set
            {
                m_totalMemCount = value;
            }
        }

        public uint TotalMemCapacity
        {
            get
            {
                return m_totalMemCapacity;
            }
            set
            {
                m_totalMemCapacity = value;
            }
        }

        public uint GfxDataCount
        {
            get
            {
                return m_gfxDataCount;
            }
            set
            {
                m_gfxDataCount = value;
            }
        }

        public uint GfxDataMemCapacity
        {
            get
            {
                return m_gfxDataMemCapacity;
            }
            set
            {
                m_gfxDataMemCapacity = value;
            }
        }

        public uint BitmapDataCount
        {
            get
            {
                return m_bitmapDataCount;
            }
            set
            {
                m_bitmapDataCount = value;
            }
        }

        public uint BitmapDataMemCapacity
        {
            get
            {
                return m_bitmapDataMemCapacity;
            }
            set
            {
                m_bitmapDataMemCapacity = value;
            }
        }

        public uint MacroDataCount
        {
            get
            {
                return m_macroDataCount;
            }
            set
            {
                m_macroDataCount = value;
            }
        }

        public uint MacroDataMemCapacity
        {
            get
            {
                return m_macroDataMemCapacity;
            }
            set
            {
                m_macroDataMemCapacity = value;
            }
        }

        public uint CmdDataCount
        {
            get
            {
                return m_cmdDataCount;
            }
            set
            {
                m_cmdDataCount = value;
            }
        }

        public uint CmdDataMemCapacity
        {
            get
            {
                return m_cmdDataMemCapacity;
            }
            set
            {
                m_cmdDataMemCapacity = value;
            }
        }

        public uint GTLTableDatacount
        {
            get
            {
                return m_gtlTableDatacount;
            }
            set
            {
                m_gtlTableDatacount = value;
            }
        }

        public uint GTLTableMemCapacity
        {
            get
            {
                return m_gtlTableMemCapacity;
            }
            set
            {
                m_gtlTableMemCapacity = value;
            }
        }

        public uint MacroTableDatacount
        {
            get
            {
                return m_macroTableDatacount;
            }
            set
            {
                m_macroTableDatacount = value;
            }
        }

        public uint MacroTableMemCapacity
        {
            get
            {
                return m_macroTableMemCapacity;
            }
            set
            {
                m_macroTableMemCapacity = value;
            }
        }
    }

    /// <summary>
    /// The bank of a source GTL and whether it is in use.
    /// </summary>
    [Serializable]
    public partial class GUIBankTrackSP4
    {
        private uint m_bankNumber;
        /// <summary>
        /// Serializing this entry also writes the whole GTL it refers to, along with everything
        /// that GTL refers to.
        /// </summary>
        private GUIGTL m_gTL;
        private bool m_isBankInUse;

        /// <summary>
        /// IsBankInUse is set separately from GTL. A bank can be marked in use while GTL is null,
        /// or hold a GTL and not be in use.
        /// </summary>
        public uint BankNumber
        {
            get
            {
                return m_bankNumber;
            }
            set
            {
                m_bankNumber = value;
            }
        }

        public GUIGTL GTL
        {
            get
            {
                return m_gTL;
            }
            set
            {
                m_gTL = value;
            }
        }

        public bool IsBankInUse
        {
            get
            {
                return m_isBankInUse;
            }
            set
            {
                m_isBankInUse = value;
            }
        }
    }

    [Serializable]
    public partial class GUIAmpCmdParameter
    {
        private int m_value;

        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }
    }

    /// <summary>
    /// A device driver with the feedback drivers it offers.
    /// </summary>
    [Serializable]
    public partial class GUIDriver
    {
        /// <summary>
        /// Being decimal, the cell bounds keep fractional values exactly. Nothing checks that
        /// MinCellValue is at most MaxCellValue.
        /// </summary>
        private decimal m_minCellValue;
        private decimal m_maxCellValue;
        /// <summary>
        /// This starts as an empty list. The setter accepts null, after which the getter returns
        /// null.
        /// </summary>
        private List<GUIFeedbackDriver> m_supportedFeedbackDrivers = new List<GUIFeedbackDriver>();

        public decimal MinCellValue
        {
            get
            {
                return m_minCellValue;
            }
            set
            {
                m_minCellValue = value;
            }
        }

        public decimal MaxCellValue
        {
            get
            {
                return m_maxCellValue;
            }
            set
            {
                m_maxCellValue = value;
            }
        }

        public List<GUIFeedbackDriver> SupportedFeedbackDrivers
        {
            get
            {
                return m_supportedFeedbackDrivers;
            }
            set
            {
                m_supportedFeedbackDrivers = value;
            }
        }
    }

    /// <summary>
    /// The settings of one iPort (Key 1 to 4).
    /// </summary>
    [Serializable]
    public partial class GUIIPortSettings
    {
        /// <summary>
        /// The summary gives Key as 1 to 4, but this setter takes any int.
        /// </summary>
        private int m_key;
        private bool m_enabled;
        private int m_source;
        private bool m_sourceConnected;
        /// <summary>
        /// This is null until set. The array is held as given, so the caller's later writes into it
        /// show here.
        /// </summary>
        private int[] m_zoneAudioInput;

        public int Key
        {
            get
            {
                return m_key;
            }
            set
            {
                m_key = value;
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

        public int Source
        {
            get
            {
                return m_source;
            }
            set
            {
                m_source = value;
            }
        }

        public bool SourceConnected
        {
            get
            {
                return m_sourceConnected;
            }
            set
            {
                m_sourceConnected = value;
            }
        }

        public int[] ZoneAudioInput
        {
            get
            {
                return m_zoneAudioInput;
            }
            set
            {
                m_zoneAudioInput = value;
            }
        }
    }

    /// <summary>
    /// A group of palette commands of one kind and code group.
    /// </summary>
    [Serializable]
    public partial class GUICommandBucket
    {
        /// <summary>
        /// A bucket is told apart by DataType and CodeGroup. Because SERIAL and eRS232 equal
        /// SerialData, the palette and wizard spellings give one and the same bucket value.
        /// </summary>
        private CommandDataType m_dataType;
        private uint m_codeGroup;

        public CommandDataType DataType
        {
            get
            {
                return m_dataType;
            }
            set
            {
                m_dataType = value;
            }
        }

        public uint CodeGroup
        {
            get
            {
                return m_codeGroup;
            }
            set
            {
                m_codeGroup = value;
            }
        }
    }

    [Serializable]
    public partial class GUICache
    {
    }

    [Serializable]
    public partial class GUISource
    {
    }
}
