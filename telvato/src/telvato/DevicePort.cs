// The one port through which the engine talks to a device (a base unit, or the palette's learning
// and test device): the serial port the settings name or, for a name of the form "host:port", a TCP
// connection.
//
// Protocol, one request and one reply at a time:
//   request:  "<COMMAND> <length>\n" in ASCII, then <length> bytes of data
//   reply:    "OK <length>\n" then <length> bytes of data, or "ERR <message>\n"
// Commands of the palette engine (CDEBCI):
//   LEARN  data: one ASCII line "<CommandDataType> <BciToggleRecordType>\n"; reply: the learned code
//   TEST   data: one ASCII line "<CommandDataType>[ <rs232 settings, e.g. 9600,8,N,1>][ NET=<id>]\n"
//          followed by the command's code; reply: empty on success
// Commands of the transfer objects (CDEPrjXfer*):
//   BEGIN  data: the kind of what follows: PROJECT, OPTIONS, PASSWORD, FIRMWARE or RFIR
//   DATA   data: the next block of it
//   END    no data: the unit keeps what it was sent (a connection closed before END drops it)
//   READ   data: PROJECT; reply: the project the unit holds
//   TEST   as above, once for each command of a macro, in order
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;

namespace telvato
{
    public class DevicePort : IDisposable
    {
        private const int TIMEOUT_MS = 30000;

        private readonly string m_name;
        private TcpClient m_tcp;
        private SerialPort m_serial;
        private Stream m_stream;

        /// <summary>
        /// The port the settings name, set by CDEGlobalEngine: "COM1", "/dev/ttyS0" or "host:port".
        /// </summary>
        public static string DefaultName { get; set; }

        public DevicePort(string name)
        {
            m_name = name;
        }

        public void Open()
        {
            if (String.IsNullOrEmpty(m_name))
            {
                throw new IOException("No device port is set.");
            }
            int colon = m_name.LastIndexOf(':');
            int tcpPort;
            if (colon > 0 && Int32.TryParse(m_name.Substring(colon + 1), out tcpPort))
            {
                m_tcp = new TcpClient(m_name.Substring(0, colon), tcpPort);
                m_tcp.ReceiveTimeout = TIMEOUT_MS;
                m_stream = m_tcp.GetStream();
            }
            else
            {
                m_serial = new SerialPort(m_name);
                m_serial.ReadTimeout = TIMEOUT_MS;
                m_serial.Open();
                m_stream = m_serial.BaseStream;
            }
        }

        /// <summary>
        /// Sends one request and returns the data of the reply; an error reply throws IOException
        /// with the device's message.
        /// </summary>
        public byte[] Request(string command, byte[] data)
        {
            if (data == null)
            {
                data = new byte[0];
            }
            byte[] head = Encoding.ASCII.GetBytes(command + " " + data.Length + "\n");
            m_stream.Write(head, 0, head.Length);
            m_stream.Write(data, 0, data.Length);
            m_stream.Flush();

            string line = ReadLine();
            int length;
            if (line.StartsWith("OK ") && Int32.TryParse(line.Substring(3), out length) && length >= 0)
            {
                byte[] reply = new byte[length];
                for (int read = 0, n; read < length; read += n)
                {
                    n = m_stream.Read(reply, read, length - read);
                    if (n <= 0)
                    {
                        throw new IOException("The device closed the connection.");
                    }
                }
                return reply;
            }
            if (line.StartsWith("ERR"))
            {
                throw new IOException(line.Substring(3).Trim());
            }
            throw new IOException("Unexpected reply from the device: " + line);
        }

        private string ReadLine()
        {
            StringBuilder line = new StringBuilder();
            for (int b = m_stream.ReadByte(); b != '\n'; b = m_stream.ReadByte())
            {
                if (b < 0)
                {
                    throw new IOException("The device closed the connection.");
                }
                line.Append((char)b);
            }
            return line.ToString().TrimEnd('\r');
        }

        public void Close()
        {
            if (m_stream != null)
            {
                m_stream.Dispose();
                m_stream = null;
            }
            if (m_tcp != null)
            {
                m_tcp.Close();
                m_tcp = null;
            }
            if (m_serial != null)
            {
                m_serial.Close();
                m_serial = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
