using System;
using telvato.ManagedEnums;

namespace telvato.BaseOptions
{
    /// <summary>
    /// A time choice (seconds) as the option lists show it; the lists find an entry by its text.
    /// </summary>
    [Serializable]
    public partial class GUITimeSetting
    {
        private int m_value;

        public GUITimeSetting(int value)
        {
            m_value = value;
        }

        public int Value
        {
            get
            {
                return m_value;
            }
        }

        /// <summary>
        /// "Off" for 0, whole minutes as "n Minute(s)", otherwise "n Second(s)".
        /// </summary>
        public override string ToString()
        {
            string text;
            if (m_value == 0)
            {
                text = "Off";
            }
            else if (m_value % 60 == 0)
            {
                text = (m_value / 60).ToString() + " Minute(s)";
            }
            else
            {
                text = m_value.ToString() + " Second(s)";
            }
            return text;
        }
    }

    /// <summary>
    /// An IR output intensity as the option lists show it.
    /// </summary>
    [Serializable]
    public partial class GUIIrIntensity
    {
        private IrOutIntensityType m_type;

        public GUIIrIntensity(IrOutIntensityType type)
        {
            m_type = type;
        }

        public IrOutIntensityType Type
        {
            get
            {
                return m_type;
            }
        }

        public override string ToString()
        {
            return m_type.ToString();
        }
    }
}
