/*
 * Drives the canvas editor for this unit type. It reports and sets grid spacing, decides whether
 * each kind of graphic object can be added, and starts option and password transfers on a
 * background thread. It also aligns selected GTLs and checks which GTLs can take feedback drivers.
 * The element-type queries all go through CanObjectBeAdded overloads, and each overload fills the
 * arguments it does not take with the UNKNOWN emulation values and false.
 */
using System.Drawing;
using System.Threading;
using telvato.ManagedEnums;
using telvato.marshal ;

namespace telvato
{
	public partial class CDETxnEngineSP4 : CDETxnEngine
	{
		public delegate void __Delegate_ResizePipWindows(Point p0, ResizeGraphicDirection p1);
		public event __Delegate_ResizePipWindows ResizePipWindows;

		public CDETxnEngineSP4(BaseUnitType eBaseUnit, XTServerHandle pServerHandle)
			: base(eBaseUnit, pServerHandle)
		{
		}

		/// <summary>
		/// Null when the transfer object is not a CDEPrjXferSP4; GetPrjXfer returns the same thing.
		/// </summary>
		public CDEPrjXferSP4 Xfer
		{
			get
			{
				CDEPrjXferSP4 pPrjXfer = m_pXfer as CDEPrjXferSP4;
				return (pPrjXfer);
			}
		}
		/// <summary>
		/// Both transfer-support properties return a constant true for this engine.
		/// </summary>
		public override bool SupportTransferOptions
		{
			get
			{
				bool bStatus = true;
				return (bStatus);
			}
		}
		public override bool SupportTransferPassword
		{
			get
			{
				bool bStatus = true;
				return (bStatus);
			}
		}
		/// <summary>
		/// Reads give 10 when no manager is available, and writes are dropped in that case. Setting
		/// a negative value wraps around when cast to uint.
		/// </summary>
		public unsafe int GridSpacing
		{
			get
			{
				uint uiGrid = 10;
				CDETxnManagerSP4* pTxnManager = GetTxnManager();
				if (pTxnManager != null)
					uiGrid = TxnMgrGetGridSpacing(pTxnManager);
				return ((int)uiGrid);
			}
			set
			{
				CDETxnManagerSP4* pTxnManager = GetTxnManager();
				if (pTxnManager != null)
					TxnMgrSetGridSpacing(pTxnManager, (uint)value);
			}
		}
		public bool CanPasteToCanvas
		{
			get
			{
				bool bPaste = CanPaste();
				return (bPaste);
			}
		}
		/// <summary>
		/// The MRC status and info objects below are also text boxes and differ only in their text
		/// emulation type. The MRC bar queries use the bar-emulation overload, which fixes the
		/// element type to bar.
		/// </summary>
		public bool CanPIPBeAdded
		{
			get
			{
				bool pipAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_BGPIP);
				return (pipAdded);
			}
		}
		public bool CanButtonBeAdded
		{
			get
			{
				bool buttonAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_BUTTON);
				return (buttonAdded);
			}
		}
		public bool CanImageBeAdded
		{
			get
			{

				bool imageAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_GRAPHIC);
				return (imageAdded);
			}
		}
		public bool CanTextBoxBeAdded
		{
			get
			{
				bool textboxAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_TEXTBOX);
				return (textboxAdded);
			}
		}
		public bool CanBarBeAdded
		{
			get
			{
				bool barAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_BAR);
				return (barAdded);
			}
		}
		public bool CanBatteryBeAdded
		{
			get
			{
				bool batteryAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_BATTERY);
				return (batteryAdded);
			}
		}
		public bool CanMRCStatusBeAdded
		{
			get
			{
				bool mrcStatusAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_TEXTBOX, GfxTextMrcEmulationType.GFX_TEXT_MRC_EMULATION_SINGELZONE_STATUSES);
				return (mrcStatusAdded);
			}
		}
		public bool CanMRCInfoBeAdded
		{
			get
			{
				bool mrcInfoAdded = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_TEXTBOX, GfxTextMrcEmulationType.GFX_TEXT_MRC_EMULATION_SINGLEZONE_INFORMATION);
				return (mrcInfoAdded);
			}
		}
		public bool CanMRCBalanceBeAdded
		{
			get
			{
				bool mrcBalanceAdded = CanObjectBeAdded(GfxBarMrcEmulationType.GFX_BAR_MRC_EMULATION_BALANCE);
				return (mrcBalanceAdded);
			}
		}
		public bool CanMRCBassBeAdded
		{
			get
			{

				bool mrcBassAdded = CanObjectBeAdded(GfxBarMrcEmulationType.GFX_BAR_MRC_EMULATION_BASS);
				return (mrcBassAdded);
			}
		}
		public bool CanMRCTrebleBeAdded
		{
			get
			{

				bool mrcTrebleAdded = CanObjectBeAdded(GfxBarMrcEmulationType.GFX_BAR_MRC_EMULATION_TREBLE);
				return (mrcTrebleAdded);
			}
		}
		public bool CanMRCVolumeBeAdded
		{
			get
			{
				bool mrcVolumeAdded = CanObjectBeAdded(GfxBarMrcEmulationType.GFX_BAR_MRC_EMULATION_VOLUME);
				return (mrcVolumeAdded);
			}
		}
		/// <summary>
		/// True exactly when TxnMgrSP4CanAddGTL returns false.
		/// </summary>
		public unsafe bool CanGTLBeAdded
		{
			get
			{
				bool gtlAdded = !TxnMgrSP4CanAddGTL(GetTxnManager());
				return (gtlAdded);
			}
		}

		/// <summary>
		/// A new thread starts only when none exists or the previous one has finished. The method
		/// returns true even when a transfer is still running and nothing new starts.
		/// </summary>
		public bool TransferPasswordOptions(object filename)
		{
			if ((m_pXferThread != null && m_pXferThread.IsAlive == false) || m_pXferThread == null)
			{
				CreateTransferThread(new ThreadStart(TransferPasswordOptionsThread));
			}
			return true;
		}
		public bool TransferOptions(object filename)
		{
			if ((m_pXferThread != null && m_pXferThread.IsAlive == false) || m_pXferThread == null)
			{
				CreateTransferThread(new ThreadStart(TransferOptionsThread));
			}
			return true;
		}
		/// <summary>
		/// Only text, bar and battery GTLs qualify, and only when they are not MRC88 emulations;
		/// null gives false.
		/// </summary>
		public override bool DoesGTLSupportFeedbackDrivers(GUIGTL GTL)
		{
			bool supported = false;
			if (GTL != null)
			{
				if (GTL.GraphicType == GraphicType.TELVATO_GFX_TEXT
					|| GTL.GraphicType == GraphicType.TELVATO_GFX_BAR
					|| GTL.GraphicType == GraphicType.TELVATO_GFX_BATTERY)
				{
					if (!GTL.IsMrc88ObjectEmulation)
					{
						supported = true;
					}
				}
			}
			return supported;
		}
		public override unsafe bool CanProjectTransfer()
		{
			bool bStatus = false;
			CDETxnManagerSP4* pTxnManager = GetTxnManager();
			if (pTxnManager != null)
			{
				bStatus = TxnMgrSP4CanTransferProject(pTxnManager);
			}
			return (bStatus);
		}
		/// <summary>
		/// Builds the current GTL selection from the manager and aligns it only if it is not empty.
		/// </summary>
		public unsafe void AlignGTLs(AlignMentType eType)
		{
			std.GtlAlignmentSet* pGUIGTLArray = CreateGTLSelectionArray((CDETxnManagerBase*)GetTxnManager());
			if (!GUIGTLArrayIsEmpty(pGUIGTLArray))
			{
				AlignGTLs(eType, pGUIGTLArray);
			}
		}
		/// <summary>
		/// Alignment needs at least two selected GTLs: one gives false, two give true. The
		/// selection array is rebuilt on each call.
		/// </summary>
		public unsafe bool CanAlignGTLs()
		{
			bool bCanAlign = false;
			if (GetTxnManager() != null)
			{
				if (GUIGTLArraySize(CreateGTLSelectionArray((CDETxnManagerBase*)GetTxnManager()))>1)
					bCanAlign = true;
			}
			return bCanAlign;
		}
		protected bool CanObjectBeAdded(GfxBarMrcEmulationType eBarEmulation)
		{
			bool bStatus = CanObjectBeAdded((int)GfxElementTypes.GFX_TYPE_BAR, GfxTextMrcEmulationType.GFX_TEXT_MRC_EMULATION_UNKNOWN, eBarEmulation, false);
			return bStatus;

		}
		protected bool CanObjectBeAdded(int gfxType, GfxTextMrcEmulationType eTextEmulation)
		{
			bool bStatus = CanObjectBeAdded(gfxType, eTextEmulation, GfxBarMrcEmulationType.GFX_BAR_MRC_EMULATION_UNKNOWN, false);
			return bStatus;

		}
		protected bool CanObjectBeAdded(int gfxType)
		{
			bool bStatus = CanObjectBeAdded(gfxType, GfxTextMrcEmulationType.GFX_TEXT_MRC_EMULATION_UNKNOWN, GfxBarMrcEmulationType.GFX_BAR_MRC_EMULATION_UNKNOWN, false);
			return bStatus;
		}
		protected CDEPrjXferSP4 GetPrjXfer()
		{
			CDEPrjXferSP4 pPrjXfer = m_pXfer as CDEPrjXferSP4;
			return(pPrjXfer);
		}
		/// <summary>
		/// The base initialization runs first; the password entry page is added only when a handle
		/// was supplied.
		/// </summary>
		unsafe protected override void InitializeInternal(XTHandle * phTelvato)
		{
			base.InitializeInternal(phTelvato);
			if (phTelvato != null)
			{
				AddPasswordEntryPage();
			}
		}

		protected void raise_ResizePipWindows(Point i1, ResizeGraphicDirection i2)
		{
			if (ResizePipWindows != null)
				ResizePipWindows(i1, i2);
		}
	}
}
