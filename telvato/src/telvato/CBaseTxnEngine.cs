/*
 * Connects a WinForms editor to a transaction manager that is reached through unsafe pointers and
 * Module1 helper calls. Most queries go through GetTxnManager() and return false or zero when no
 * manager exists. Edits such as RepeatCommand end by calling CalculateMemory, which runs the
 * memory count on a background thread coordinated by two static mutexes and the static m_bRecount
 * flag, while project transfer runs on a separate thread. Results flow back to the UI through
 * events, each backed by a private delegate field with synchronized add and remove and a protected
 * raise_ helper. Per-type overloads build the text shown for each macro command.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using telvato.BaseOptions;
using telvato.marshal;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Globalization;

namespace telvato
{
    public partial class CBaseTxnEngine
    {
        /// <summary>
        /// Each delegate field backs one public event declared further down; it is only combined or
        /// removed inside that event's synchronized accessors and only invoked through the matching
        /// raise_ helper.
        /// </summary>
        private UpdateGTLsDisplayHandler m_onDisplayBackground;
        private UpdateGTLsDisplayHandler m_onUpdateGTLDisplay;
        private UpdateGTLsDisplayHandler m_onRemoveGTLsEvent;
        private CalculateMemoryHandler m_onCalculateMemory;
        private SetCanvasRectHandler m_onSetCanvasRect;
        private DisplayMacroHandler m_onDisplayMacro;
        private UpdateGTLsDisplayHandler m_onGTLPropertiesChange;
        private ShowMessageHandler m_onPasteError;
        private MoveGraphicsHandler m_onMoveGraphics;
        private ShowMessageHandler m_onUpdateProjectName;
        private EventHandler m_onTestMacroStart;
        private TestMacroEndHandler m_onTestMacroEnd;
        private HighLightCmdHandler m_onHighLightCmd;
        private UpdateTierHandler m_onUpdatedTier;
        private ShowMessageHandler m_onDisplayWarning;

        /// <summary>
        /// Handles and native pointers for the current session; m_phTelvato is replaced only
        /// through SetHandle, which deletes the previous handle first.
        /// </summary>
        protected CDEPrjXferBase m_pXfer;
        protected unsafe XTHandle* m_phTelvato;
        protected XTServerHandle m_pServerHandle;
        protected unsafe CClipBoard* m_clipBoard;
        protected unsafe CBaseTxnManager* m_pTxnManager;
        protected ManagedEnums.BaseUnitType m_eBaseUnit=ManagedEnums.BaseUnitType.BU_Unknown;

        //flag that needs to be turned on as soon as the memory calculator thread is finished
        //this flag handles the redo problem that happend while memory calculator thread was still running
        protected bool m_bCalculateMemory = true;

        protected bool m_bRaiseProjectNameEvent = true;
        protected GUIOptionsBase m_guiOptions = null;
        protected telvato.marshal.GUICache m_guiCache = null;
        /// <summary>
        /// Static, so one recount request is shared by every engine instance in the process;
        /// CalculateMemory sets it only while holding m_pMutex.
        /// </summary>
        protected static bool m_bRecount = false;
        /// <summary>
        /// Both mutexes start as null and must be created before CalculateMemory runs, or its first
        /// WaitOne throws a NullReferenceException.
        /// </summary>
        protected static Mutex m_pMutex = null;
        protected static Mutex m_pCancelMutex = null;
        /// <summary>
        /// Kept so that TransferProject and CalculateMemory can check IsAlive and start at most one
        /// thread of each kind at a time.
        /// </summary>
        protected Thread m_pXferThread = null;
        protected Thread m_pCalcMemThread = null;
        /// <summary>
        /// Serves both as the default DroppableRegion and as the rectangle pushed to the canvas in
        /// InitializePostPrjLoad.
        /// </summary>
        protected Rectangle m_keypadRect;
        protected unsafe CBaseMemCalc* m_pCalculator = null;
        protected unsafe CDEPXTBuilder* m_pBuilder = null;
        protected String m_filename = null;

        protected static string DEFAULT_PROJECT_EXT = String.Empty;

        /// <summary>
        /// The "\n" breaks split the text over three lines when a handler shows it.
        /// </summary>
        protected static string PASTE_ERROR_MESSAGE_INCOMPATIBLE = "Paste is not allowed" +
					                                                    "\nA file that is incompatible with" +
					                                                    "\nthis system has been chosen";

        protected static string PASTE_ERROR_MESSAGE = "Paste is not allowed" +
                                                        "\nFile is not of required format";

        /// <summary>
        /// U1 marshals the bool as a single byte for native callers; the base engine reports no
        /// transfer options, and subclasses override this to enable them.
        /// </summary>
        public virtual bool SupportTransferOptions
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        public virtual bool SupportTransferPassword
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        public CDEPrjXferBase Xfer
        {
            get
            {
                return m_pXfer;
            }
            set
            {
                m_pXfer = value;
            }
        }

        public ManagedEnums.BaseUnitType BaseUnit
        {
            get { return m_eBaseUnit; }
            set
            {
                m_eBaseUnit = value;
            }
        }

        public virtual GUIOptionsBase GUIOptions
        {
            get
            {
                return m_guiOptions;
            }
        }

        /// <summary>
        /// Unlike the zone and context properties, this one does not check for a null manager
        /// before calling into Module1.
        /// </summary>
        public unsafe bool SupportsTiers
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.TxnManagerSupportsTiers(GetTxnManager());
            }
        }

        //Setters & Getters
        public String ProjectName
        {
            get
            {
                return m_filename;
            }
            set
            {
                m_filename = value;

                // Every assignment raises OnUpdateProjectName, unless m_bRaiseProjectNameEvent is
                // false or no handler is subscribed.
                RaiseUpdateProjectNameEvent(m_filename);
            }
        }

        public unsafe uint ZoneCount
        {
            get
            {
                uint zones = 0;

                // With no manager, the zone count is 0.
                if (GetTxnManager() != null)
                    zones = Module1.TxnManagerGetZoneCount(GetTxnManager());

                return zones;
            }
        }

        public unsafe bool KeepsZoneContext
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bKeepsZoneContext;

                // Without a manager, zone context is reported as not kept.
                if (GetTxnManager() == null)
                    bKeepsZoneContext = false;
                else
                    bKeepsZoneContext = Module1.TxnManagerIsZoneContextKept(GetTxnManager());

                return bKeepsZoneContext;
            }
        }

        public unsafe bool KeepsSourceContext
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bKeepsSourceContext;

                if (GetTxnManager() == null)
                    bKeepsSourceContext = false;
                else
                    bKeepsSourceContext = Module1.TxnManagerIsSourceContextKept(GetTxnManager());

                return bKeepsSourceContext;
            }
        }

        public bool ToggleFlag
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_pServerHandle.ToggleFlag;
            }
        }

        public unsafe Bitmap Preview
        {
            get
            {
                // The getter decodes a Bitmap from the manager's preview buffer, and the setter
                // encodes the given image back into that same buffer.
                return Module1.LoadBitmapFromBuffer(Module1.TxnManagerGetPreview(GetTxnManager()));
            }
            set
            {
                Module1.SaveImageToBuffer(value, Module1.TxnManagerGetPreview(GetTxnManager()));
            }
        }

        public virtual Rectangle DroppableRegion
        {
            get
            {
                return m_keypadRect;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCommandSupported(ManagedEnums.CommandDataType eType)
        {
            bool canBeAdded;

            // The enum is passed to the manager as its int value; with no manager, no command type
            // counts as addable.
            if (GetTxnManager() != null)
                canBeAdded = Module1.TxnManagerIsCommandAddable(GetTxnManager(), (int)eType);
            else
                canBeAdded = false;

            return canBeAdded;
        }

        public void DisplayGTLs(List<GUIGTL> list)
        {
            // Nothing is raised for a null or empty list or when no one listens; the false flag is
            // passed as UpdateGTLDisplayArgs' second argument.
            if (m_onUpdateGTLDisplay != null && list != null && list.Count > 0)
                raise_OnUpdateGTLDisplay(this, new UpdateGTLDisplayArgs (list, false));
        }

        //Methods
        /// <summary>
        /// This method process the arrow keystrokes
        /// </summary>
        public virtual void ProcessDialogKeys(object sender, Keys keyData)
        {
            // Only the four arrow keys are forwarded to RaiseOnMoveGraphicss; every other key
            // falls through and is ignored.
            switch (keyData)
            {
                case Keys.Down:
                case Keys.Up:
                case Keys.Left:
                case Keys.Right:
                    RaiseOnMoveGraphicss(keyData);
                    break;
            }
        }

        public virtual unsafe void CalculateMemory()
        {
            // The calculation is skipped entirely when m_bCalculateMemory is off or the options
            // from the server handle disable memory calculation.
            if (m_bCalculateMemory && Module1.IsMemoryCalculationEnabled(m_pServerHandle.pzOptions))
            {
                // A new calculation thread is started only when none exists or the previous one
                // has finished. Otherwise the running calculation is cancelled and marked for a
                // recount. The thread lets go of m_pCalcMemThread under m_pMutex once it is done,
                // so a request can't land between its last look at m_bRecount and its end.
                m_pMutex.WaitOne();
                // True when no thread has been created yet or the last one has finished, so a
                // fresh thread is started only then.
                if ((m_pCalcMemThread != null && !m_pCalcMemThread.IsAlive) || m_pCalcMemThread == null)
                {
                    m_pCalcMemThread = new Thread(new ThreadStart(this.CalculateMemoryThread));
                    m_pCalcMemThread.Name = "Calculating memory";
                    m_pCalcMemThread.Start();
                }
                else
                {
                    //there is already a calculation going on right now
                    //Cancel the current mem calc thread
                    m_pCancelMutex.WaitOne();

                    Module1.CancelMemoryCalculation(m_pCalculator, m_pBuilder);

                    m_pCancelMutex.ReleaseMutex();

                    //indicate that the memory calculation needs to be redone
                    m_pMutex.WaitOne();

                    m_bRecount = true;

                    m_pMutex.ReleaseMutex();
                }
                m_pMutex.ReleaseMutex();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool NewProject()
        {
            // The default project handle from GetDefaultProjectHandle is passed to Initialize, and
            // its result is returned.
            return Initialize(GetDefaultProjectHandle());
        }

        public void InitializePostPrjLoad()
        {
            // The CanvasRect setter raises OnSetCanvasRect with m_keypadRect as the new rectangle
            // and DroppableRegion as the second value; in the base class both are the same
            // rectangle.
            CanvasRect = m_keypadRect;

            RaiseUpdateProjectNameEvent(m_filename);
        }

        public unsafe void SetHandle(XTHandle* phTelvato)
        {
            // The engine owns the stored handle, so the old one is passed to DeleteHandle before
            // it is replaced; a null argument simply clears the field.
            if (m_phTelvato != null)
            {
                Module1.DeleteHandle(m_phTelvato, 1u);
                m_phTelvato = null;
            }

            m_phTelvato = phTelvato;
        }

        public void TransferProject()
        {
            // A request made while a transfer thread is still alive is dropped silently rather
            // than queued.
            if ((m_pXferThread != null && !m_pXferThread.IsAlive) || m_pXferThread == null)
            {
                CreateTransferThread(new ThreadStart(this.TransferProjectThread));
            }
        }

        public unsafe CBaseCreator* GetCreator()
        {
			// Reads the first 32-bit word of the handle as the creator pointer; a null handle
			// yields a null creator.
			CBaseCreator* pzCreator = GetHandle() != null ? ((CBaseCreator*)(*(int*)(GetHandle()))) : ((CBaseCreator*)(0));
			return pzCreator;
        }

        public unsafe CBasePrj* GetProject()
        {
			// The project pointer is the 32-bit word at byte offset 4 of the handle, right after
			// the creator word.
			CBasePrj* pPrj = GetHandle() != null ? ((CBasePrj*)(*(int*)((byte*)GetHandle() + 4))) : ((CBasePrj*)(0));
            return pPrj;
        }

        public unsafe CXTSettings* GetOptions()
        {
            CXTSettings* options = m_pServerHandle.pzOptions;

            return options;
        }
        
        public virtual void UpdateSelectedItems(List<GUIBase> list, Type itemsType)
        {
            // Only GTL and generic button selections are handled here; any other type, or a null
            // type, leaves the selection display unchanged.
            if (itemsType != null && 
                (itemsType == typeof(GUIGTL) || itemsType == typeof(GUIGenericButton) ))
                UpdateSelectedGTLs(list);
        }

        public void RefreshMacroDisplay(GUIBase item, uint tier)
        {
            RaiseOnDisplayMacro(item, tier);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddCommand(GUIBase item, uint tier, GUICommand command)
        {
            bool bAddSuccessful = false;

            // InsertCommand is reached only after CanCommandBeAdded approves, and it gets null as
            // its last argument; a rejected command returns false.
            if ( CanCommandBeAdded (item, tier, command) )
            {
                bAddSuccessful = InsertCommand (item, tier, command, null);
            }

            return bAddSuccessful;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool RepeatCommand(GUIMacroCommand command, uint times)
        {
            CBaseCommand* pNativeCmd;
            GUICommand guiCmd = null;
            CDETxnManagerBase* txnMgr;
            bool operationSucceeded = false;

            // Each step needs the previous one to be non-null: the macro command, the manager, the
            // wrapped GUICommand and then its native object. Any null along the way returns false
            // without calling into the manager.
            if (command != null)
            {
                txnMgr = GetTxnManager();

                if (txnMgr != null)
                {
                    guiCmd = command.Command;

                    if (guiCmd != null)
                    {
                        pNativeCmd = (CBaseCommand*)guiCmd.GetNativeObject();

                        if (pNativeCmd != null)
                        {
                            operationSucceeded = Module1.TxnManagerRepeatCommand(txnMgr, pNativeCmd, times);

                            // Memory is recounted after every native repeat call, whether or not
                            // that call succeeded.
                            CalculateMemory();
                        }
                    }
                }
            }

            return operationSucceeded;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool CanCommandBeDeleted(GUIBase item, uint tier, GUIMacroCommand command)
        {
            bool bDelSuccessful = false;
            CDETxnManagerBase* txnMgr = null;

            if (item != null)
            {
                // Uses the item-specific manager lookup, so subclasses can route the check to a
                // different manager per item; a null item or command returns false.
                txnMgr = GetTxnManager(item);

                if (txnMgr != null && command != null)
                {
                    bDelSuccessful = Module1.TxnManagerCanDeleteCommand(txnMgr, (CBaseObject*)item.GetNativeObject(), tier, (CBaseCommand*)command.Command.GetNativeObject());
                }
            }
            return bDelSuccessful;
        }

        public virtual unsafe void GotoHomePage()
        {
            // Defaults are reset before the initial page is shown, and neither runs when no
            // manager exists.
            if (GetTxnManager() != null)
            {
                SetupDefaults();
                DisplayInitialPage();
            }
        }
        
        protected virtual unsafe CDETxnManagerBase* GetTxnManager(GUIBase item)
        {
            // The base version ignores the item and returns the single session manager.
            CDETxnManagerBase* mgr = GetTxnManager();
            return mgr;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool DoesGTLSupportFeedbackDrivers(GUIGTL GTL)
        {
            // The base engine reports no feedback-driver support for any GTL; subclasses override
            // this.
            bool result = false;

            return result;
        }

        public void PrjXfer_TestMacroTestingOnEvent(uint index)
        {
            // The uint index is cast to int; in an unchecked context, values above int.MaxValue
            // wrap to negative numbers.
            if (m_onHighLightCmd != null)
                raise_OnHighLightCmd((int)index);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanProjectTransfer()
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CanTestMacro()
        {
            return true;
        }

        public unsafe XTHandle* GetHandle()
        {
            return m_phTelvato;
        }

        protected virtual Rectangle CanvasRect
        {
            set
            {
                // The new canvas rectangle and the current droppable region are sent together in
                // one CanvasRectArgs.
                Rectangle rect = DroppableRegion;

                raise_OnSetCanvasRect(this, new CanvasRectArgs(value, rect));
            }
        }

        protected void RaiseUpdateProjectNameEvent(String projectName)
        {
            // m_bRaiseProjectNameEvent lets callers silence name updates without unsubscribing
            // handlers.
            if (m_onUpdateProjectName != null && m_bRaiseProjectNameEvent)
                raise_OnUpdateProjectName(projectName);
        }

        protected virtual void UpdateMacroCmdListDisplayName(ArrayList commandList)
        {
            // Each entry is cast to GUIMacroCommand, so an entry of any other type throws
            // InvalidCastException; a null list does nothing.
            if (commandList != null)
                for (uint i = 0; i < commandList.Count; i++)
                    UpdateMacroCmdDisplayName((GUIMacroCommand)commandList[(int)i]);
        }

        protected virtual String GetCmdBrandComponentString(GUICommand cmd)
        {
            StringBuilder sblr = null;

            sblr = new StringBuilder();

            if (cmd != null)
            {
                // Empty strings count as missing. Brand "A" with component "B" gives " ( A - B )",
                // brand only gives " ( A )", and when both are missing the result is an empty
                // string.
                bool bHasBrand = cmd.Brand != null && cmd.Brand.Length > 0;
                bool bHasComponent = cmd.Component != null && cmd.Component.Length > 0;

                if (bHasBrand || bHasComponent)
                {
                    sblr.Append(" ( ");

                    if (bHasBrand)
                    {
                        sblr.Append(cmd.Brand);

                        if (bHasComponent)
                            sblr.Append(" - ");
                    }
                    if (bHasComponent)
                    {
                        sblr.Append(cmd.Component);
                    }

                    sblr.Append(" )");
                }
            }

            return sblr.ToString();
        }

        protected virtual String GetMacroCmdDisplayName(GUICommandUEI cmd)
        {
            StringBuilder sblr = null;
            sblr = new StringBuilder();

            if (cmd != null)
            {
                // The base name comes first, followed by the group code in parentheses; for
                // example, name "Power" with group code 3 yields "Power( 3 )".
                sblr.Append(GetMacroCmdDisplayName((GUICommand)cmd));
                sblr.Append("( ");
                sblr.Append(Convert.ToString(cmd.GroupCode));
                sblr.Append(" )");
            }

            return sblr.ToString();
        }

        protected virtual String GetMacroCmdDisplayName(GUICommandRs232 cmd)
        {
            StringBuilder sblr = null;
            sblr = new StringBuilder();

            sblr.Append(GetMacroCmdDisplayName((GUICommand)cmd));

            // Port numbers are shown one-based, so router output 0 appears as " Port->1".
            if (cmd != null && IsRS232RouterEnabled && ((GUICommand)cmd).Router != null)
            {
                sblr.Append(" Port->");
                sblr.Append(((GUICommand)cmd).Router.Output + 1);
            }

            return sblr.ToString();
        }

        protected virtual String GetMacroCmdDisplayName(GUICommand cmd)
        {
            StringBuilder sblr = null;
            sblr = new StringBuilder();

            // A Repeat of 2 adds " (Repeat = 2) " after the name; a Repeat of 0 adds nothing.
            sblr.Append(cmd.Name);
            if (cmd.Repeat > 0)
            {
                sblr.Append(" (Repeat = ");
                sblr.Append(cmd.Repeat);
                sblr.Append(") ");
            }

            return sblr.ToString();
        }

        protected virtual String GetMacroCmdDisplayName(GUICommandRc68 cmd)
        {
            StringBuilder sblr = null;
            sblr = new StringBuilder();

            if (cmd != null)
            {
                sblr.Append(GetMacroCmdDisplayName((GUICommand)cmd));
                sblr.Append(" ");
                Int32 tempGroupCode;
                Int32 tempCommandCode;
                // Both codes go through Module1.GetBCD and are then printed as uppercase hex; for
                // example, a GetBCD result of 26 shows as "1A".
                tempGroupCode = (Int32)Module1.GetBCD((uint)(cmd.RC68GroupCode));
                tempCommandCode = (Int32)Module1.GetBCD((uint)(cmd.RC68CommandCode));
                sblr.Append("(");
                sblr.Append((Convert.ToString(tempGroupCode, 16)).ToUpper(CultureInfo.CurrentCulture));
                sblr.Append(",");
                sblr.Append((Convert.ToString(tempCommandCode, 16)).ToUpper(CultureInfo.CurrentCulture));
                sblr.Append(")");
            }

            return sblr.ToString();
        }

        protected virtual String GetMacroCmdDisplayName(GUICommandDelay cmd)
        {
            StringBuilder sblr = null;
            sblr = new StringBuilder();

            if (cmd != null)
            {
                sblr.Append("Delay (");
                Decimal one = 1;
                Decimal f = 1000;
                // Milliseconds are converted to seconds and rounded to one decimal with decimal
                // Math.Round, which rounds half to even: 1250 ms becomes 1.2 and 500 ms becomes
                // 0.5.
                Decimal fDelayValue = Math.Round((cmd.DelayValue / f), 1);
                sblr.Append(fDelayValue);
                sblr.Append(" Second");
                // The plural "s" is added only when the value is strictly above one, so 0.5 and 1
                // both stay "Second".
                if (fDelayValue > one)
                {
                    sblr.Append("s");
                }
                sblr.Append(")");
            }

            return sblr.ToString();
        }

        protected virtual String GetMacroCmdDisplayName(GUICommandAmp cmd)
        {
            StringBuilder sblr = null;

            sblr = new StringBuilder();

            if (cmd != null)
            {
                sblr.Append(cmd.Name);

                if (cmd.Router != null)
                {
                    // A Current route adds " ->Curr Zne" and a Number route adds " ->Zne " with
                    // the raw, non-offset output; any other routing type adds nothing.
                    if (cmd.Router.RoutingType == ManagedEnums.CmdRoutingOutputType.Current)
                    {
                        sblr.Append(" ->Curr Zne");
                    }
                    else if (cmd.Router.RoutingType == ManagedEnums.CmdRoutingOutputType.Number)
                    {
                        sblr.Append(" ->Zne ");
                        sblr.Append(cmd.Router.Output);
                    }
                }
            }

            return sblr.ToString();
        }

        protected virtual unsafe void InitializeInternal(XTHandle* phTelvato)
        {
            // The handle is stored before SetupDefaults runs, so anything SetupDefaults reads
            // through GetHandle, GetCreator or GetProject sees the new handle.
            SetHandle(phTelvato);
            SetupDefaults();
        }

        protected void RaiseOnDisplayWarning(String warning)
        {
            if (m_onDisplayWarning != null)
                raise_OnDisplayWarning(warning);
        }

        protected void CreateTransferThread(ThreadStart ts)
        {
            // Replaces m_pXferThread without checking it; TransferProject performs the IsAlive
            // check before calling this.
            m_pXferThread = new Thread(ts);
            m_pXferThread.Name = "Transferring thread";
            m_pXferThread.Start();
        }

        protected void RaiseOnRemoveGTLsEvent(List<GUIGTL> GTLList)
        {
            // Unlike DisplayGTLs, an empty list is still raised; only a null list or the absence
            // of listeners skips the event.
            if (GTLList != null && m_onRemoveGTLsEvent != null)
                raise_OnRemoveGTLsEvent(this, new UpdateGTLDisplayArgs(GTLList, false));
        }

        public event UpdateGTLsDisplayHandler OnDisplayBackground {
			// Synchronized add and remove lock the instance, so concurrent subscribers from the UI
			// and worker threads don't lose each other's delegates when the chain is combined or
			// removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onDisplayBackground = (UpdateGTLsDisplayHandler)Delegate.Combine(m_onDisplayBackground, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onDisplayBackground = (UpdateGTLsDisplayHandler)Delegate.Remove(m_onDisplayBackground, value);
			}
		}

        /// <summary>
        /// Like every raise_ helper below, this invokes the handler chain on the calling thread and
        /// does nothing when no one is subscribed.
        /// </summary>
        protected void raise_OnDisplayBackground (object i1, UpdateGTLDisplayArgs i2) { 
			if (m_onDisplayBackground != null) m_onDisplayBackground(i1, i2);
		}
		
        public event UpdateGTLsDisplayHandler OnUpdateGTLDisplay {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onUpdateGTLDisplay = (UpdateGTLsDisplayHandler)Delegate.Combine(m_onUpdateGTLDisplay, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onUpdateGTLDisplay = (UpdateGTLsDisplayHandler)Delegate.Remove(m_onUpdateGTLDisplay, value);
			}
		}

        protected void raise_OnUpdateGTLDisplay (object i1, UpdateGTLDisplayArgs i2) { 
			if (m_onUpdateGTLDisplay != null) m_onUpdateGTLDisplay(i1, i2);
		}

        public event UpdateGTLsDisplayHandler OnRemoveGTLsEvent {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onRemoveGTLsEvent = (UpdateGTLsDisplayHandler)Delegate.Combine(m_onRemoveGTLsEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onRemoveGTLsEvent = (UpdateGTLsDisplayHandler)Delegate.Remove(m_onRemoveGTLsEvent, value);
			}
		}

        protected void raise_OnRemoveGTLsEvent (object i1, UpdateGTLDisplayArgs i2) { 
			if (m_onRemoveGTLsEvent != null) m_onRemoveGTLsEvent(i1, i2);
		}

        public event CalculateMemoryHandler OnCalculateMemory {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onCalculateMemory = (CalculateMemoryHandler)Delegate.Combine(m_onCalculateMemory, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onCalculateMemory = (CalculateMemoryHandler)Delegate.Remove(m_onCalculateMemory, value);
			}
		}

        /// <summary>
        /// Called with MemoryCountArgs; any handler that touches WinForms controls must marshal the
        /// call itself if the event is raised from the memory thread.
        /// </summary>
        protected void raise_OnCalculateMemory (object i1, MemoryCountArgs i2) { 
			if (m_onCalculateMemory != null) m_onCalculateMemory(i1, i2);
		}

        public event SetCanvasRectHandler OnSetCanvasRect {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onSetCanvasRect = (SetCanvasRectHandler)Delegate.Combine(m_onSetCanvasRect, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onSetCanvasRect = (SetCanvasRectHandler)Delegate.Remove(m_onSetCanvasRect, value);
			}
		}

        protected void raise_OnSetCanvasRect (object i1, CanvasRectArgs i2) { 
			if (m_onSetCanvasRect != null) m_onSetCanvasRect(i1, i2);
		}

        public event DisplayMacroHandler OnDisplayMacro {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onDisplayMacro = (DisplayMacroHandler)Delegate.Combine(m_onDisplayMacro, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onDisplayMacro = (DisplayMacroHandler)Delegate.Remove(m_onDisplayMacro, value);
			}
		}

        protected void raise_OnDisplayMacro (System.Collections.ArrayList i1) { 
			if (m_onDisplayMacro != null) m_onDisplayMacro(i1);
		}

        public event UpdateGTLsDisplayHandler OnGTLPropertiesChange {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onGTLPropertiesChange = (UpdateGTLsDisplayHandler)Delegate.Combine(m_onGTLPropertiesChange, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onGTLPropertiesChange = (UpdateGTLsDisplayHandler)Delegate.Remove(m_onGTLPropertiesChange, value);
			}
		}

        protected void raise_OnGTLPropertiesChange (object i1, UpdateGTLDisplayArgs i2) { 
			if (m_onGTLPropertiesChange != null) m_onGTLPropertiesChange(i1, i2);
		}

        public event ShowMessageHandler OnPasteError {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onPasteError = (ShowMessageHandler)Delegate.Combine(m_onPasteError, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onPasteError = (ShowMessageHandler)Delegate.Remove(m_onPasteError, value);
			}
		}

        protected void raise_OnPasteError (String i1) { 
			if (m_onPasteError != null) m_onPasteError(i1);
		}
		
        public event MoveGraphicsHandler OnMoveGraphics {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onMoveGraphics = (MoveGraphicsHandler)Delegate.Combine(m_onMoveGraphics, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onMoveGraphics = (MoveGraphicsHandler)Delegate.Remove(m_onMoveGraphics, value);
			}
		}

        /// <summary>
        /// Receives an array of uint values together with the arrow key that triggered the move.
        /// </summary>
        protected void raise_OnMoveGraphics (uint[] i1, Keys i2) { 
			if (m_onMoveGraphics != null) m_onMoveGraphics(i1, i2);
		}
		
        public event ShowMessageHandler OnUpdateProjectName {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onUpdateProjectName = (ShowMessageHandler)Delegate.Combine(m_onUpdateProjectName, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onUpdateProjectName = (ShowMessageHandler)Delegate.Remove(m_onUpdateProjectName, value);
			}
		}

        protected void raise_OnUpdateProjectName (String i1) { 
			if (m_onUpdateProjectName != null) m_onUpdateProjectName(i1);
		}
		
        public event System.EventHandler OnTestMacroStart {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onTestMacroStart = (System.EventHandler)Delegate.Combine(m_onTestMacroStart, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onTestMacroStart = (System.EventHandler)Delegate.Remove(m_onTestMacroStart, value);
			}
		}

        protected void raise_OnTestMacroStart (object i1, System.EventArgs i2) { 
			if (m_onTestMacroStart != null) m_onTestMacroStart(i1, i2);
		}
		
        public event TestMacroEndHandler OnTestMacroEnd {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onTestMacroEnd = (TestMacroEndHandler)Delegate.Combine(m_onTestMacroEnd, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onTestMacroEnd = (TestMacroEndHandler)Delegate.Remove(m_onTestMacroEnd, value);
			}
		}

        /// <summary>
        /// Delivers the test result type directly, with no sender argument.
        /// </summary>
        protected void raise_OnTestMacroEnd (ManagedEnums.TestMacroResultType i1) { 
			if (m_onTestMacroEnd != null) m_onTestMacroEnd(i1);
		}
		
        public event HighLightCmdHandler OnHighLightCmd {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onHighLightCmd = (HighLightCmdHandler)Delegate.Combine(m_onHighLightCmd, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onHighLightCmd = (HighLightCmdHandler)Delegate.Remove(m_onHighLightCmd, value);
			}
		}

        /// <summary>
        /// Receives the int index produced by PrjXfer_TestMacroTestingOnEvent.
        /// </summary>
        protected void raise_OnHighLightCmd (int i1) { 
			if (m_onHighLightCmd != null) m_onHighLightCmd(i1);
		}

        public event UpdateTierHandler OnUpdatedTier {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onUpdatedTier = (UpdateTierHandler)Delegate.Combine(m_onUpdatedTier, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onUpdatedTier = (UpdateTierHandler)Delegate.Remove(m_onUpdatedTier, value);
			}
		}

        protected void raise_OnUpdatedTier (uint i1) { 
			if (m_onUpdatedTier != null) m_onUpdatedTier(i1);
		}
		
        public event ShowMessageHandler OnDisplayWarning {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				m_onDisplayWarning = (ShowMessageHandler)Delegate.Combine(m_onDisplayWarning, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				m_onDisplayWarning = (ShowMessageHandler)Delegate.Remove(m_onDisplayWarning, value);
			}
		}

        protected void raise_OnDisplayWarning (String i1) { 
			if (m_onDisplayWarning != null) m_onDisplayWarning(i1);
		}

        public void ReleaseResources() { 
			// Finalization is suppressed first, so the garbage collector won't run Finalize again;
			// Finalize is then invoked directly through reflection to run this instance's cleanup
			// immediately.
			GC.SuppressFinalize(this);
			typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
		}
    }
}
