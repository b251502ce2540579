using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using telvato.ManagedEnums;

namespace telvato
{
	/// <summary>
	/// The application settings, kept as "key=value" lines in one file in the user's application-data folder:
	/// the serial port (by number, as the preferences list it) or a device port named outright ("Port=host:port"
	/// or "Port=/dev/ttyUSB0"), the overlap warning, auto-recovery, the favorites and the folders the user chose.
	/// </summary>
	public partial class CDEGlobalEngine
	{
		private const string OPTIONS_FILENAME = "DragonGUI.options";

		private uint m_serialPort = 1;
		private string m_portName;
		private bool m_bAutoRecoveryEnabled = true;
		private uint m_autoRecoveryInterval = 10;
		private readonly Hashtable m_favorites = new Hashtable();

		private static string SettingsDirectory
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DragonGUI"); }
		}

		/// <summary>The number of the serial port the devices are on; choosing another one drops a Port named outright.</summary>
		public uint SerialPort
		{
			get { return m_serialPort; }
			set
			{
				if (value != m_serialPort)
					m_portName = null;
				m_serialPort = value;
				DevicePort.DefaultName = PortName;
			}
		}

		/// <summary>The numbers of the machine's serial ports (COM3 and /dev/ttyS3 are port 3).</summary>
		public ArrayList AvailableSerialPorts
		{
			get
			{
				ArrayList ports = new ArrayList();
				foreach (string name in System.IO.Ports.SerialPort.GetPortNames())
				{
					uint number;
					if (UInt32.TryParse(Regex.Match(name, "[0-9]+$").Value, out number) && !ports.Contains(number))
						ports.Add(number);
				}
				ports.Sort();
				return ports;
			}
		}

		/// <summary>The name DevicePort opens: the Port named outright, else the serial port of that number.</summary>
		private string PortName
		{
			get
			{
				if (m_portName != null)
					return m_portName;
				foreach (string name in System.IO.Ports.SerialPort.GetPortNames())
					if (Regex.Match(name, "[0-9]+$").Value == m_serialPort.ToString())
						return name;
				return (Path.DirectorySeparatorChar == '\\' ? "COM" : "/dev/ttyS") + m_serialPort;
			}
		}

		public bool WarnOnButtonOverlap
		{
			get { return m_serverHandle.WarnOnButtonOverlap; }
			set { m_serverHandle.WarnOnButtonOverlap = value; }
		}

		public bool AutoRecoveryEnabled
		{
			get { return m_bAutoRecoveryEnabled; }
			set
			{
				m_bAutoRecoveryEnabled = value;
				StartAutoRecovery();
			}
		}

		/// <summary>Minutes between two auto-recovery saves.</summary>
		public uint AutoRecoveryInterval
		{
			get { return m_autoRecoveryInterval; }
			set
			{
				m_autoRecoveryInterval = value;
				StartAutoRecovery();
			}
		}

		/// <summary>The user's web links: label to URL.</summary>
		public Hashtable Favorites
		{
			get { return m_favorites; }
		}

		/// <summary>Adds the link to the favorites and keeps it in the settings file.</summary>
		public bool CreateShortcut(string label, string url)
		{
			m_favorites[label] = url;
			return SaveOptionsFile();
		}

		/// <summary>Writes the settings file; false when it could not be written.</summary>
		public bool SaveOptionsFile()
		{
			List<string> lines = new List<string>();
			lines.Add("SerialPort=" + m_serialPort);
			if (m_portName != null)
				lines.Add("Port=" + m_portName);
			lines.Add("WarnOnButtonOverlap=" + WarnOnButtonOverlap);
			lines.Add("AutoRecoveryEnabled=" + m_bAutoRecoveryEnabled);
			lines.Add("AutoRecoveryInterval=" + m_autoRecoveryInterval);
			foreach (DictionaryEntry favorite in m_favorites)
				lines.Add("Favorite=" + favorite.Key + "\t" + favorite.Value);
			foreach (KeyValuePair<AppDirectoryType, string> directory in m_appDirectories.Directories)
				lines.Add("Directory=" + directory.Key + "\t" + directory.Value);
			try
			{
				Directory.CreateDirectory(SettingsDirectory);
				File.WriteAllLines(Path.Combine(SettingsDirectory, OPTIONS_FILENAME), lines.ToArray());
			}
			catch (IOException)
			{
				return false;
			}
			return true;
		}

		/// <summary>Reads the settings file, where there is one, over the defaults.</summary>
		private void ReadOptionsFile()
		{
			string filename = Path.Combine(SettingsDirectory, OPTIONS_FILENAME);
			if (File.Exists(filename))
			{
				foreach (string line in File.ReadAllLines(filename))
				{
					int equals = line.IndexOf('=');
					string value = equals > 0 ? line.Substring(equals + 1) : String.Empty;
					string[] pair = value.Split(new char[] { '\t' }, 2);
					switch (equals > 0 ? line.Substring(0, equals) : line)
					{
						case "SerialPort":
							m_serialPort = UInt32.Parse(value);
							break;
						case "Port":
							m_portName = value;
							break;
						case "WarnOnButtonOverlap":
							WarnOnButtonOverlap = Boolean.Parse(value);
							break;
						case "AutoRecoveryEnabled":
							m_bAutoRecoveryEnabled = Boolean.Parse(value);
							break;
						case "AutoRecoveryInterval":
							m_autoRecoveryInterval = UInt32.Parse(value);
							break;
						case "Favorite":
							m_favorites[pair[0]] = pair[1];
							break;
						case "Directory":
							m_appDirectories.Directories[(AppDirectoryType)Enum.Parse(typeof(AppDirectoryType), pair[0])] = pair[1];
							break;
					}
				}
			}
			DevicePort.DefaultName = PortName;
		}
	}
}
