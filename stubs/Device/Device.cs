// Stand-in for the devices the program talks to, which cannot be had here: the base units (MRC, SP, XTR,
// URC, RF2IR, IR/RS232) and the palette's learning and test device. It listens on 127.0.0.1 at the port
// given on its command line and answers the protocol written at the top of telvato's DevicePort.cs.
//
//   mono Device.exe <port> [<learn code in hex>]
//
// It keeps what it is sent (project, options, password, firmware, RF2IR configuration) and returns the
// stored project for a recovery; it acknowledges each TEST (a palette test or a macro's command) and keeps
// them in order; for LEARN it returns the code of the last TEST, or the one given on its command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Device
{
	public class StandIn
	{
		private readonly TcpListener m_listener;
		private byte[] m_learnCode;

		/// <summary>What the unit keeps, by kind (PROJECT, OPTIONS, PASSWORD, FIRMWARE, RFIR).</summary>
		public readonly Dictionary<string, byte[]> Stored = new Dictionary<string, byte[]>();

		/// <summary>The data of every TEST, in the order received.</summary>
		public readonly List<byte[]> Tests = new List<byte[]>();

		public StandIn(int port, byte[] learnCode)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_learnCode = learnCode;
		}

		/// <summary>The port listened on (a free one when 0 was asked for).</summary>
		public int Port
		{
			get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
		}

		public static void Main(string[] args)
		{
			StandIn device = new StandIn(int.Parse(args[0]), args.Length > 1 ? FromHex(args[1]) : null);
			device.Start();
			Console.WriteLine("Device stand-in listening on 127.0.0.1:" + device.Port);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			m_listener.Start();
			Thread thread = new Thread(delegate()
			{
				try
				{
					while (true)
					{
						TcpClient client = m_listener.AcceptTcpClient();
						Thread serve = new Thread(delegate() { Serve(client); });
						serve.IsBackground = true;
						serve.Start();
					}
				}
				catch (SocketException)
				{
					// Stop() ends the listening.
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			m_listener.Stop();
		}

		/// <summary>Answers one connection's requests until it closes; what it began and did not END is dropped.</summary>
		private void Serve(TcpClient client)
		{
			string kind = null;
			MemoryStream received = null;
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					string line;
					while ((line = ReadLine(stream)) != null)
					{
						string[] head = line.Split(' ');
						byte[] data = new byte[int.Parse(head[1])];
						for (int read = 0, n; read < data.Length; read += n)
						{
							n = stream.Read(data, read, data.Length - read);
							if (n <= 0)
								throw new IOException("closed");
						}
						byte[] reply = new byte[0];
						string error = null;
						lock (this)
						{
							switch (head[0])
							{
								case "BEGIN":
									kind = Encoding.ASCII.GetString(data);
									received = new MemoryStream();
									break;
								case "DATA":
									if (received != null)
										received.Write(data, 0, data.Length);
									else
										error = "No BEGIN";
									break;
								case "END":
									if (received != null)
										Stored[kind] = received.ToArray();
									else
										error = "No BEGIN";
									received = null;
									break;
								case "READ":
									if (!Stored.TryGetValue(Encoding.ASCII.GetString(data), out reply))
										error = "The unit holds no " + Encoding.ASCII.GetString(data).ToLowerInvariant();
									break;
								case "TEST":
									Tests.Add(data);
									int code = Array.IndexOf(data, (byte)'\n') + 1;
									m_learnCode = new byte[data.Length - code];
									Array.Copy(data, code, m_learnCode, 0, m_learnCode.Length);
									break;
								case "LEARN":
									if (m_learnCode != null && m_learnCode.Length > 0)
										reply = m_learnCode;
									else
										error = "Nothing was learned";
									break;
								default:
									error = "Unknown command " + head[0];
									break;
							}
						}
						byte[] answer = Encoding.ASCII.GetBytes(error != null ? "ERR " + error + "\n" : "OK " + reply.Length + "\n");
						stream.Write(answer, 0, answer.Length);
						if (error == null)
							stream.Write(reply, 0, reply.Length);
					}
				}
				catch (IOException)
				{
					// The program closed the connection.
				}
			}
		}

		/// <summary>One request line; null when the connection closed.</summary>
		private static string ReadLine(Stream stream)
		{
			StringBuilder line = new StringBuilder();
			for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
			{
				if (b < 0)
					return null;
				line.Append((char)b);
			}
			return line.ToString();
		}

		private static byte[] FromHex(string hex)
		{
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			return bytes;
		}
	}
}
