using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// The transfer object of a unit. It makes the bytes of what goes to the unit (the project, the SP4 options
	/// or password, an RF2IR configuration, a firmware file), sends them in blocks through the DevicePort that
	/// DevicePort.DefaultName names, reports progress and stops between blocks when cancelled; it reads a project
	/// back from the unit and has the unit run a macro's commands one by one. The kind made for a unit (see
	/// Create) tells which of these the program asks of it.
	/// </summary>
	public class CDEPrjXferBase
	{
		public delegate void SendDataStartedHandler();
		public delegate void SendDataFinishedHandler(bool status, string message);
		public delegate void SendDataPercentageHandler(uint percentage);
		public delegate void ShowMessageHandler(string message, bool enableOk, bool closeFormOnOk, bool bCallMessageShown);
		public delegate void ShowSendingFileHandler(string fileName);
		public delegate void EnableCancelHandler(bool bEnable);
		public delegate void ShowProgressBarHandler(bool bEnable);
		public delegate void TestMacroTestingOnHandler(uint index);

		public event SendDataStartedHandler OnSendDataStarted;
		public event SendDataFinishedHandler OnSendDataFinished;
		public event SendDataPercentageHandler OnSendDataPercentage;
		public event ShowMessageHandler OnShowMessage;
		public event ShowSendingFileHandler OnShowSendingFile;
		public event EnableCancelHandler OnEnableCancel;
		public event ShowProgressBarHandler OnShowProgressBar;
		/// <summary>Raised with the index of each macro command as the unit is asked to run it.</summary>
		public event TestMacroTestingOnHandler OnTestMacroTestingOn;

		internal const string ERROR_MESSAGE = "Error while transferring data.";
		internal const string CANCEL_MESSAGE = "Transfer cancelled.";
		private const int BLOCK_SIZE = 512;

		private readonly BaseUnitType m_eBaseUnit;
		private volatile bool m_bCancel;
		protected string m_recoveredFilename = String.Empty;
		protected string m_messageShownResult;
		private Thread m_pThread;
		/// <summary>A port opened ahead of the transfer (cold firmware upgrade); null otherwise.</summary>
		protected DevicePort m_port;

		public CDEPrjXferBase(BaseUnitType eBaseUnit)
		{
			m_eBaseUnit = eBaseUnit;
		}

		public BaseUnitType BaseUnit
		{
			get { return m_eBaseUnit; }
		}

		/// <summary>The file the last recovery wrote the unit's project to; empty when it recovered none.</summary>
		public string RecoveredFilename
		{
			get { return m_recoveredFilename; }
		}

		internal static CDEPrjXferBase Create(CBaseTxnEngine engine, BaseUnitType eBaseUnit)
		{
			if (engine is CDETxnEngineSP4)
				return new CDEPrjXferSP4(eBaseUnit);
			if (engine is CDETxnEngineMrc88)
				return new CDEPrjXferMrc88(eBaseUnit);
			if (engine is CDETxnEngineIrRs232)
				return new CDEPrjXferIrRs232(eBaseUnit);
			return Create(eBaseUnit);
		}

		/// <summary>The transfer object of a unit type, with no project open: CDEGlobalEngine.TransferObject.</summary>
		internal static CDEPrjXferBase Create(BaseUnitType eBaseUnit)
		{
			switch (eBaseUnit)
			{
				case BaseUnitType.evMRC88:
				case BaseUnitType.evMRC88m:
				case BaseUnitType.evMRC88mBridge:
					return new CDEPrjXferMrc88(eBaseUnit);
				case BaseUnitType.evMRC44:
				case BaseUnitType.evIRD:
					return new CDEPrjXferMrc44(eBaseUnit);
				case BaseUnitType.evRF2IR:
				case BaseUnitType.evRF2IR2WAY:
				case BaseUnitType.SSP:
				case BaseUnitType.HTD2_Forward_Compatible:
				case BaseUnitType.X11_Forward_Compatible:
				case BaseUnitType.X9:
					return new CDEPrjXferMrc(eBaseUnit);
			}
			// The touch screens: evLCD_4 to evXTR in the enum.
			if (eBaseUnit >= BaseUnitType.evLCD_4 && eBaseUnit <= BaseUnitType.evXTR)
				return new CDEPrjXferSP4(eBaseUnit);
			return new CDEPrjXferBase(eBaseUnit);
		}

		/// <summary>Stops the running transfer at the next block; it then ends as cancelled.</summary>
		public void CancelCommunication()
		{
			m_bCancel = true;
		}

		/// <summary>The user has read the message a transfer showed to wait on him; that transfer now ends.</summary>
		public void MessageShown()
		{
			string message = m_messageShownResult;
			m_messageShownResult = null;
			if (message != null)
				RaiseSendDataFinished(true, message);
		}

		/// <summary>Sends the project (the bytes of its project file); false when it was not sent.</summary>
		internal virtual bool TransferProject(object project)
		{
			string message;
			return Finish(Send("PROJECT", (byte[])project, null, out message), message);
		}

		/// <summary>Sends the SP4 options of the project, or only its password when bPassword is set.</summary>
		internal virtual bool TransferOptions(object project, bool bPassword)
		{
			string message;
			GUIOptionsSP4 options = (GUIOptionsSP4)((TxnManager)project).Options;
			byte[] data = bPassword ? ProjectFile.ToBytes(options.PasswordOptions) : ProjectFile.ToBytes(options);
			return Finish(Send(bPassword ? "PASSWORD" : "OPTIONS", data, null, out message), message);
		}

		/// <summary>Sends the configuration of an RF2IR module (through the XTR39 wired to the PC).</summary>
		internal virtual bool TransferRFIrConfig(GUIRFIr rfir)
		{
			string message;
			return Finish(Send("RFIR", ProjectFile.ToBytes(rfir), null, out message), message);
		}

		/// <summary>Starts sending the firmware file (filename) to the running unit.</summary>
		public bool UploadWarmFirmware(object filename)
		{
			return StartThread(delegate()
			{
				string message;
				Finish(Send("FIRMWARE", null, (string)filename, out message), message);
			});
		}

		/// <summary>
		/// Has the unit run the commands one by one, each as a TEST request like the palette's test of a command,
		/// raising OnTestMacroTestingOn with its index first; false when the unit could not be reached or failed.
		/// </summary>
		internal bool TestMacro(List<GUICommand> commands)
		{
			try
			{
				using (DevicePort port = new DevicePort(DevicePort.DefaultName))
				{
					port.Open();
					for (int i = 0; i < commands.Count; i++)
					{
						if (OnTestMacroTestingOn != null)
							OnTestMacroTestingOn((uint)i);
						byte[] head = Encoding.ASCII.GetBytes(commands[i].Type + "\n");
						GUICommandRc68 rc68 = commands[i] as GUICommandRc68;
						byte[] code = rc68 != null ? new byte[] { (byte)rc68.RC68GroupCode, (byte)rc68.RC68CommandCode } : commands[i].IR ?? new byte[0];
						byte[] data = new byte[head.Length + code.Length];
						head.CopyTo(data, 0);
						code.CopyTo(data, head.Length);
						port.Request("TEST", data);
					}
				}
				return true;
			}
			catch (Exception e)
			{
				if (!IsPortError(e))
					throw;
				return false;
			}
		}

		/// <summary>
		/// Sends data (read from filename when null) to the unit as kind: "BEGIN kind", the data in "DATA" blocks
		/// with progress after each, "END". False, with the message to show, when it failed or was cancelled.
		/// </summary>
		protected bool Send(string kind, byte[] data, string filename, out string message)
		{
			m_bCancel = false;
			RaiseSendDataStarted();
			if (filename != null && OnShowSendingFile != null)
				OnShowSendingFile(Path.GetFileName(filename));
			RaiseShowProgressBar(true);
			if (OnEnableCancel != null)
				OnEnableCancel(true);
			bool bStatus = false;
			message = CANCEL_MESSAGE;
			DevicePort port = m_port;
			m_port = null;
			try
			{
				if (data == null)
					data = File.ReadAllBytes(filename);
				if (port == null)
				{
					port = new DevicePort(DevicePort.DefaultName);
					port.Open();
				}
				port.Request("BEGIN", Encoding.ASCII.GetBytes(kind));
				for (int offset = 0; offset < data.Length && !m_bCancel; offset += BLOCK_SIZE)
				{
					byte[] block = new byte[Math.Min(BLOCK_SIZE, data.Length - offset)];
					Array.Copy(data, offset, block, 0, block.Length);
					port.Request("DATA", block);
					if (OnSendDataPercentage != null)
						OnSendDataPercentage((uint)((offset + block.Length) * 100L / data.Length));
				}
				if (!m_bCancel)
				{
					port.Request("END", null);
					bStatus = true;
					message = "Data transferred successfully.";
				}
			}
			catch (Exception e)
			{
				if (!IsPortError(e))
					throw;
				message = ERROR_MESSAGE + "\n" + e.Message;
			}
			finally
			{
				if (port != null)
					port.Close();
			}
			if (OnEnableCancel != null)
				OnEnableCancel(false);
			return bStatus;
		}

		private bool Finish(bool bStatus, string message)
		{
			RaiseSendDataFinished(bStatus, message);
			return bStatus;
		}

		/// <summary>Runs a transfer the program starts on the transfer object itself; false while one runs.</summary>
		protected bool StartThread(ThreadStart transfer)
		{
			bool bStarted = m_pThread == null || !m_pThread.IsAlive;
			if (bStarted)
			{
				m_pThread = new Thread(transfer);
				m_pThread.Name = "Transferring thread";
				m_pThread.Start();
			}
			return bStarted;
		}

		/// <summary>The failures of a port, a device or a file that end a transfer with a message.</summary>
		protected internal static bool IsPortError(Exception e)
		{
			return e is IOException || e is SocketException || e is TimeoutException ||
				e is UnauthorizedAccessException || e is InvalidOperationException;
		}

		protected void RaiseSendDataStarted()
		{
			if (OnSendDataStarted != null)
				OnSendDataStarted();
		}

		protected void RaiseSendDataFinished(bool bStatus, string message)
		{
			if (OnSendDataFinished != null)
				OnSendDataFinished(bStatus, message);
		}

		protected void RaiseShowMessage(string message, bool enableOk, bool closeFormOnOk, bool bCallMessageShown)
		{
			if (OnShowMessage != null)
				OnShowMessage(message, enableOk, closeFormOnOk, bCallMessageShown);
		}

		protected void RaiseShowProgressBar(bool bEnable)
		{
			if (OnShowProgressBar != null)
				OnShowProgressBar(bEnable);
		}
	}

	/// <summary>The MRC family, the RF2IR modules and the units a project can be recovered from.</summary>
	public class CDEPrjXferMrc : CDEPrjXferBase
	{
		public CDEPrjXferMrc(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}

		/// <summary>
		/// Reads the project the unit holds into a new project file (RecoveredFilename), on a thread of its own.
		/// </summary>
		public bool RecoverProjectFromBaseUnit(object argument)
		{
			return StartThread(delegate()
			{
				m_recoveredFilename = String.Empty;
				RaiseSendDataStarted();
				RaiseShowProgressBar(true);
				bool bStatus = false;
				string message = "Project recovered successfully.";
				try
				{
					byte[] data;
					using (DevicePort port = new DevicePort(DevicePort.DefaultName))
					{
						port.Open();
						data = port.Request("READ", Encoding.ASCII.GetBytes("PROJECT"));
					}
					string filename = Path.GetTempFileName();
					File.WriteAllBytes(filename, data);
					m_recoveredFilename = filename;
					bStatus = true;
				}
				catch (Exception e)
				{
					if (!IsPortError(e))
						throw;
					message = ERROR_MESSAGE + "\n" + e.Message;
				}
				RaiseSendDataFinished(bStatus, message);
			});
		}
	}

	/// <summary>The MRC44 and the units sharing its firmware path: warm or cold firmware upgrade.</summary>
	public class CDEPrjXferMrc44 : CDEPrjXferMrc
	{
		public CDEPrjXferMrc44(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}

		/// <summary>
		/// Opens the port before the user restarts the unit in its loader, so that it is there when the unit
		/// comes up; a port that fails to open now is opened again by UploadColdFirmware, which reports the failure.
		/// </summary>
		public void PrepareForColdFirmwareUpgrade()
		{
			m_port = new DevicePort(DevicePort.DefaultName);
			try
			{
				m_port.Open();
			}
			catch (Exception e)
			{
				if (!IsPortError(e))
					throw;
				m_port = null;
			}
		}

		/// <summary>
		/// Sends the firmware file to the unit restarted in its loader; once sent, the user is asked to restart
		/// the unit normally, and the transfer ends when he has read that.
		/// </summary>
		public bool UploadColdFirmware(object filename)
		{
			return StartThread(delegate()
			{
				string message;
				if (Send("FIRMWARE", null, (string)filename, out message))
				{
					m_messageShownResult = "Firmware upgrade complete.";
					RaiseShowMessage("The firmware has been transferred.\n\nTurn the unit off and back on without\n" +
						"pressing the LEVEL RESET SWITCH.\n\nClick Ok when ready.", true, false, true);
				}
				else
					RaiseSendDataFinished(false, message);
			});
		}
	}

	public class CDEPrjXferMrc88 : CDEPrjXferMrc44
	{
		public CDEPrjXferMrc88(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}
	}

	/// <summary>The touch screens (SP4 family, XTR39): project, options, password and firmware.</summary>
	public class CDEPrjXferSP4 : CDEPrjXferBase
	{
		public CDEPrjXferSP4(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}
	}

	public class CDEPrjXferIrRs232 : CDEPrjXferBase
	{
		public CDEPrjXferIrRs232(BaseUnitType eBaseUnit)
			: base(eBaseUnit)
		{
		}

		/// <summary>The IR/RS232 unit runs a macro test command by command over its port.</summary>
		public bool CanTestMacro()
		{
			return true;
		}
	}
}
