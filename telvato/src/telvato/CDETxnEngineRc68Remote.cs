/*
 * A transaction engine for the RC68 remote keypad, whose command-editing and macro-test checks all
 * answer false. Setting CurrentRc68Type drives everything else: it sets DisplayGroupCode, which
 * stores the value through Module1.hcs and raises GroupcodeChangedEvent, and then CurrentOverlay.
 * The overlay setter accepts only one letter from OVERLAYS and builds a file path under the
 * assembly's directory. If that file exists and TxnModel is present, it loads the file as
 * ProjectData, shows the initial page and raises OverlayChangedEvent. m_appDirectory must be set
 * in the constructor before any overlay path is built.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.IO;
using telvato.marshal;
using telvato.ManagedEnums;

namespace telvato
{
	/// <summary>
	/// Summary description for CDETxnEngineRc68Remote.
	/// </summary>
	public partial class CDETxnEngineRc68Remote : CBaseTxnEngine
	{

        /// <summary>
        /// Nine accepted overlay letters; G and H are not among them, so IsValidOverlay rejects
        /// them.
        /// </summary>
        private static string OVERLAYS = "ABCDEFIJK";

        /// <summary>
        /// Path pieces start with a separator because GetOverlayFile joins them with none,
        /// e.g. appDir + "/RC68" + "/Overlay" + "A" + extension.
        /// </summary>
        private static string RC68_DIRECTORY = Path.DirectorySeparatorChar + "RC68";
        private static string OVERLAY_FILENAME = Path.DirectorySeparatorChar + "Overlay";
        /// <summary>
        /// Overlay files use the engine's project extension because they are read back with
        /// ProjectData.Read, as projects are.
        /// </summary>
        private static string OVERLAY_FILEEXT = DEFAULT_PROJECT_EXT;


        private uint m_currentCode;

        /// <summary>
        /// Directory of the executing assembly, captured once in the constructor; every overlay
        /// path starts with it.
        /// </summary>
        private string m_appDirectory;

        Rc68KeypadType m_eCurrentRc68Type;
        private string m_currentOverlay;


        #region Constructor

        /// <summary>
        /// The flag is set only after every step succeeds, so if anything throws, the finally block
        /// calls ReleaseResources before the exception leaves the constructor.
        /// </summary>
        public CDETxnEngineRc68Remote(XTServerHandle pServerHandle)
            : base(BaseUnitType.REMOTE_RC68, pServerHandle)
		{
            bool constructed = false;
            try
            {
                m_appDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                m_bCalculateMemory = false;

                m_bRaiseProjectNameEvent = false;

                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    ReleaseResources();
                }
            }
        }
        #endregion

        #region Event Definitions

        // overlay change event notifies when the remote overlay has been changed
        public delegate void __Delegate_OverlayChangedEvent(string overlay);
        public event CDETxnEngineRc68Remote.__Delegate_OverlayChangedEvent OverlayChangedEvent;

        // group code change event notifies when the remote button group code has been changed
        public delegate void __Delegate_GroupcodeChangedEvent(uint groupCode);
        public event CDETxnEngineRc68Remote.__Delegate_GroupcodeChangedEvent GroupcodeChangedEvent;

        protected void raise_GroupcodeChangedEvent(uint groupCode)
        {
            if (GroupcodeChangedEvent != null)
            {
                GroupcodeChangedEvent(groupCode);
            }
        }

        protected void raise_OverlayChangedEvent(string overlay)
        {
            if (OverlayChangedEvent != null)
            {
                OverlayChangedEvent(overlay);
            }
        }

        #endregion

        #region Engine Overrides

        /// <summary>
        /// The bool is marshalled as a single byte for native callers; the same applies to each
        /// MarshalAs U1 method below.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool CanCommandBeMoved(GUIBase item, uint tier, GUIMacroCommand source, GUIMacroCommand dest)
        {
            return false;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool CanCommandBeDeleted(GUIBase item, uint tier, GUIMacroCommand command)
        {
            return false;
        }

        /// <summary>
        /// Declared virtual rather than override, so calls made through a CBaseTxnEngine reference
        /// never reach this method.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool CanCommandBeAdded(GUICommand command)
        {
            return false;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool CanCommandBeInserted(GUIBase item, uint tier, GUICommand source, GUIMacroCommand dest)
        {
            return false;
        }
        #endregion

        #region Property Accessors (Get/Set Functions)
        public Rc68KeypadType CurrentRc68Type
        {
            get { return m_eCurrentRc68Type; }
            set
            {
                m_eCurrentRc68Type = value;
                // The order matters: the type is stored first, then the group code, which raises
                // its event, and then the overlay. If the overlay is refused, the new type and
                // group code remain while the old overlay stays in place.
                DisplayGroupCode = GetDefaultDisplayGroupCode(value);
                CurrentOverlay = GetOverlay(value);
            }
        }

        public uint CurrentCode
        {
            get { return m_currentCode; }
        }

        public string CurrentOverlay
        {
            get { return m_currentOverlay; }
            set { SetCurrentOverlay(value); }
        }

        protected uint m_realGroupCode;
        public uint DisplayGroupCode
        {
            // The stored value is the Module1.hcs form, and the getter converts it back with
            // Module1.hct, so readers never see the raw stored number.
            get { return Module1.hct(m_realGroupCode); }
            set 
            {
                m_realGroupCode = Module1.hcs(value);
                // Fires on every set, even an unchanged one, and passes the value converted back
                // through the getter rather than the raw input.
                raise_GroupcodeChangedEvent(DisplayGroupCode);
            }
        }

        #endregion

        #region Overridden Virtual Function Definitions

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool CanTestMacro()
        {
            return false;
        }
        #endregion

        #region Public Function Definitions

        /// <summary>
        /// Does no releasing of its own; it only stops the finalizer from running for this
        /// instance.
        /// </summary>
        public void ReleaseResources2()
        {
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private Function Definitions

        /// <summary>
        /// The letter is appended in whatever case it was passed, so "b" gives a name ending in
        /// "Overlayb" plus the extension.
        /// </summary>
        private string GetOverlayFile(string overlay)
        {
            StringBuilder sb = null;
            String path = null;
            sb = new StringBuilder();
            sb.Append(m_appDirectory);
            sb.Append(RC68_DIRECTORY);
            sb.Append(OVERLAY_FILENAME);
            sb.Append(overlay);
            sb.Append(OVERLAY_FILEEXT);

            path = sb.ToString();

            return path;
        }

        /// <summary>
        /// Takes a valid overlay whose file holds a project: its keys become the keypad's, and
        /// listeners are told. Any other overlay is refused, and the keypad stays as it is.
        /// </summary>
        private void SetCurrentOverlay(string overlay)
        {
            TxnManager txnMgr = TxnModel;
            // Short-circuiting means an invalid letter never touches the file system. A null
            // overlay throws NullReferenceException inside IsValidOverlay.
            ProjectData data = IsValidOverlay(overlay) && File.Exists(GetOverlayFile(overlay)) ? ProjectData.Read(GetOverlayFile(overlay)) : null;
            // Without a TxnModel, even a readable overlay file is discarded and the current
            // overlay is unchanged.
            if (txnMgr == null || data == null)
                return;
            txnMgr.Load(data);
            // Stored before DisplayInitialPage and the event, so both see the new overlay.
            m_currentOverlay = overlay;
            DisplayInitialPage();

            if (OverlayChangedEvent != null)
            {
                raise_OverlayChangedEvent(m_currentOverlay);
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool IsValidOverlay(string overlay)
        {
            // Uppercases before the lookup: "c" becomes "C", found at index 2, so it is valid. "G"
            // returns -1, and "AB" or "" fail the length test.
            return overlay.Length == 1 && OVERLAYS.IndexOf(overlay.ToUpper()) != -1 ? true : false;
        }
        #endregion
}
}
