using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using telvato.ManagedEnums;

namespace telvato
{
	/// <summary>
	/// The engine the program creates at its start and hands to every part of the GUI: the open project and its
	/// unit engine, the engines and services that belong to no project, and the application settings (see
	/// CDEGlobalEngine.Settings.cs). While auto-recovery is on, the open project is saved to AutoRecoveryFile
	/// every AutoRecoveryInterval minutes.
	/// </summary>
	public partial class CDEGlobalEngine
	{
		public delegate void __Delegate_ProjectOpenedEvent(bool bSuccess, BaseUnitType eBaseUnit);
		public event __Delegate_ProjectOpenedEvent ProjectOpenedEvent;

		private const string DEFAULT_EXTENSION = ".ddp";
		private const string AUTO_RECOVERY_FILENAME = "AutoRecovery";

		private readonly XTServerHandle m_serverHandle = new XTServerHandle();
		private readonly GUIAppDirectories m_appDirectories;
		private readonly Timer m_autoRecoveryTimer;
		private CBaseTxnEngine m_txnEngine;
		private CDETxnEngineRc68Remote m_rc68ToolTxnEngine;
		private CDEBCI m_bciEngine;
		private CDEGfxLibrary m_graphicLibrary;

		public CDEGlobalEngine()
		{
			m_appDirectories = new GUIAppDirectories(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			ReadOptionsFile();
			m_autoRecoveryTimer = new Timer(AutoRecover);
			StartAutoRecovery();
		}

		public GUIAppDirectories GUIAppDirectories
		{
			get { return m_appDirectories; }
		}

		public string DefaultExtension
		{
			get { return DEFAULT_EXTENSION; }
		}

		/// <summary>The engine of the open project; null while none is open.</summary>
		public CBaseTxnEngine TxnEngine
		{
			get { return m_txnEngine; }
		}

		public CDEBCI BciEngine
		{
			get
			{
				if (m_bciEngine == null)
					m_bciEngine = new CDEBCI(m_appDirectories.GetDirectoryName(AppDirectoryType.PALETTE_FILES));
				return m_bciEngine;
			}
		}

		public CDEGfxLibrary GraphicLibrary
		{
			get
			{
				if (m_graphicLibrary == null)
					m_graphicLibrary = new CDEGfxLibrary(m_appDirectories.GetDirectoryName(AppDirectoryType.MyG3Srvr));
				return m_graphicLibrary;
			}
		}

		/// <summary>The RC68 remote of the RC68 tool, which belongs to no project.</summary>
		public CDETxnEngineRc68Remote Rc68ToolTxnEngine
		{
			get
			{
				if (m_rc68ToolTxnEngine == null)
					m_rc68ToolTxnEngine = (CDETxnEngineRc68Remote)CreateRc68RemoteEngine();
				return m_rc68ToolTxnEngine;
			}
		}

		/// <summary>A new RC68 remote engine with an empty project.</summary>
		public CBaseTxnEngine CreateRc68RemoteEngine()
		{
			CDETxnEngineRc68Remote engine = new CDETxnEngineRc68Remote(m_serverHandle);
			engine.NewProject();
			return engine;
		}

		/// <summary>The file the open project is saved to while auto-recovery is on.</summary>
		public string AutoRecoveryFile
		{
			get { return Path.Combine(SettingsDirectory, AUTO_RECOVERY_FILENAME + DEFAULT_EXTENSION); }
		}

		/// <summary>Opens a new project for the unit; false when the unit has no engine.</summary>
		public bool NewProject(BaseUnitType eBaseUnit)
		{
			CBaseTxnEngine engine = CreateEngine(eBaseUnit);
			return SetTxnEngine(engine, engine != null && engine.NewProject(), eBaseUnit);
		}

		/// <summary>Opens the project file; false when it holds no project this program knows.</summary>
		public bool OpenProject(string filename)
		{
			ProjectData data = ReadProject(filename);
			CBaseTxnEngine engine = data != null ? CreateEngine(data.BaseUnit) : null;
			return SetTxnEngine(engine, engine != null && engine.OpenProject(data, filename), data != null ? data.BaseUnit : BaseUnitType.BU_Unknown);
		}

		/// <summary>Saves the open project in the file; false when no project is open.</summary>
		public bool SaveProject(string filename)
		{
			if (m_txnEngine == null)
				return false;
			m_txnEngine.SaveProject(filename);
			return true;
		}

		/// <summary>The project the file holds; null when it can't be read or holds none.</summary>
		private static ProjectData ReadProject(string filename)
		{
			try
			{
				return ProjectData.Read(filename);
			}
			catch (SerializationException)
			{
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			return null;
		}

		/// <summary>
		/// The class of the engine the project file would open in, the open project left as it is; null when the
		/// file can't be read or holds no project this program knows (OpenProject then says so).
		/// </summary>
		public Type GetProjectEngineType(string filename)
		{
			ProjectData data = ReadProject(filename);
			CBaseTxnEngine engine = data != null ? CreateEngine(data.BaseUnit) : null;
			if (engine == null)
				return null;
			engine.ReleaseResources();
			return engine.GetType();
		}

		/// <summary>
		/// Makes the engine the open project's when bSuccess (releasing the one before) and raises ProjectOpenedEvent.
		/// </summary>
		private bool SetTxnEngine(CBaseTxnEngine engine, bool bSuccess, BaseUnitType eBaseUnit)
		{
			if (bSuccess)
			{
				lock (m_autoRecoveryTimer)
				{
					if (m_txnEngine != null)
						m_txnEngine.ReleaseResources();
					m_txnEngine = engine;
				}
			}
			else if (engine != null)
				engine.ReleaseResources();
			if (ProjectOpenedEvent != null)
				ProjectOpenedEvent(bSuccess, eBaseUnit);
			return bSuccess;
		}

		/// <summary>The engine of the class the GUI's control for the unit works with; null for another unit.</summary>
		private CBaseTxnEngine CreateEngine(BaseUnitType eBaseUnit)
		{
			string name = eBaseUnit.ToString();
			switch (eBaseUnit)
			{
				case BaseUnitType.evMRC44:
				case BaseUnitType.evIRD:
					return new CDETxnEngineMrc(eBaseUnit, m_serverHandle);
				case BaseUnitType.evMRC88:
					return new CDETxnEngineMrc88(eBaseUnit, m_serverHandle);
				case BaseUnitType.evMRC88m:
				case BaseUnitType.evMRC88mBridge:
					return new CDETxnEngineMrc88m(eBaseUnit, m_serverHandle);
				case BaseUnitType.XTR39:
				case BaseUnitType.evXTR:
					return new CDETxnEngineXTR39(eBaseUnit, m_serverHandle);
				case BaseUnitType.REMOTE_RC68:
					return new CDETxnEngineRc68Remote(m_serverHandle);
				case BaseUnitType.URC2:
					return new CDETxnEngineUrc2(eBaseUnit, m_serverHandle);
				case BaseUnitType.IRS232:
					return new CDETxnEngineIrRs232(eBaseUnit, m_serverHandle);
				case BaseUnitType.RS232IR:
					return new CDETxnEngineRs232Ir(eBaseUnit, m_serverHandle);
				case BaseUnitType.MAC1:
					return new CDETxnEngineMac1(eBaseUnit, m_serverHandle);
			}
			if (name.Contains("SPLCD") || name.StartsWith("Gen") || name.StartsWith("evLCD"))
				return new CDETxnEngineSP4(eBaseUnit, m_serverHandle);
			if (eBaseUnit >= BaseUnitType.XTRCP && eBaseUnit <= BaseUnitType.Waterpad || eBaseUnit >= BaseUnitType.LM110 && eBaseUnit <= BaseUnitType.Designer_EM110_PM110)
				return new CDETxnEngineSP3(eBaseUnit, m_serverHandle);
			return null;
		}

		/// <summary>The transfer object for a unit, with no project open.</summary>
		public CDEPrjXferBase TransferObject(BaseUnitType eBaseUnit)
		{
			return CDEPrjXferBase.Create(eBaseUnit);
		}

		/// <summary>Runs the auto-recovery timer by the settings: every interval (once, at once, for 0), or not at all.</summary>
		private void StartAutoRecovery()
		{
			long period = m_bAutoRecoveryEnabled ? m_autoRecoveryInterval * 60000L : Timeout.Infinite;
			if (m_autoRecoveryTimer != null)
				m_autoRecoveryTimer.Change(period, period);
		}

		private void AutoRecover(object state)
		{
			try
			{
				lock (m_autoRecoveryTimer)
				{
					if (m_txnEngine != null)
					{
						Directory.CreateDirectory(SettingsDirectory);
						File.WriteAllBytes(AutoRecoveryFile, m_txnEngine.GetProjectData());
					}
				}
			}
			catch (IOException)
			{
			}
		}
	}
}
