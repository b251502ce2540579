using System;
using System.Collections.Generic;
using telvato.ManagedEnums;

namespace telvato.marshal
{
    /// <summary>
    /// A command of a macro or of the palette: its name, brand and component, its kind and its
    /// code data (one entry, or two for a toggle).
    /// </summary>
    [Serializable]
    public partial class GUICommand
    {
        private string m_name = String.Empty;
        private string m_brand = String.Empty;
        private string m_component = String.Empty;
        private CommandDataType m_type = CommandDataType.Unknown;
        private int m_repeat;
        private bool m_default;
        private GUICommandRouter m_router;
        protected List<byte[]> m_irList = new List<byte[]>();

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

        /// <summary>The command's name, which the palette's lists show.</summary>
        public override string ToString()
        {
            return m_name;
        }

        public string Brand
        {
            get
            {
                return m_brand;
            }
            set
            {
                m_brand = value;
            }
        }

        public string Component
        {
            get
            {
                return m_component;
            }
            set
            {
                m_component = value;
            }
        }

        public CommandDataType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        public string CommandTypeName
        {
            get
            {
                return m_type.ToString();
            }
        }

        public int Repeat
        {
            get
            {
                return m_repeat;
            }
            set
            {
                m_repeat = value;
            }
        }

        /// <summary>
        /// A default command is one the unit puts in place itself; it keeps its routing.
        /// </summary>
        public bool Default
        {
            get
            {
                return m_default;
            }
            set
            {
                m_default = value;
            }
        }

        public GUICommandRouter Router
        {
            get
            {
                return m_router;
            }
            set
            {
                m_router = value;
            }
        }

        /// <summary>
        /// The first code entry; null when there is none. Setting it replaces the first entry.
        /// </summary>
        public byte[] IR
        {
            get
            {
                return m_irList.Count > 0 ? m_irList[0] : null;
            }
            set
            {
                if (m_irList.Count > 0)
                {
                    m_irList[0] = value;
                }
                else
                {
                    m_irList.Add(value);
                }
            }
        }

        public int IrCount
        {
            get
            {
                return m_irList.Count;
            }
        }

        public unsafe void* GetNativeObject()
        {
            return HandleTable.Add(this);
        }

        /// <summary>
        /// Drops the handle the command is registered under.
        /// </summary>
        public unsafe void FreeNativeObject()
        {
            HandleTable.Remove(HandleTable.Add(this));
        }
    }

    [Serializable]
    public partial class GUICommandAmp : GUICommand
    {
        private uint m_amplifierCommand;

        public uint AmplifierCommand
        {
            get
            {
                return m_amplifierCommand;
            }
            set
            {
                m_amplifierCommand = value;
            }
        }
    }

    [Serializable]
    public partial class GUICommandRc68 : GUICommand
    {
        private uint m_rc68GroupCode;
        private uint m_rc68CommandCode;

        public uint RC68GroupCode
        {
            get
            {
                return m_rc68GroupCode;
            }
            set
            {
                m_rc68GroupCode = value;
            }
        }

        public uint RC68CommandCode
        {
            get
            {
                return m_rc68CommandCode;
            }
            set
            {
                m_rc68CommandCode = value;
            }
        }
    }

    [Serializable]
    public partial class GUICommandRs232 : GUICommand
    {
    }

    [Serializable]
    public partial class GUICommandUEI : GUICommand
    {
        private uint m_groupCode;

        public uint GroupCode
        {
            get
            {
                return m_groupCode;
            }
            set
            {
                m_groupCode = value;
            }
        }
    }

    /// <summary>
    /// A pause in a macro. DelayValue is in milliseconds; the limits are in seconds, as the delay
    /// box shows them.
    /// </summary>
    [Serializable]
    public partial class GUICommandDelay : GUICommand
    {
        private decimal m_delayValue;

        public static uint MinDelayValue
        {
            get
            {
                return 0;
            }
        }

        public static uint MaxDelayValue
        {
            get
            {
                return 60;
            }
        }

        public decimal DelayValue
        {
            get
            {
                return m_delayValue;
            }
            set
            {
                m_delayValue = value;
            }
        }
    }

    /// <summary>
    /// Where a command is sent: a routing type, a system port and a list of outputs. Output is
    /// the first output.
    /// </summary>
    [Serializable]
    public partial class GUICommandRouter
    {
        private CmdRoutingOutputType m_routingType = CmdRoutingOutputType.CRO_CURRENT_ZONE;
        private uint m_systemPort;
        private List<uint> m_outputs = new List<uint>();

        public CmdRoutingOutputType RoutingType
        {
            get
            {
                return m_routingType;
            }
            set
            {
                m_routingType = value;
            }
        }

        public uint SystemPort
        {
            get
            {
                return m_systemPort;
            }
            set
            {
                m_systemPort = value;
            }
        }

        public uint Output
        {
            get
            {
                return m_outputs.Count > 0 ? m_outputs[0] : 0;
            }
            set
            {
                m_outputs.Clear();
                m_outputs.Add(value);
            }
        }

        public uint OutputCount
        {
            get
            {
                return (uint)m_outputs.Count;
            }
        }

        public void AddOutput(uint output)
        {
            m_outputs.Add(output);
        }

        public void ClearOutputList()
        {
            m_outputs.Clear();
        }

        public uint GetOutput(uint index)
        {
            return m_outputs[(int)index];
        }
    }

    /// <summary>
    /// A command as it stands in a macro.
    /// </summary>
    [Serializable]
    public partial class GUIMacroCommand
    {
        private GUICommand m_command;
        private string m_displayName = String.Empty;
        [NonSerialized]
        private bool m_moving;

        public GUIMacroCommand(GUICommand command)
        {
            m_command = command;
        }

        public GUICommand Command
        {
            get
            {
                return m_command;
            }
        }

        /// <summary>
        /// The text the macro list shows; the engine sets it.
        /// </summary>
        internal string DisplayName
        {
            get
            {
                return m_displayName;
            }
            set
            {
                m_displayName = value;
            }
        }

        public override string ToString()
        {
            return m_displayName;
        }

        /// <summary>
        /// Set while the command is dragged inside its own macro list.
        /// </summary>
        public bool Moving
        {
            get
            {
                return m_moving;
            }
            set
            {
                m_moving = value;
            }
        }
    }
}
