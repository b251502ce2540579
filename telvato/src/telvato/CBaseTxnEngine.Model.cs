using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using telvato.BaseOptions;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// The parts of CBaseTxnEngine that no file held: construction and cleanup, the project handle and transaction
	/// manager, the macro edits, the display events and the memory-calculation thread.
	/// </summary>
	public partial class CBaseTxnEngine
	{
		static CBaseTxnEngine()
		{
			m_pMutex = new Mutex();
			m_pCancelMutex = new Mutex();
		}

		public unsafe CBaseTxnEngine(ManagedEnums.BaseUnitType eBaseUnit, XTServerHandle pServerHandle)
		{
			m_eBaseUnit = eBaseUnit;
			m_pServerHandle = pServerHandle;
			m_pXfer = CDEPrjXferBase.Create(this, eBaseUnit);
			m_clipBoard = (CClipBoard*)HandleTable.Add(new Clipboard());
			m_guiCache = new GUICache();
		}

		~CBaseTxnEngine()
		{
			ReleaseNativeResources();
		}

		/// <summary>
		/// The cleanup that ReleaseResources and the Release...Resources methods run: stops a running memory
		/// calculation and releases the project handle, the transaction manager and the clipboard.
		/// </summary>
		protected unsafe void ReleaseNativeResources()
		{
			Module1.CancelMemoryCalculation(m_pCalculator, m_pBuilder);
			SetHandle(null);
			ReleaseTxnManager(m_pTxnManager);
			m_pTxnManager = null;
			if (m_clipBoard != null)
			{
				HandleTable.Remove(m_clipBoard);
				m_clipBoard = null;
			}
		}

		private static unsafe void ReleaseTxnManager(CBaseTxnManager* pTxnManager)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			if (txnMgr != null)
			{
				txnMgr.Attached = false;
				txnMgr.Release();
			}
		}

		protected unsafe CDETxnManagerBase* GetTxnManager()
		{
			return (CDETxnManagerBase*)m_pTxnManager;
		}

		/// <summary>True when the unit's options route RS232 commands to a port.</summary>
		public bool IsRS232RouterEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				GUIOptionsSP4 options = m_guiOptions as GUIOptionsSP4;
				return options != null && options.RouterEnabled;
			}
		}

		/// <summary>
		/// Takes the project of the handle as the open project: the engine keeps the handle, makes the project its
		/// transaction manager, sets the defaults and counts the memory. False for a null handle.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool Initialize(XTHandle* phTelvato)
		{
			bool bStatus = false;
			TxnManager project = phTelvato != null ? TxnManager.Of((void*)phTelvato->Project) : null;
			if (project != null)
			{
				CBaseTxnManager* previous = m_pTxnManager;
				project.Attached = true;
				m_pTxnManager = (CBaseTxnManager*)project.Handle;
				InitializeInternal(phTelvato);
				if (previous != null && previous != m_pTxnManager)
					ReleaseTxnManager(previous);
				m_keypadRect = new Rectangle(Point.Empty, project.Creator.ScreenSize);
				m_guiOptions = project.Options;
				CalculateMemory();
				bStatus = true;
			}
			return bStatus;
		}

		/// <summary>The function keys of a keypad unit's bank, and the keys of the RC68 keypad (its codes, 1 on).</summary>
		private const uint KEYS_PER_BANK = 8, RC68_KEYS = 68;

		/// <summary>A new handle holding the default project of this engine's unit; the caller deletes it.</summary>
		protected virtual unsafe XTHandle* GetDefaultProjectHandle()
		{
			uint zones = this is CDETxnEngineMrc88 ? 8u : this is CDETxnEngineMrc ? 4u : 0u;
			uint sources = this is CDETxnEngineMrc88 || this is CDETxnEngineUrc2 ? 8u : this is CDETxnEngineMrc ? 4u : 0u;
			uint keys = sources > 0 ? KEYS_PER_BANK : this is CDETxnEngineRc68Remote || this is CDETxnEngineIrRs232 || this is CDETxnEngineMac1 ? RC68_KEYS : 0u;
			Size screen = this is CDETxnEngineSP4 ? new Size(320, 240) : TxnManager.KeypadSize(sources, keys);
			Type options = this is CDETxnEngineSP4 ? typeof(GUIOptionsSP4) : this is CDETxnEngineMrc88m ? typeof(GUIOptionsMrc88m) :
				this is CDETxnEngineMrc88 ? typeof(GUIOptionsMrc88) : this is CDETxnEngineMrc ? typeof(GUIOptionsMrc44) :
				this is CDETxnEngineRc68Remote ? null : typeof(GUIOptionsBase);
			return Module1.NewHandle(new TxnCreator(m_eBaseUnit, zones, this is CDETxnEngineRc68Remote, screen, options) { Sources = sources, Keys = keys });
		}

		/// <summary>Back to the first page, nothing selected, zone 1.</summary>
		protected virtual unsafe void SetupDefaults()
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			if (txnMgr != null)
			{
				lock (txnMgr)
				{
					txnMgr.CurrentPage = txnMgr.Pages.Count > 0 ? txnMgr.Pages[0] : null;
					txnMgr.Selected.Clear();
					txnMgr.SelectedZone = 1;
				}
			}
		}

		/// <summary>Shows the current page as a new page: its GTLs (with the universal page's) and background.</summary>
		public virtual unsafe void DisplayInitialPage()
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			if (txnMgr != null && txnMgr.CurrentPage != null)
			{
				List<GUIGTL> gtls = new List<GUIGTL>(txnMgr.CurrentPage.GTLViews);
				if (txnMgr.CurrentPage.IncludeUniversal)
					gtls.AddRange(txnMgr.UniversalPage.GTLViews);
				UpdateGTLDisplayArgs args = new UpdateGTLDisplayArgs(gtls, true);
				raise_OnUpdateGTLDisplay(this, args);
				RaiseBackgroundDisplayEvent();
			}
		}

		protected virtual unsafe void UpdateSelectedGTLs(List<GUIBase> list)
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			if (txnMgr != null)
				txnMgr.Selected = list != null ? new List<GUIBase>(list) : new List<GUIBase>();
		}

		/// <summary>Sets the text the macro list shows for the command, by the command's kind.</summary>
		public virtual void UpdateMacroCmdDisplayName(GUIMacroCommand macroCommand)
		{
			if (macroCommand != null && macroCommand.Command != null)
			{
				GUICommand cmd = macroCommand.Command;
				if (cmd is GUICommandRc68)
					macroCommand.DisplayName = GetMacroCmdDisplayName((GUICommandRc68)cmd);
				else if (cmd is GUICommandDelay)
					macroCommand.DisplayName = GetMacroCmdDisplayName((GUICommandDelay)cmd);
				else if (cmd is GUICommandAmp)
					macroCommand.DisplayName = GetMacroCmdDisplayName((GUICommandAmp)cmd);
				else if (cmd is GUICommandRs232)
					macroCommand.DisplayName = GetMacroCmdDisplayName((GUICommandRs232)cmd);
				else if (cmd is GUICommandUEI)
					macroCommand.DisplayName = GetMacroCmdDisplayName((GUICommandUEI)cmd);
				else
					macroCommand.DisplayName = GetMacroCmdDisplayName(cmd);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool CanCommandBeAdded(GUIBase item, uint tier, GUICommand command)
		{
			CDETxnManagerBase* txnMgr = item != null ? GetTxnManager(item) : null;
			return txnMgr != null && command != null &&
				Module1.TxnManagerCanAddCommand(txnMgr, (CBaseObject*)item.GetNativeObject(), tier, (CBaseCommand*)command.GetNativeObject());
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool CanCommandBeInserted(GUIBase item, uint tier, GUICommand source, GUIMacroCommand dest)
		{
			CDETxnManagerBase* txnMgr = item != null ? GetTxnManager(item) : null;
			return txnMgr != null && source != null &&
				Module1.TxnManagerCanInsertCommand(txnMgr, (CBaseObject*)item.GetNativeObject(), tier, (CBaseCommand*)source.GetNativeObject(), Module1.GetMacroCommandObject(dest));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool CanCommandBeMoved(GUIBase item, uint tier, GUIMacroCommand source, GUIMacroCommand dest)
		{
			CDETxnManagerBase* txnMgr = item != null ? GetTxnManager(item) : null;
			return txnMgr != null && source != null &&
				Module1.TxnManagerCanMoveCommand(txnMgr, (CBaseObject*)item.GetNativeObject(), tier, Module1.GetMacroCommandObject(source), Module1.GetMacroCommandObject(dest));
		}

		/// <summary>Inserts the command before dest, or at the end when dest is null, and shows the macro again.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool InsertCommand(GUIBase item, uint tier, GUICommand command, GUIMacroCommand dest)
		{
			bool bStatus = false;
			CDETxnManagerBase* txnMgr = item != null ? GetTxnManager(item) : null;
			if (txnMgr != null && command != null)
			{
				bStatus = Module1.TxnManagerInsertCommand(txnMgr, (CBaseObject*)item.GetNativeObject(), tier, (CBaseCommand*)command.GetNativeObject(), Module1.GetMacroCommandObject(dest));
				if (bStatus)
				{
					RaiseOnDisplayMacro(item, tier);
					CalculateMemory();
				}
			}
			return bStatus;
		}

		public virtual unsafe void DeleteCommand(GUIBase item, uint tier, GUIMacroCommand command)
		{
			CDETxnManagerBase* txnMgr = item != null ? GetTxnManager(item) : null;
			if (txnMgr != null && command != null &&
				Module1.TxnManagerDeleteCommand(txnMgr, (CBaseObject*)item.GetNativeObject(), tier, Module1.GetMacroCommandObject(command)))
			{
				RaiseOnDisplayMacro(item, tier);
				CalculateMemory();
			}
		}

		/// <summary>Moves source to the place of dest, or to the end when dest is null, and shows the macro again.</summary>
		public virtual unsafe void MoveCommand(GUIBase item, uint tier, GUIMacroCommand source, GUIMacroCommand dest)
		{
			CDETxnManagerBase* txnMgr = item != null ? GetTxnManager(item) : null;
			if (txnMgr != null && source != null &&
				Module1.TxnManagerMoveCommand(txnMgr, (CBaseObject*)item.GetNativeObject(), tier, Module1.GetMacroCommandObject(source), Module1.GetMacroCommandObject(dest)))
			{
				RaiseOnDisplayMacro(item, tier);
				CalculateMemory();
			}
		}

		public GUIPage CurrentPage
		{
			get
			{
				TxnManager txnMgr = GetModel();
				return txnMgr != null ? txnMgr.CurrentPage : null;
			}
		}

		public GUIPage UniversalPage
		{
			get
			{
				TxnManager txnMgr = GetModel();
				return txnMgr != null ? txnMgr.UniversalPage : null;
			}
		}

		/// <summary>The project's first page, where Home leads.</summary>
		public GUIPage HomePage
		{
			get
			{
				TxnManager txnMgr = GetModel();
				return txnMgr != null && txnMgr.Pages.Count > 0 ? txnMgr.Pages[0] : null;
			}
		}

		private unsafe TxnManager GetModel()
		{
			return TxnManager.Of(GetTxnManager());
		}

		/// <summary>Raises OnDisplayMacro with the item's macro for the tier, its display names updated.</summary>
		protected void RaiseOnDisplayMacro(GUIBase item, uint tier)
		{
			ArrayList commands = new ArrayList();
			TxnManager txnMgr = GetModel();
			if (item != null)
				lock (txnMgr != null ? txnMgr.Main : (object)item)
					commands.AddRange(item.GetMacro(tier));
			UpdateMacroCmdListDisplayName(commands);
			raise_OnDisplayMacro(commands);
		}

		/// <summary>Raises OnMoveGraphics with the keys of the selected GTLs.</summary>
		protected void RaiseOnMoveGraphicss(Keys keyData)
		{
			TxnManager txnMgr = GetModel();
			List<uint> keys = new List<uint>();
			if (txnMgr != null)
				foreach (GUIBase item in txnMgr.Selected)
					keys.Add(item.Key);
			raise_OnMoveGraphics(keys.ToArray(), keyData);
		}

		/// <summary>
		/// Counts the project's memory and raises OnCalculateMemory with the count; counts again while an edit
		/// asked for a recount during the run, and drops a cancelled count. The last count is raised and the
		/// thread let go under m_pMutex, so that a later request starts a new thread.
		/// </summary>
		private unsafe void CalculateMemoryThread()
		{
			bool bRecount;
			do
			{
				m_pMutex.WaitOne();
				m_bRecount = false;
				m_pMutex.ReleaseMutex();

				TxnManager txnMgr = GetModel();
				MemoryCalculator calculator = new MemoryCalculator();
				m_pCancelMutex.WaitOne();
				m_pCalculator = (CBaseMemCalc*)HandleTable.Add(calculator);
				m_pBuilder = (CDEPXTBuilder*)m_pCalculator;
				m_pCancelMutex.ReleaseMutex();

				GUIMemoryCount count = txnMgr != null ? calculator.Count(txnMgr) : null;

				m_pCancelMutex.WaitOne();
				HandleTable.Remove(m_pCalculator);
				m_pCalculator = null;
				m_pBuilder = null;
				m_pCancelMutex.ReleaseMutex();

				m_pMutex.WaitOne();
				bRecount = m_bRecount;
				if (!bRecount)
				{
					if (count != null)
						raise_OnCalculateMemory(this, new MemoryCountArgs(count));
					m_pCalcMemThread = null;
				}
				m_pMutex.ReleaseMutex();
			}
			while (bRecount);
		}

		private void TransferProjectThread()
		{
			if (m_pXfer != null)
				m_pXfer.TransferProject(GetProjectData());
		}
	}
}
