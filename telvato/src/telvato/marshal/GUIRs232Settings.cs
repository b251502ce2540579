/*
 * Describes one serial port: its number, its line parameters and the driver that uses it. The
 * defaults are the enum members RS232BaudRate9600Bps, Eight, None and One, with DRV_NONE as the
 * driver. SettingsString renders the line parameters as a comma-separated string, and Copy gives
 * the independent duplicates that GUIRs232OptionsMrc88 hands out and stores.
 */
using System;
using telvato.ManagedEnums;

namespace telvato.marshal
{
    /// <summary>
    /// The line settings of one serial port and the driver that uses it.
    /// </summary>
    [Serializable]
    public partial class GUIRs232Settings
    {
        /// <summary>
        /// In GUIRs232OptionsMrc88, system ports are 0 and 1 and router ports are numbered from 1.
        /// </summary>
        private uint m_port;
        private RS232BaudRateType m_baudRate = RS232BaudRateType.RS232BaudRate9600Bps;
        private RS232DataBitsType m_dataBits = RS232DataBitsType.Eight;
        private RS232ParityType m_parity = RS232ParityType.None;
        private RS232StopBitsType m_stopBits = RS232StopBitsType.One;
        private DriverType m_portDriverType = DriverType.DRV_NONE;

        public uint Port
        {
            get
            {
                return m_port;
            }
            set
            {
                m_port = value;
            }
        }

        public RS232BaudRateType BaudRate
        {
            get
            {
                return m_baudRate;
            }
            set
            {
                m_baudRate = value;
            }
        }

        public RS232DataBitsType DataBits
        {
            get
            {
                return m_dataBits;
            }
            set
            {
                m_dataBits = value;
            }
        }

        public RS232ParityType Parity
        {
            get
            {
                return m_parity;
            }
            set
            {
                m_parity = value;
            }
        }

        public RS232StopBitsType StopBits
        {
            get
            {
                return m_stopBits;
            }
            set
            {
                m_stopBits = value;
            }
        }

        public DriverType PortDriverType
        {
            get
            {
                return m_portDriverType;
            }
            set
            {
                m_portDriverType = value;
            }
        }

        /// <summary>
        /// The settings in the usual short form, for example "9600,8,N,1".
        /// </summary>
        public string SettingsString
        {
            get
            {
                // Builds the four fields in the order baud, data bits, parity, stop bits.
                string dataBits;
                switch (m_dataBits)
                {
                    case RS232DataBitsType.Five:
                        dataBits = "5";
                        break;
                    case RS232DataBitsType.Six:
                        dataBits = "6";
                        break;
                    case RS232DataBitsType.Seven:
                        dataBits = "7";
                        break;
                    case RS232DataBitsType.RS232DataBits9Bit:
                        dataBits = "9";
                        break;
                    case RS232DataBitsType.RS232DataBits16Bit:
                        dataBits = "16";
                        break;
                    // Eight, and any member not listed above, prints as "8".
                    default:
                        dataBits = "8";
                        break;
                }
                // OnePointFive prints "1.5" and Two prints "2"; every other value prints "1".
                string stopBits = m_stopBits == RS232StopBitsType.OnePointFive ? "1.5" : (m_stopBits == RS232StopBitsType.Two ? "2" : "1");
                // Only Odd and Even get their own letter; every other parity prints "N". Example:
                // data bits Seven, parity Even and stop bits Two give "<baud>,7,E,2".
                string parity = m_parity == RS232ParityType.Odd ? "O" : (m_parity == RS232ParityType.Even ? "E" : "N");
                // The baud field is the numeric value of the RS232BaudRateType member, converted
                // to text.
                return ((int)m_baudRate).ToString() + "," + dataBits + "," + parity + "," + stopBits;
            }
        }

        internal GUIRs232Settings Copy()
        {
            // MemberwiseClone makes a shallow copy, but every field is a uint or an enum, so the
            // copy shares no state with the original.
            return (GUIRs232Settings)MemberwiseClone();
        }
    }
}
