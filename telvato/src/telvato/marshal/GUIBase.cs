using System;
using System.Collections.Generic;

namespace telvato.marshal
{
    /// <summary>
    /// Base of every project object that carries a macro for each tier (GTLs, buttons, RS232
    /// objects, RC68 keys, senses). The macros are kept by tier number.
    /// </summary>
    [Serializable]
    public partial class GUIBase
    {
        private uint m_key;
        private Dictionary<uint, List<GUIMacroCommand>> m_macros = new Dictionary<uint, List<GUIMacroCommand>>();

        public uint Key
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

        /// <summary>
        /// The macro of the given tier; created empty on first use (under a lock, as the memory count reads the
        /// macros on its own thread).
        /// </summary>
        internal List<GUIMacroCommand> GetMacro(uint tier)
        {
            lock (m_macros)
            {
                List<GUIMacroCommand> macro;
                if (!m_macros.TryGetValue(tier, out macro))
                {
                    macro = new List<GUIMacroCommand>();
                    m_macros.Add(tier, macro);
                }
                return macro;
            }
        }

        /// <summary>
        /// True when the macro of the tier holds a command. Default commands count only when
        /// bIncludeDefault is set.
        /// </summary>
        public bool GetHasCommands(uint tier, bool bIncludeDefault)
        {
            bool bHasCommands = false;
            List<GUIMacroCommand> macro;
            if (m_macros.TryGetValue(tier, out macro))
            {
                foreach (GUIMacroCommand command in macro)
                {
                    if (command.Command != null && (bIncludeDefault || !command.Command.Default))
                    {
                        bHasCommands = true;
                        break;
                    }
                }
            }
            return bHasCommands;
        }

        public unsafe void* GetNativeObject()
        {
            return HandleTable.Add(this);
        }
    }

    [Serializable]
    public partial class GUIGenericButton : GUIBase
    {
    }

    [Serializable]
    public partial class GUIRs232 : GUIBase
    {
    }

    [Serializable]
    public partial class GUIRC68 : GUIBase
    {
        private uint m_realCode;

        public uint RealCode
        {
            get
            {
                return m_realCode;
            }
            set
            {
                m_realCode = value;
            }
        }
    }
}
