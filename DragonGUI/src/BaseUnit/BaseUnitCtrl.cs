/*
 * Shows the graphic objects of a transaction engine as buttons on a Canvas and sends the user's
 * selections, drags, key presses and macro-list edits back to that engine. The engine comes from
 * ClientEngine, and ClientEngine has to be set before Initialize runs. Initialize then subscribes
 * to the engine's events and wires the canvas and the macro-list form. Engine events add, remove,
 * restyle, resize and move buttons. User actions go to the engine first, and then the macro
 * symbols, button images and property forms are refreshed. The selected tier, the mode, the canvas
 * selection collections and the engine's current source GTL are shared by nearly every method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using MinoVel;
using telvato;
using ManagedEnums = telvato.ManagedEnums;
using telvato.marshal;

namespace BaseUnit
{
	public class BaseUnitCtrl : UserControl
	{
		#region Delegates
		#region UpdateProjectOverViewDel
		public delegate void UpdateProjectOverviewDel(GUIPage page, GUIGTL GTL);
		#endregion UpdateProjectOverViewDel
		#region ShowPropertiesForm
		/// <summary>
		/// Raised only through RaiseChangeBaseUnitToolBarEvent, which passes on the caller's own
		/// sender and arguments.
		/// </summary>
		public event EventHandler ChangeBaseUnitToolBar;
		/// <summary>
		/// Takes no arguments, so handlers must read the state they need back from this control,
		/// for example SelectedItem or CurrentPage.
		/// </summary>
		public delegate void ShowPropertiesDel();
		public event ShowPropertiesDel ShowPropertiesEvent;
		/// <summary>
		/// Raised after almost every canvas change: selection, removal, page display and
		/// synchronization.
		/// </summary>
		public event ShowPropertiesDel UpdateGTLPropertiesEvent;
		public event ShowPropertiesDel UpdatePageProperiesEvent;
		#endregion ShowPropertiesForm
		#region GTLSelected
		/// <summary>
		/// Raised at the end of SelectGTL with null event arguments, so handlers must not read e.
		/// </summary>
		public event EventHandler GTLSelected;
		#endregion GTLSelected
		#region PageEventArgs
		/// <summary>
		/// Carries the page that became current and, when it is known, the GTL whose navigation led
		/// to it.
		/// </summary>
		public class PageEventArgs : EventArgs
		{
			#region constructor
			public PageEventArgs(GUIGTL GTL, GUIPage parentPage)
			{
				m_parentPage = parentPage;
				m_parentGTL = GTL;
			}
			/// <summary>
			/// Used for refresh requests, where no owning GTL applies, so ParentGTL stays null.
			/// </summary>
			public PageEventArgs(GUIPage parentPage)
			{
				m_parentPage = parentPage;
				m_parentGTL = null;
			}
			#endregion constructor
			#region member data
			private GUIPage m_parentPage;
			#endregion member data
			#region properties

			public GUIPage ParentPage
			{
				get { return m_parentPage; }
			}
			private GUIGTL m_parentGTL;
			public GUIGTL ParentGTL
			{
				get { return m_parentGTL; }
			}
			#endregion  properties
		}
		#endregion PageEventArgs
		#region PageChanged
		public delegate void PageEventDelegate(object sender, PageEventArgs args);
		/// <summary>
		/// Raised only through RaisePageChangedEvent, which requires an engine and a non-null page.
		/// </summary>
		public event PageEventDelegate PageChangedEvent;
		#endregion PageChanged
		#region RefreshPageEvent
		public event PageEventDelegate RefreshPageEvent;
		/// <summary>
		/// Unlike RaisePageChangedEvent, this raises even when no engine is set, and it never
		/// supplies an owning GTL.
		/// </summary>
		public void RaiseRefreshPageEvent(GUIPage page)
		{
			if (RefreshPageEvent != null)
			{
				RefreshPageEvent(this, new PageEventArgs(page));
			}
		}
		#endregion RefreshPageEvent
		#region GetParentPage
		/// <summary>
		/// The universal page is checked first. Any GTL it does not contain is credited to
		/// CurrentPage, without checking that CurrentPage holds it. The result is null when no
		/// engine is set.
		/// </summary>
		protected GUIPage GetParentPage(GUIGTL GTL)
		{
			GUIPage parentPage = null;

			//determine which page the GTL is contained within
			//check the universal first
			if (UniversalPage != null && UniversalPage.Contains(GTL))
			{
				parentPage = UniversalPage;
			}
			else
			{
				parentPage = CurrentPage;
			}
			return (parentPage);
		}
		#endregion GetParentPage
		#endregion Delegates

		#region properties

		#region PreferredDockStyle
		public virtual DockStyle PreferredDockStyle
		{
			get { return (DockStyle.Fill); }
		}
		#endregion PreferredDockStyle
		#region BaseUnitName
		/// <summary>
		/// OnUpdateProjectName adds this name to the control's text only when it is not empty, so
		/// the base class shows only the file name.
		/// </summary>
		protected virtual string BaseUnitName
		{
			get { return (String.Empty); }
		}
		#endregion BaseUnitName
		#region MuteRelayEnabled
		public virtual bool MuteRelayEnabled
		{ get { return (false); } }
		#endregion MuteRelayEnabled
		#region StatusStrip
		/// <summary>
		/// Write-only. It must be set before Initialize, because InitializeInternal adds the memory
		/// label only to a status strip that already exists.
		/// </summary>
		public virtual StatusStrip StatusStrip
		{
			set { statusBar = value; }
		}
		#endregion StatusStrip
		#region GTLContextMenu
		/// <summary>
		/// Canvas_GraphicMouseDown assigns this to the canvas on every right click. The base
		/// returns null and ignores writes, so in the base class a right click clears the canvas
		/// context menu.
		/// </summary>
		public virtual ContextMenuStrip GTLContextMenu
		{
			get { return null; }
			set { }//do nothing
		}
		#endregion GTLContextMenu
		#region LockCanvas
		public virtual bool LockCanvas
		{
			// Passes straight through to the canvas, which InitializeComponent creates with
			// LockCanvas set to true.
			get { return (Canvas.LockCanvas); }
			set { Canvas.LockCanvas = value; }
		}
		#endregion LockCanvas
		#region DrawMacroSymbol
		public virtual bool DrawMacroSymbol
		{
			get { return (Canvas.DrawMacroSymbol); }
			set { Canvas.DrawMacroSymbol = value; }
		}
		#endregion DrawMacroSymbol
		#region AllowDropOnCanvas
		/// <summary>
		/// Read only once, in InitializeCanvas. Changing the result afterwards neither attaches nor
		/// detaches the drag handlers.
		/// </summary>
		protected virtual bool AllowDropOnCanvas
		{
			get { return (false); }
		}
		#endregion AllowDropOnCanvas
		#region OptionsCtrl
		public virtual BaseOptions OptionsCtrl
		{
			get { return (null); }
		}
		#endregion OptionsCtrl
		#region TxnEngine
		/// <summary>
		/// Fetched from m_clientEngine on every access rather than cached, so it becomes null as
		/// soon as ClientEngine is cleared or Dispose runs.
		/// </summary>
		protected virtual CBaseTxnEngine TxnEngine
		{
			get
			{
				CBaseTxnEngine txnEngine = null;
				if (m_clientEngine != null)
				{
					txnEngine = m_clientEngine.TxnEngine;
				}
				return (txnEngine);
			}
		}
		#endregion TxnEngine
		#region ClientEngine
		/// <summary>
		/// Setting this after Initialize does not subscribe to the new engine's events, because
		/// that happens only in InitializeTxnEngine.
		/// </summary>
		public CDEGlobalEngine ClientEngine
		{
			get { return (m_clientEngine); }
			set { m_clientEngine = value; }
		}
		#endregion ClientEngine
		#region Tier
		/// <summary>
		/// the tier property represents the physical tier displayed on the BU base or zone card
		/// </summary>
		public virtual uint Tier
		{
			get { return (m_tier); }
			// Order matters. Macro flags are recomputed for the new tier without a repaint, the
			// engine learns the tier, the macro list is refreshed, and one repaint finally shows
			// the re-picked images. Assigning the current value does nothing.
			set
			{
				if (value != (m_tier))
				{
					m_tier = value;
					UpdateMacroSymbols(m_tier, false);
					if (TxnEngine != null)
						TxnEngine.Tier = m_tier;
					UpdateMacroDisplay(TxnEngine);
					UpdateGraphicStateOnCanvas(true);
				}
			}
		}
		#endregion Tier
		/// <summary>
		/// This and the next two properties read straight through to the engine and return null
		/// when no engine is set.
		/// </summary>
		public telvato.marshal.GUIPage UniversalPage
		{
			get
			{
				GUIPage page = null;
				if (TxnEngine != null)
				{
					page = TxnEngine.UniversalPage;
				}
				return (page);
			}
		}

		public telvato.marshal.GUIPage CurrentPage
		{
			get
			{
				GUIPage page = null;
				if (TxnEngine != null)
				{
					page = TxnEngine.CurrentPage;
				}
				return (page);
			}
		}
		public telvato.marshal.GUIGTL CurrentSource
		{
			get
			{
				GUIGTL gtl = null;
				if (TxnEngine != null)
				{
					gtl = TxnEngine.CurrentSourceGTL;
				}
				return (gtl);
			}
		}

		#region Canvas
		public Canvas Canvas
		{
			get { return (m_canvas); }
		}
		#endregion Canvas
		#region PreviewImage
		/// <summary>
		/// The getter returns null without an engine, and the setter is silently ignored without
		/// one.
		/// </summary>
		public Bitmap PreviewImage
		{
			get
			{
				if (TxnEngine == null)
					return (null);
				return (TxnEngine.Preview);
			}
			set
			{
				if (TxnEngine != null)
					TxnEngine.Preview = value;
			}
		}
		#endregion PreviewImage
		#region DockableForms
		/// <summary>
		/// Builds a new list on every call. Its only entry is null before CreateCommandListForm has
		/// run or after Dispose.
		/// </summary>
		public virtual System.Collections.ArrayList DockableForms
		{
			get
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList() { m_frmMacroList };
				return (list);
			}
		}
		#endregion DockableForms
		#region NavigateAfterSelectedGTL
		/// <summary>
		/// SelectGTL uses this as its navigate flag. In the base class only source GTLs navigate
		/// when clicked.
		/// </summary>
		public virtual bool NavigateAfterSelectedGTL(GUIGTL GTL)
		{
			bool bRet = false;
			if (GTL != null && GTL.IsSource)
				bRet = true;
			return (bRet);
		}
		#endregion NavigateAfterSelectedGTL
		#region SelectedItem
		/// <summary>
		/// Reads the canvas selection at call time. It is null when nothing is selected or the
		/// graphic's Tag is not a GUIBase, so handlers that read it twice can see different values
		/// if the selection changes in between.
		/// </summary>
		public virtual GUIBase SelectedItem
		{
			get
			{
				GUIBase item = null;
				if (Canvas.SelectedObject != null)
				{
					item = Canvas.SelectedObject.Tag as GUIBase;
				}
				return (item);
			}
		}
		#endregion SelectedItem

		#region BarHeights
		/// <summary>
		/// Height kept for bars above the canvas. SetClientSize, CenterControl and OnResize all add
		/// or subtract it, so overrides must return the same value each time.
		/// </summary>
		protected virtual int BarHeights
		{
			get { return (0); }
		}
		#endregion BarHeights

		#endregion properties

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Created by CreateCommandListForm, and disposed and cleared by Dispose.
		/// </summary>
		protected FrmMacro m_frmMacroList;
		protected Point pasteAt;
		protected MinoVel.Canvas m_canvas;
		protected System.Windows.Forms.StatusStrip statusBar;
		protected CDEGlobalEngine m_clientEngine;
		/// <summary>
		/// Only stored while an engine is present. When it is PLAY, left clicks on items also test
		/// their macro.
		/// </summary>
		protected ManagedEnums.BaseUnitModeType m_baseUnitModeType;
		protected bool m_dispToolbar = true;
		/// <summary>
		/// Created with the control so UpdateMemoryCount always has a label. It becomes visible
		/// only if a status strip was set before initialization.
		/// </summary>
		protected ToolStripLabel sbpMemory = new ToolStripLabel();
		/// <summary>
		/// Starts at 1. GetGraphicIndex reads this field directly, and tier 2 is the only value
		/// that picks the third button image.
		/// </summary>
		protected uint m_tier = 1;

		#region BaseUnitCtrl constructor
		public BaseUnitCtrl()
		{
			InitializeComponent();
		}
		#endregion BaseUnitCtrl constructor

		#region InitializeToolbar
		/// <summary>
		/// Overridable hook. InitializeInternal calls it before any engine or canvas wiring.
		/// </summary>
		protected virtual void InitializeToolbar()
		{
			return;
		}
		#endregion InitializeToolbar
		#region ShowPropertiesForm
		protected void ShowPropertiesForm()
		{
			if (ShowPropertiesEvent != null)
			{
				ShowPropertiesEvent();
			}
		}
		#endregion ShowPropertiesForm
		#region UpdateGTLPropertiesForm
		protected void UpdateGTLPropertiesForm()
		{
			if (UpdateGTLPropertiesEvent != null)
			{
				UpdateGTLPropertiesEvent();
			}
		}
		#endregion UpdateGTLPropertiesForm
		#region UpdatePageProperiesForm
		protected void UpdatePageProperiesForm()
		{
			if (UpdatePageProperiesEvent != null)
			{
				UpdatePageProperiesEvent();
			}
		}
		#endregion UpdatePageProperiesForm
		#region m_baseUnit_UpdateStatusBar
		/// <summary>
		/// Ignores all three arguments and only re-applies the engine's project name to the
		/// control's text.
		/// </summary>
		private void m_baseUnit_UpdateStatusBar(string baseUnit, string GTLType, System.Drawing.Point topLeft)
		{
			if (TxnEngine != null)
			{
				m_txnEngine_UpdateProjectName(TxnEngine.ProjectName);
			}
		}
		#endregion m_baseUnit_UpdateStatusBar

		#region AddCommands
		/// <summary>
		/// Each command is appended to the selected item's macro for the current tier, because a
		/// null destination is passed. InsertCommand refreshes the macro symbol after each insert
		/// that succeeds. A null or empty command list does nothing.
		/// </summary>
		public void AddCommands(object sender, AddCommandsEventArgs e)
		{
			if (SelectedItem != null && TxnEngine != null && e != null && e.CommandList != null && e.CommandList.Count > 0)
			{
				foreach (GUICommand source in e.CommandList)
				{
					InsertCommand(SelectedItem, Tier, source, null);
				}
			}
		}
		#endregion AddCommands
		#region UpdateMemoryCount
		/// <summary>
		/// Lets txnEngine_OnCalculateMemory queue UpdateMemoryCount onto the UI thread.
		/// </summary>
		private delegate void UpdateStatusBarMemory(GUIMemoryCount memCount);
		/// <summary>
		/// Runs on the UI thread. A count of 12 used out of 64 shows as "Memory: 12 of 64".
		/// </summary>
		protected virtual void UpdateMemoryCount(GUIMemoryCount memCount)
		{
			if (sbpMemory != null)
			{
				sbpMemory.Text = "Memory: " + memCount.TotalMemCount + " of " + memCount.TotalMemCapacity;
			}
		}
		#endregion

		#region SetClientSize
		/// <summary>
		/// The control takes the canvas size plus the bar height. A canvas of 89x85 with BarHeights
		/// of 25 gives a client size of 89x110.
		/// </summary>
		public virtual void SetClientSize()
		{
			Size newSize = this.Canvas.ClientSize;
			newSize.Height += BarHeights;
			this.ClientSize = newSize;
		}
		#endregion SetClientSize

		#region TransferProject
		/// <summary>
		/// The filename argument is not used. True only means an engine existed and the transfer
		/// was started; it says nothing about whether the transfer succeeded.
		/// </summary>
		public bool TransferProject(object filename)
		{
			bool bRet = false;
			if (TxnEngine != null)
			{
				TxnEngine.TransferProject();
				bRet = true;
			}
			return (bRet);
		}
		#endregion TransferProject

		#region ItemsClickEventHandler
		/// <summary>
		/// The engine gets the new selection before the macro list is refreshed, so the list shows
		/// the items just clicked. In PLAY mode a left click tests the macro of the selected item
		/// at the current tier. The test also runs when there are no mouse arguments, as for
		/// keyboard or programmatic selection.
		/// </summary>
		protected void ItemsClickEventHandler(object sender, GUICommon.ItemClickEventArgs args)
		{
			if (TxnEngine != null && args != null)
			{
				TxnEngine.UpdateSelectedItems(args.Items, args.ItemsType);
				UpdateMacroDisplay(TxnEngine);
				if (args.MouseArgs == null || args.MouseArgs.Button == MouseButtons.Left)
				{
					if (m_baseUnitModeType == ManagedEnums.BaseUnitModeType.PLAY)
					{
						TxnEngine.TestMacro(SelectedItem, Tier);
					}
				}
			}
		}
		#endregion ItemsClickEventHandler
		#region InitializeTxnEngine
		/// <summary>
		/// Handlers are added, not replaced, so a second call would make each engine event fire
		/// these handlers twice. Nothing is subscribed when no engine is set yet.
		/// </summary>
		protected virtual void InitializeTxnEngine()
		{
			if (TxnEngine != null)
			{
				TxnEngine.OnUpdateGTLDisplay += new UpdateGTLsDisplayHandler(TxnEngine_OnUpdateGTLDisplay);
				TxnEngine.OnRemoveGTLsEvent += new UpdateGTLsDisplayHandler(TxnEngine_OnRemoveGTLsEvent);
				TxnEngine.OnDisplayBackground += new UpdateGTLsDisplayHandler(m_txnEngine_OnDisplayBackground);
				TxnEngine.OnSetCanvasRect += new SetCanvasRectHandler(m_txnEngine_OnSetCanvasRect);
				TxnEngine.OnGTLPropertiesChange += new UpdateGTLsDisplayHandler(txnEngine_OnGTLPropertiesChange);
				TxnEngine.OnCalculateMemory += new CalculateMemoryHandler(txnEngine_OnCalculateMemory);
				TxnEngine.OnPasteError += new ShowMessageHandler(txnEngine_OnPasteError);
				TxnEngine.OnUpdateProjectName += new ShowMessageHandler(m_txnEngine_UpdateProjectName);
				TxnEngine.OnMoveGraphics += new MoveGraphicsHandler(m_txnEngine_OnMoveGraphics);
			}
		}
		/// <summary>
		/// GTLs without a button on the canvas are skipped. Graphics leave the selection before the
		/// main collection, so no removed button stays selected. A null or empty list does nothing.
		/// </summary>
		void TxnEngine_OnRemoveGTLsEvent(object sender, UpdateGTLDisplayArgs args)
		{
			if ((args != null) && (args.GTLList != null) && (args.GTLList.Count > 0))
			{
				GraphicCollection RemoveList = new GraphicCollection();
				foreach (GUIGTL GTL in args.GTLList)
				{
					Graphic g = FindGraphic(Canvas.GraphicCollection, GTL);
					if (g != null)
					{
						RemoveList.Add(g);
					}
				}
				Canvas.RemoveGraphics(Canvas.SelectedGraphicCollection, RemoveList);
				Canvas.RemoveGraphics(Canvas.GraphicCollection, RemoveList);
				UpdateGraphicStateOnCanvas(false);
				Canvas.Refresh();
				UpdateGTLPropertiesForm();
			}
		}
		protected void RaisePageChangedEvent(GUIGTL pageOwner, GUIPage page)
		{
			if (PageChangedEvent != null && TxnEngine != null && page != null)
			{
				PageChangedEvent(this, new PageEventArgs(pageOwner, page));
			}
		}
		/// <summary>
		/// A new page clears both collections first. DisplayGTL skips any GTL that already has a
		/// button, so buttons from the old page would otherwise stay. After a new page, the
		/// selection is synchronized with the engine without a repaint, and one Refresh covers
		/// everything.
		/// </summary>
		private void TxnEngine_OnUpdateGTLDisplay(object sender, UpdateGTLDisplayArgs args)
		{
			if (args.IsNewPage)
			{
				Canvas.SelectedGraphicCollection.Clear();
				Canvas.GraphicCollection.Clear();
			}
			// A null background keeps the current image, unlike m_txnEngine_OnDisplayBackground,
			// which can clear it.
			if (args.Background != null)
				Canvas.DropBackgroundImage = args.Background as Image;
			DisplayGTLS(args.GTLList);
			if (args.IsNewPage)
			{
				SynchronizeStateWithServer(false);
			}
			Canvas.Refresh();
			UpdateGTLPropertiesForm();
		}
		#endregion InitializeTxnEngine
		#region UpdateMacroSymbol
		/// <summary>
		/// The hasMacro flag follows the item's commands at the current tier. The canvas is
		/// invalidated, with its children, even when the item has no button.
		/// </summary>
		public virtual void UpdateMacroSymbol(GUIBase item)
		{
			Graphic g = FindGraphic(Canvas.GraphicCollection, item);
			if (g != null)
			{
				g.set_Behavior(Graphic.GraphicBehaviorFlags.hasMacro, item.GetHasCommands(Tier, true));
			}
			Canvas.Invalidate(true);
		}
		#endregion UpdateMacroSymbol
		#region UpdateMacroSymbols
		/// <summary>
		/// Takes the tier as a parameter because the Tier setter calls it with the new value. Only
		/// graphics tagged with a GUIGTL are updated, and nothing happens without an engine or with
		/// an empty canvas.
		/// </summary>
		protected void UpdateMacroSymbols(uint tier, bool refresh)
		{
			if (TxnEngine != null)
			{
				GraphicCollection collection = Canvas.GraphicCollection;
				if ((collection != null) && (collection.Count > 0))
				{
					GUIGTL gtl = null;
					foreach (Graphic g in collection)
					{
						gtl = g.Tag as GUIGTL;
						if (gtl != null)
							g.set_Behavior(Graphic.GraphicBehaviorFlags.hasMacro, gtl.GetHasCommands(tier, true));
					}
					if (refresh)
						Canvas.Invalidate(true);
				}
			}
		}
		#endregion UpdateMacroSymbols

		#region Initialize
		public virtual void Initialize()
		{
			InitializeInternal();
		}
		/// <summary>
		/// Order matters here. Engine events are subscribed before post-load work and before the
		/// initial page is shown, so the display, background and canvas-rectangle events reach
		/// handlers that are already wired. The canvas is centered before its anchor is cleared so
		/// resizing doesn't drag it.
		/// </summary>
		protected void InitializeInternal()
		{
			if (statusBar != null)
				statusBar.Items.Add(sbpMemory);

			InitializeToolbar();
			InitializeTxnEngine();
			InitializeCanvas();
			InitializePostPrjLoad();
			CenterControl(Canvas);
			Canvas.Anchor = AnchorStyles.None;
			CreateCommandListForm();
			DisplayInitialPage();
		}
		/// <summary>
		/// Background is cast with as, so a value that is not an Image clears the background.
		/// </summary>
		protected virtual void m_txnEngine_OnDisplayBackground(object sender, UpdateGTLDisplayArgs args)
		{
			if (args != null)
			{
				Canvas.DropBackgroundImage = args.Background as Image;
				Canvas.Refresh();
			}
		}
		#endregion Initialize
		#region InitializeCanvas
		/// <summary>
		/// The canvas is parented to this control before events are attached. Drag handlers are
		/// added only when AllowDropOnCanvas is true at this moment.
		/// </summary>
		protected virtual void InitializeCanvas()
		{
			if (Canvas != null)
			{
				Canvas.Parent = this;
				Canvas.GraphicMouseDown += new Canvas.GraphicMouseEventHandler(Canvas_GraphicMouseDown);
				Canvas.ProcessDialogKeyEvent += new Canvas.ProcessDialogKeyHandler(Canvas_ProcessDialogKeyEvent);
				Canvas.CanvasMouseDown += new Canvas.CanvasMouseDownHandler(Canvas_CanvasMouseDown);
				Canvas.KeyDown += new KeyEventHandler(Canvas_KeyDown);
				Canvas.AutoScroll = false;
				Canvas.DrawBorders = false;
				Canvas.BringToFront();
				if (AllowDropOnCanvas)
				{
					Canvas.DragOver += new DragEventHandler(Canvas_DragOver);
					Canvas.DragDrop += new DragEventHandler(Canvas_DragDrop);
					Canvas.AllowDrop = true;
				}
			}
		}
		#endregion InitializeCanvas
		#region UpdateMacroDisplay
		/// <summary>
		/// With nothing selected the engine is asked to refresh for a null item. The macro list
		/// itself is refreshed by the engine, not by this control.
		/// </summary>
		public virtual void UpdateMacroDisplay(CBaseTxnEngine txnEngine)
		{
			if (txnEngine != null)
			{
				GUIBase item = SelectedItem;
				txnEngine.RefreshMacroDisplay(item, Tier);
			}
		}
		#endregion UpdateMacroDisplay
		#region Canvas_Keys
		/// <summary>
		/// Overridable hook for clicks on empty canvas. The base does nothing and returns true.
		/// </summary>
		protected virtual bool Canvas_CanvasMouseDown(object sender, MouseEventArgs e)
		{
			return (true);
		}
		/// <summary>
		/// Ctrl must be the only modifier for copy and paste. Ctrl+Delete falls into the switch
		/// default and does nothing, while Delete with no modifier or other modifiers runs Delete.
		/// </summary>
		private void Canvas_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Modifiers == Keys.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.C:
						CopyMacro(TxnEngine, SelectedItem);
						break;
					case Keys.V:
						PasteMacro(TxnEngine, SelectedItem);
						break;
					default:
						break;
				}
			}
			else if (e.KeyCode == Keys.Delete)
			{
				Delete();
			}
		}
		#endregion Canvas_Keys
		#region DragEventHandlers
		/// <summary>
		/// Each of these three helpers returns null when the drag data is missing or is not of the
		/// requested type.
		/// </summary>
		private List<GUIBCICommand> GetCommandListFromDragArgs(DragEventArgs e)
		{
			List<GUIBCICommand> list = null;
			if (e != null && e.Data != null && e.Data.GetDataPresent(typeof(List<GUIBCICommand>)))
			{
				list = e.Data.GetData(typeof(List<GUIBCICommand>)) as List<GUIBCICommand>;
			}
			return (list);
		}
		private FenvoDor.CImageThumb GetImageFromDragArgs(DragEventArgs e)
		{
			FenvoDor.CImageThumb img = null;
			if (e != null && e.Data != null && e.Data.GetDataPresent(typeof(FenvoDor.CImageThumb)))
			{
				img = e.Data.GetData(typeof(FenvoDor.CImageThumb)) as FenvoDor.CImageThumb;
			}
			return (img);
		}
		private GUIPage GetPageFromDragArgs(DragEventArgs e)
		{
			GUIPage page = null;
			if (e != null && e.Data != null && e.Data.GetDataPresent(typeof(GUIPage)))
			{
				page = e.Data.GetData(typeof(GUIPage)) as GUIPage;
			}
			return (page);
		}
		/// <summary>
		/// Overridable. The base refuses image drags, so images can be dropped only where a derived
		/// class allows them.
		/// </summary>
		protected virtual DragDropEffects GetAllowImageDragOnCanvas(FenvoDor.CImageThumb img, Point topLeft)
		{
			DragDropEffects compatible = DragDropEffects.None;
			return (compatible);
		}
		protected virtual DragDropEffects GetAllowPageDragOnCanvas(GUIPage page, Point topLeft)
		{
			DragDropEffects compatible = DragDropEffects.None;
			return (compatible);
		}
		/// <summary>
		/// The effect is reset to None before each test, so anything unrecognized is refused. The
		/// checks run in order: image, then command list, then page. Images are allowed only inside
		/// WorkRect, while command lists are accepted anywhere on the canvas.
		/// </summary>
		void Canvas_DragOver(object sender, DragEventArgs e)
		{
			if (e != null && e.Data != null)
			{
				e.Effect = DragDropEffects.None;
				Point point = Canvas.PointToClient(new Point(e.X, e.Y));
				if (e.Data.GetDataPresent(typeof(FenvoDor.CImageThumb)))
				{
					FenvoDor.CImageThumb img = GetImageFromDragArgs(e);
					if (Canvas.WorkRect.Contains(point))
					{
						e.Effect = GetAllowImageDragOnCanvas(img, point);
					}
				}
				else if (e.Data.GetDataPresent(typeof(List<GUIBCICommand>)))
				{
					e.Effect = DragDropEffects.Copy;
				}
				else if (e.Data.GetDataPresent(typeof(GUIPage)))
				{
					GUIPage page = GetPageFromDragArgs(e);
					if (page != null)
					{
						e.Effect = GetAllowPageDragOnCanvas(page, point);
					}
				}
			}
		}
		/// <summary>
		/// The drop point is converted from screen to canvas coordinates, and g is whatever graphic
		/// lies under it, possibly null. An image's first frame sets the size used to keep the drop
		/// inside the work area.
		/// </summary>
		void Canvas_DragDrop(object sender, DragEventArgs e)
		{
			if (e != null && e.Data != null)
			{
				Point point = Canvas.PointToClient(new Point(e.X, e.Y));
				Graphic g = Canvas.GetGraphicAtPoint(point);
				if (e.Data.GetDataPresent(typeof(FenvoDor.CImageThumb)))
				{
					FenvoDor.CImageThumb img = GetImageFromDragArgs(e);
					if (img != null)
					{
						Bitmap bitmap = img.GetBitmap(0);
						AdjustCoordinates(bitmap.Size, Canvas.WorkRect, ref point);
						ImageDroppedOnCanvas(img, point, g);
					}
				}
				else if (e.Data.GetDataPresent(typeof(List<GUIBCICommand>)))
				{
					CommandListDroppedOnCanvas(GetCommandListFromDragArgs(e));
				}
				else if (e.Data.GetDataPresent(typeof(GUIPage)))
				{
					GUIPage page = GetPageFromDragArgs(e);
					if (page != null)
					{
						PageDroppedOnCanvas(page, point, g);
					}
				}
			}
		}
		/// <summary>
		/// Works only when the engine is a CDETxnEngine and silently does nothing otherwise.
		/// Symbols are refreshed only when something was inserted, but the macro list is refreshed
		/// either way.
		/// </summary>
		protected void CommandListDroppedOnCanvas(List<GUIBCICommand> list)
		{
			CDETxnEngine txnEngine = TxnEngine as CDETxnEngine;
			if (txnEngine != null)
			{
				uint inserts = txnEngine.AutoFillCurrentPage(list);
				if (inserts > 0)
				{
					UpdateMacroSymbols(Tier, true);
					MessageBox.Show(ParentForm, inserts.ToString() + " insertions were made.", "Auto Fill", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(ParentForm, "No insertions were made.", "Auto Fill", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				UpdateMacroDisplay(txnEngine);
			}
		}
		/// <summary>
		/// Hooks for derived classes. The base ignores dropped images and pages.
		/// </summary>
		protected virtual void ImageDroppedOnCanvas(FenvoDor.CImageThumb imgData, Point topLeft, Graphic g)
		{
		}
		protected virtual void PageDroppedOnCanvas(GUIPage page, Point topLeft, Graphic g)
		{
		}
		#endregion DragEventHandlers
		#region AdjustCoordinates
		/// <summary>
		/// Moves the drop point so the image fits, using the rectangle's height and width. With
		/// WorkRect (0,0,89,85), a 30x20 image dropped at (70,80) overflows both ways, so Y becomes
		/// 85-20=65 and X becomes 89-30=59. An image larger than the rectangle is clamped to 0.
		/// </summary>
		private void AdjustCoordinates(Size bmSize, Rectangle workRect, ref Point dropLoc)
		{
			if (bmSize.Height + dropLoc.Y > workRect.Bottom)
			{
				dropLoc.Y = workRect.Height - bmSize.Height;
				if (dropLoc.Y < 0)
					dropLoc.Y = 0;
			}
			if (bmSize.Width + dropLoc.X > workRect.Right)
			{
				dropLoc.X = workRect.Width - bmSize.Width;
				if (dropLoc.X < 0)
					dropLoc.X = 0;
			}
		}
		#endregion AdjustCoordinates
		#region CenterControl
		/// <summary>
		/// Centers horizontally and centers vertically within the area below the bars, using
		/// integer division. A 275x234 control with an 89x85 canvas and no bars gives (93,74). With
		/// BarHeights 20 it gives (93,(234-20-85)/2+20)=(93,84). Passing the control itself is
		/// ignored.
		/// </summary>
		protected void CenterControl(Control ctrl)
		{
			if (ctrl != null)
			{
				if (ctrl != this)
				{
					Point location = new Point();
					location.X = (Width - ctrl.Width) / 2;
					location.Y = (Height - BarHeights - ctrl.Height) / 2 + BarHeights;
					ctrl.Location = location;
				}
			}
		}
		#endregion CenterControl
		#region UpdateCommandListControl
		/// <summary>
		/// Overridable factory. The base list shares this control's ClientEngine.
		/// </summary>
		protected virtual BaseMacroList CreateCommandListControl()
		{
			BaseMacroList list = new BaseMacroList()
			{
				ClientEngine = ClientEngine
			};
			return (list);
		}
		#endregion UpdateCommandListControl
		#region BaseUnitMode
		/// <summary>
		/// Write-only. The value is dropped when no engine is set, so the mode must be set after
		/// ClientEngine.
		/// </summary>
		public ManagedEnums.BaseUnitModeType BaseUnitMode
		{
			set
			{
				if (TxnEngine != null)
				{
					m_baseUnitModeType = value;
				}
			}
		}
		#endregion BaseUnitMode
		#region CreateCommandListForm
		/// <summary>
		/// The list control is wrapped in the form before its events are subscribed. Every
		/// macro-list edit is routed back through the handlers below, which check with the engine
		/// using SelectedItem and Tier.
		/// </summary>
		protected virtual void CreateCommandListForm()
		{
			BaseMacroList ctrl = CreateCommandListControl();
			m_frmMacroList = new FrmMacro(ctrl);
			ctrl.InternalCommandDropEvent += new BaseMacroList.Delegate_InternalCommandDropped(MacroList_InternalCommandDropEvent);
			ctrl.ExternalCommandDropEvent += new BaseMacroList.Delegate_ExternalCommandDropped(MacroList_ExternalCommandDropEvent);
			ctrl.InternalCommandMoving += new BaseMacroList.Delegate_InternalCommandMoving(MacroList_InternalCommandMoving);
			ctrl.ExternalCommandMoving += new BaseMacroList.Delegate_ExternalCommandMoving(MacroList_ExternalCommandMoving);
			ctrl.CommandMoveStartEvent += new BaseMacroList.Delegate_CommandMove(MacroList_CommandMoveStartEvent);
			ctrl.DelayCommandDropEvent += new BaseMacroList.Delegate_DelayCommandDropped(MacroList_DelayCommandDropEvent);
			ctrl.DelayCommandMovingEvent += new BaseMacroList.Delegate_DelayCommandMoving(MacroList_DelayCommandMovingEvent);
			ctrl.CanCommandBeDeletedEvent += new CanCommandBeDeletedDelegate(MacroList_CanCommandBeDeletedEvent);
			ctrl.DeleteCommandsEvent += new DeleteCommandsEventDelegate(MacroList_DeleteCommandsEvent);
			ctrl.UpdateMacroDisplayEvent += new EventHandler(MacroList_UpdateMacroDisplayEvent);
		}
		void MacroList_UpdateMacroDisplayEvent(object sender, EventArgs e)
		{
			UpdateMacroDisplay(TxnEngine);
		}
		/// <summary>
		/// Each command is deleted at the current tier, and the selected item's symbol is updated
		/// once at the end. An empty list does nothing.
		/// </summary>
		void MacroList_DeleteCommandsEvent(object sender, DeleteCommandsEventArgs e)
		{
			if (TxnEngine != null && SelectedItem != null && e != null && e.MacroCommandList != null && e.MacroCommandList.Count > 0)
			{
				foreach (GUIMacroCommand macroCommand in e.MacroCommandList)
				{
					TxnEngine.DeleteCommand(SelectedItem, Tier, macroCommand);
				}
				UpdateMacroSymbol(SelectedItem);
			}
		}
		/// <summary>
		/// When no engine or selection exists, e.Delete keeps whatever value the list set.
		/// </summary>
		void MacroList_CanCommandBeDeletedEvent(object sender, CanCommandBeDeletedArgs e)
		{
			if (TxnEngine != null && SelectedItem != null && e != null)
			{
				e.Delete = TxnEngine.CanCommandBeDeleted(SelectedItem, Tier, e.MacroCommand);
			}
		}
		/// <summary>
		/// Cancel starts as true, so the move is refused without an engine. The delay command is
		/// built only to ask the same question as an external insert, then freed because it is
		/// never inserted.
		/// </summary>
		void MacroList_DelayCommandMovingEvent(object sender, GUIMacroCommand dest, decimal delayValue, ref bool cancel)
		{
			cancel = true;
			if (TxnEngine != null)
			{
				GUICommand source = TxnEngine.CreateDelayCommand(delayValue);
				MacroList_ExternalCommandMoving(sender, source, dest, ref cancel);
				source.FreeNativeObject();
			}
		}
		/// <summary>
		/// The delay command is built and inserted at dest for the current selection and tier.
		/// InsertCommand refuses it when nothing is selected.
		/// </summary>
		void MacroList_DelayCommandDropEvent(object sender, GUIMacroCommand dest, decimal delayValue)
		{
			if (TxnEngine != null)
			{
				GUICommand source = TxnEngine.CreateDelayCommand(delayValue);
				InsertCommand(SelectedItem, Tier, source, dest);
			}
		}
		#endregion CreateCommandListForm
		#region Dispose
		/// <summary>
		/// Releases the macro form and clears the engine reference, but does not dispose the engine
		/// itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_frmMacroList != null)
				{
					m_frmMacroList.Dispose();
					m_frmMacroList = null;
				}
				m_clientEngine = null;
			}
			base.Dispose(disposing);
		}
		#endregion Dispose
		#region InitializeComponent
		/// <summary>
		/// The canvas starts at 89x85 with a matching work rectangle, locked. The Load handler is
		/// wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_canvas = new MinoVel.Canvas();

			this.SuspendLayout();
			//
			// Canvas
			// 
			this.m_canvas.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.m_canvas.BackColor = System.Drawing.SystemColors.Control;
			this.m_canvas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_canvas.BorderColor = System.Drawing.Color.DarkMagenta;
			this.m_canvas.DropBackgroundImage = null;
			this.m_canvas.GridPenColor = System.Drawing.Color.Black;
			this.m_canvas.GridSpacing = new System.Drawing.Size(10, 10);
			this.m_canvas.Location = new System.Drawing.Point(93, 75);
			this.m_canvas.LockCanvas = true;
			this.m_canvas.Name = "m_canvas";
			this.m_canvas.Size = new System.Drawing.Size(89, 85);
			this.m_canvas.TabIndex = 5;
			this.m_canvas.WorkRect = new System.Drawing.Rectangle(0, 0, 89, 85);
			// 
			// BaseUnitCtrl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.m_canvas);
			this.Name = "BaseUnitCtrl";
			this.Size = new System.Drawing.Size(275, 234);
			this.Load += new System.EventHandler(this.BaseUnitCtrl_Load);
			this.ResumeLayout(false);
		}
		#endregion InitializeComponent
		#region DisplayGTLS
		/// <summary>
		/// A GTL whose first graphic has no image is not shown on the current page and tier, so it
		/// gets no button.
		/// </summary>
		private void DisplayGTLS(List<GUIGTL> GTLs)
		{
			//only add if we have a state1 graphic image, indicates is visible on current page and tier
			GUIGraphic state1Image;
			foreach (GUIGTL GTL in GTLs)
			{
				state1Image = GTL.GetGraphic(0);
				if (state1Image != null && state1Image.Image != null)
				{
					DisplayGTL(GTL);
				}
			}
		}
		/// <summary>
		/// Changes the bitmaps in place, turning white transparent for all formats except PNG,
		/// which keeps its own alpha. Every element must be a Bitmap, because the loop casts each
		/// one.
		/// </summary>
		protected void MakeBmpTransparent(List<Image> bmpList)
		{
			ImageFormat format;
			foreach (Bitmap bmp in bmpList)
			{
				format = bmp.RawFormat;
				if (format.Guid != ImageFormat.Png.Guid)
				{
					bmp.MakeTransparent(Color.White);
				}				
			}
		}
		/// <summary>
		/// Returns null when GTL is null, already has a button, or supplies no images. The button
		/// copies the GTL's position and behaviour flags, shows image 0 first, and keeps the GTL in
		/// Tag. FindGraphic, SelectedItem and every canvas update depend on that Tag.
		/// </summary>
		protected GraphicButton DisplayGTL(GUIGTL GTL)
		{
			GraphicButton button = null;

			if (GTL != null)
			{
				if ((FindGraphic(Canvas.GraphicCollection, GTL) == null))
				{
					//only add if we don't alreay have one on screen
					List<Image> bmpList = GTL.GetBmpList();
					if (ButtonsTransparent)
					{
						MakeBmpTransparent(bmpList);
					}
					if (bmpList != null && bmpList.Count > 0)
					{
						button = new GraphicButton();
						Point topLeft = GTL.get_TopLeft(true);
						button.X = topLeft.X;
						button.Y = topLeft.Y;
						button.AutoSize = true;
						button.set_Behavior(Graphic.GraphicBehaviorFlags.invisible, GTL.IsInvisible);
						button.set_Behavior(Graphic.GraphicBehaviorFlags.resizable, GTL.IsResizable);
						button.set_Behavior(Graphic.GraphicBehaviorFlags.moveable, GTL.CanMoveByDragging);
                        button.set_Behavior(Graphic.GraphicBehaviorFlags.staticItem, GTL.IsStatic);
                        button.set_Behavior(Graphic.GraphicBehaviorFlags.selectable, GTL.IsSelectable);
						button.set_Behavior(Graphic.GraphicBehaviorFlags.hasMacro, GTL.GetHasCommands(Tier, true));
						// The GTL's object id becomes the button's key.
						button.Key = GTL.ObjId;
						button.AddImages(bmpList);
						button.Image = button.GetImage(0);
						button.Tag = GTL;
						Canvas.GraphicCollection.Add(button);
					}
				}
			}
			return (button);
		}
		#endregion DisplayGTLS
		#region ButtonsTransparent
		protected virtual bool ButtonsTransparent
		{
			get { return (false); }
		}
		#endregion ButtonsTransparent
		#region SupportsMultiselect
		/// <summary>
		/// False in the base class, so Ctrl-click replaces the selection instead of adding to it.
		/// </summary>
		protected virtual bool SupportsMultiselect
		{
			get { return (false); }
		}
		#endregion SupportsMultiselect
		#region UpdateGTLMenu
		/// <summary>
		/// Called after each right-click selection so a derived class can adjust the context menu.
		/// </summary>
		protected virtual void UpdateGTLMenu()
		{
		}
		#endregion UpdateGTLMenu
		#region SynchronizeStateWithServer
		/// <summary>
		/// The canvas selection follows the engine's current GTL, then images, macro list and
		/// property form are brought in line. Only the image update can repaint, and only when
		/// refresh is true.
		/// </summary>
		public virtual void SynchronizeStateWithServer(bool refresh)
		{
			if (TxnEngine != null)
			{
				UpdateCanvasSelection(TxnEngine.CurrentSourceGTL, TxnEngine.CurrentGTL, null, false);
			}
			UpdateGraphicStateOnCanvas(refresh);
			UpdateMacroDisplay(TxnEngine);
			UpdateGTLPropertiesForm();
		}
		#endregion SynchronizeStateWithServer
		#region SelectedGTLs
		/// <summary>
		/// Builds a new list on each read. Selected graphics whose Tag is not a GUIBase are left
		/// out.
		/// </summary>
		protected List<GUIBase> SelectedGTLs
		{
			get
			{
				List<GUIBase> list = new List<GUIBase>();
				if ((Canvas.SelectedGraphicCollection != null) && (Canvas.SelectedGraphicCollection.Count > 0))
				{
					GUIBase gtl;
					foreach (Graphic g in Canvas.SelectedGraphicCollection)
					{
						gtl = g.Tag as GUIBase;
						if (gtl != null)
						{
							list.Add(gtl);
						}
					}
				}
				return (list);
			}
		}
		#endregion SelectedGTLs
		#region Canvas_GraphicMouseDown
		#region GraphicMouseDown
		/// <summary>
		/// Null or non-selectable graphics are ignored. A clicked source GTL becomes its own
		/// parent; any other GTL keeps the engine's current source as its parent. The context menu
		/// is set after selecting so the menu reflects the new selection. Always returns true.
		/// </summary>
		protected virtual bool Canvas_GraphicMouseDown(Graphic g, Canvas canvas, MouseEventArgs e)
		{
			if (g != null && g.get_Behavior(Graphic.GraphicBehaviorFlags.selectable))
			{
				bool bSelectMultiple = false;
				if (SupportsMultiselect && Control.ModifierKeys == Keys.Control)
				{
					bSelectMultiple = true;
				}
				GUIGTL parentGTL = TxnEngine.CurrentSourceGTL;
				GUIGTL GTL = g.Tag as GUIGTL;
				if (GTL.IsSource)
				{
					parentGTL = GTL;
				}
				SelectGTL(parentGTL, GTL, e, bSelectMultiple, NavigateAfterSelectedGTL(GTL));
				if (e.Button == MouseButtons.Right)
				{
					Canvas.ContextMenuStrip = GTLContextMenu;
					UpdateGTLMenu();
				}
			}
			return (true);
		}
		#endregion GraphicMouseDown
		#region SelectGTL
		/// <summary>
		/// Steps in order: canvas selection, button images, engine source, then the engine's item
		/// selection, which can test a macro in PLAY mode. Navigation happens only for a single
		/// non-multiple selection with navigation allowed; otherwise the canvas is simply
		/// repainted.
		/// </summary>
		public virtual void SelectGTL(GUIGTL parentItem, GUIGTL item, MouseEventArgs mouseArgs, bool bSelectMultiple, bool bNavigate)
		{
			UpdateCanvasSelection(parentItem, item, mouseArgs, bSelectMultiple);
			UpdateGraphicStateOnCanvas(false);

			if (TxnEngine != null)
			{
				TxnEngine.CurrentSourceGTL = parentItem;
			}
			ItemsClickEventHandler(Canvas, new GUICommon.ItemClickEventArgs(SelectedGTLs, typeof(GUIGTL), mouseArgs));
			if (bSelectMultiple == false && Canvas.SelectedGraphicCollection.Count < 2 && bNavigate != false && TxnEngine != null)
			{
				Navigate(item);
			}
			else
			{
				Canvas.Refresh();
			}

			if (GTLSelected != null)
				GTLSelected(this, null);

			UpdateGTLPropertiesForm();
		}
		#endregion SelectGTL
		#endregion Canvas_GraphicMouseDown
		#region Navigate
		/// <summary>
		/// Non-navigable GTLs are ignored. PageChangedEvent is raised with GTL as owner only when
		/// the engine reports that navigation happened.
		/// </summary>
		protected void Navigate(GUIGTL GTL)
		{
			if (GTL != null && GTL.IsNavigable())
			{
				if (TxnEngine != null)
				{
					if (TxnEngine.Navigate(GTL))
					{
						RaisePageChangedEvent(GTL, CurrentPage);
					}
				}
			}
		}
		#endregion Navigate
		#region OnResize
		/// <summary>
		/// Scaling starts only after OriginalSize has both dimensions set, which
		/// m_txnEngine_OnSetCanvasRect does. The space below the bars is passed with OriginalSize
		/// to GetSizeFromContainer. An empty result leaves the canvas alone, and layout is
		/// suspended so size and position change together.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			Size OriginalSize = Canvas.OriginalSize;
			if (OriginalSize.Width != 0)
			{
				if (Canvas.OriginalSize.Height != 0)
				{
					this.SuspendLayout();
					Size newSize = this.ClientSize;
					newSize.Height -= BarHeights;
					Size size = CalveRio.ControlUtilities.GetSizeFromContainer(newSize, Canvas.OriginalSize);
					if (!size.IsEmpty)
					{
						Canvas.ClientSize = size;
						CenterControl(Canvas);
					}
					this.ResumeLayout(false);
				}
			}

			base.OnResize(e);
		}
		#endregion OnResize
		#region m_txnEngine_OnSetCanvasRect
		/// <summary>
		/// OriginalSize is stored so that OnResize can scale from the engine's size. SetClientSize
		/// then grows the control to hold the canvas and the bars.
		/// </summary>
		protected virtual void m_txnEngine_OnSetCanvasRect(object sender, CanvasRectArgs args)
		{
			Canvas.ClientSize = args.CanvasRectangle.Size;
			Canvas.WorkRect = args.DroppableRegion;
			Canvas.OriginalSize = args.CanvasRectangle.Size;
			SetClientSize();
		}
		#endregion m_txnEngine_OnSetCanvasRect
		#region UpdateGTLCoordinates
		/// <summary>
		/// Only positions change; each button keeps its size. There is one repaint after all
		/// graphics have moved.
		/// </summary>
		protected void UpdateGTLCoordinates(GraphicCollection coll)
		{
			GUIGTL gtl;
			Rectangle rect;
			foreach (Graphic g in coll)
			{
				if (g != null)
				{
					gtl = g.Tag as GUIGTL;
					if (gtl != null)
					{
						rect = gtl.GetCoordinates(true);
						g.Location = new Point(rect.X, rect.Y);
					}
				}
			}
			Canvas.Refresh();
		}
		#endregion UpdateGTLCoordinates
		#region FindGraphic
		/// <summary>
		/// Linear search that returns the first graphic whose Tag equals item, or null. DisplayGTL
		/// relies on it to avoid duplicate buttons.
		/// </summary>
		protected Graphic FindGraphic(GraphicCollection coll, GUIBase item)
		{
			Graphic graphic = null;
			GUIBase baseItem;
			foreach (Graphic g in coll)
			{
				baseItem = g.Tag as GUIBase;
				if (baseItem != null && baseItem.Equals(item))
				{
					graphic = g;
					break;
				}
			}
			return (graphic);
		}
		#endregion FindGraphic
		#region txnEngine_OnGTLPropertiesChange
		/// <summary>
		/// A null or empty list does nothing. Otherwise there is one repaint after all buttons are
		/// updated.
		/// </summary>
		private void txnEngine_OnGTLPropertiesChange(object sender, UpdateGTLDisplayArgs args)
		{
			if ((args != null) && (args.GTLList != null) && (args.GTLList.Count > 0))
			{
				foreach (GUIGTL gtl in args.GTLList)
				{
					OnGTLPropertiesChange(gtl);
				}
				m_canvas.Refresh();
			}
		}
		/// <summary>
		/// GTLs without a button are ignored. Only images, bounds and the resizable and moveable
		/// flags are refreshed; visibility, static, selectable and macro flags keep their earlier
		/// values.
		/// </summary>
		protected void OnGTLPropertiesChange(GUIGTL gtl)
		{
			GraphicButton button = FindGraphic(Canvas.GraphicCollection, gtl) as GraphicButton;
			if (button != null)
			{
				List<Image> bmpList = gtl.GetBmpList();
				if (ButtonsTransparent)
				{
					MakeBmpTransparent(bmpList);
				}
				button.AddImages(bmpList);
				button.Bounds = gtl.GetCoordinates(true);
				button.set_Behavior(Graphic.GraphicBehaviorFlags.resizable, gtl.IsResizable);
				button.set_Behavior(Graphic.GraphicBehaviorFlags.moveable, gtl.CanMoveByDragging);
			}
		}
		#endregion txnEngine_OnGTLPropertiesChange
		#region MacroList_InternalCommandDropEvent
		/// <summary>
		/// Reorders a command within the selected item's macro. No symbol update follows.
		/// </summary>
		protected void MacroList_InternalCommandDropEvent(object sender, GUIMacroCommand source, GUIMacroCommand dest)
		{
			if (TxnEngine != null && SelectedItem != null)
			{
				TxnEngine.MoveCommand(SelectedItem, Tier, source, dest);
			}
		}
		#endregion MacroList_InternalCommandDropEvent
		#region MacroList_ExternalCommandDropEvent
		protected void MacroList_ExternalCommandDropEvent(object sender, GUICommand source, GUIMacroCommand dest)
		{
			InsertCommand(SelectedItem, Tier, source, dest);
		}
		/// <summary>
		/// Returns true only when the engine accepted the insert. The symbol is refreshed for
		/// SelectedItem, which is the item passed in every call in this class.
		/// </summary>
		protected bool InsertCommand(GUIBase item, uint tier, GUICommand source, GUIMacroCommand dest)
		{
			bool bRet = false;
			if (TxnEngine != null && item != null && source != null)
			{
				if (TxnEngine.InsertCommand(item, tier, source, dest))
				{
					UpdateMacroSymbol(SelectedItem);
					bRet = true;
				}
			}
			return (bRet);
		}
		#endregion MacroList_ExternalCommandDropEvent
		#region MacroList_InternalCommandMoving
		/// <summary>
		/// Without an engine or a selection the move is always refused; otherwise the engine's
		/// answer is inverted into cancel.
		/// </summary>
		protected void MacroList_InternalCommandMoving(object sender, GUIMacroCommand source, GUIMacroCommand dest, ref bool cancel)
		{
			if (TxnEngine != null && SelectedItem != null)
			{
				cancel = !TxnEngine.CanCommandBeMoved(SelectedItem, Tier, source, dest);
			}
			else
			{
				cancel = true;
			}
		}
		#endregion MacroList_InternalCommandMoving
		#region MacroList_ExternalCommandMoving
		/// <summary>
		/// Same refusal rule as for internal moves, but asking whether a new command may be
		/// inserted before dest.
		/// </summary>
		protected void MacroList_ExternalCommandMoving(object sender, GUICommand source, GUIMacroCommand dest, ref bool cancel)
		{
			if (TxnEngine != null && SelectedItem != null)
			{
				cancel = !TxnEngine.CanCommandBeInserted(SelectedItem, Tier, source, dest);
			}
			else
			{
				cancel = true;
			}
		}
		#endregion MacroList_ExternalCommandMoving
		#region MacroList_CommandMoveStartEvent
		/// <summary>
		/// A null destination asks whether the command may be moved at all before the drag begins.
		/// </summary>
		protected void MacroList_CommandMoveStartEvent(object sender, GUIMacroCommand command, ref bool cancel)
		{
			if (TxnEngine != null && SelectedItem != null)
			{
				cancel = !(TxnEngine.CanCommandBeMoved(SelectedItem, Tier, command, null));
			}
			else
			{
				cancel = true;
			}
		}
		#endregion MacroList_CommandMoveStartEvent

		#region InitializePostPrjLoad
		protected void InitializePostPrjLoad()
		{
			if (TxnEngine != null)
			{
				TxnEngine.InitializePostPrjLoad();
			}
		}
		#endregion InitializePostPrjLoad
		#region DisplayInitialPage
		/// <summary>
		/// Public, so a host can redraw the starting page again after initialization. Nothing
		/// happens without an engine.
		/// </summary>
		public void DisplayInitialPage()
		{
			if (TxnEngine != null)
				TxnEngine.DisplayInitialPage();
		}
		#endregion DisplayInitialPage

		#region Load
		private void BaseUnitCtrl_Load(object sender, EventArgs e)
		{
			DoubleBuffered = true;
			// A count that ended before the control had a window was dropped.
			if (TxnEngine != null)
				TxnEngine.CalculateMemory();
		}
		#endregion Load
		#region TxnEngine_OnCalculateMemory
		/// <summary>
		/// The memory count can come from another thread. In that case the status label update is
		/// sent to the UI thread with BeginInvoke; a count that ends before the window is made or after it has
		/// closed is dropped (Load counts again).
		/// </summary>
		private void txnEngine_OnCalculateMemory(object sender, MemoryCountArgs args)
		{
			// BeginInvoke returns without waiting, so the engine's thread is not held up by the
			// label update.
			if (args != null && IsHandleCreated)
			{
				if (this.InvokeRequired)
				{
					BeginInvoke(new UpdateStatusBarMemory(UpdateMemoryCount), new object[] { args.MemoryCount });
				}
				else
				{
					UpdateMemoryCount(args.MemoryCount);
				}
			}
		}
		#endregion TxnEngine_OnCalculateMemory

		#region CopyMacro
		/// <summary>
		/// Copies the item's macro for the current tier through the engine. Nothing happens without
		/// an item or engine.
		/// </summary>
		protected void CopyMacro(CBaseTxnEngine txnEngine, GUIBase item)
		{
			if (item != null && txnEngine != null)
			{
				txnEngine.Copy(item, Tier);
			}
		}
		#endregion CopyMacro
		#region PasteMacro
		/// <summary>
		/// Permission is checked against SelectedItem while the paste goes to item; Ctrl+V passes
		/// SelectedItem for both. The display and symbol are refreshed even when Paste returns
		/// false.
		/// </summary>
		protected bool PasteMacro(CBaseTxnEngine txnEngine, GUIBase item)
		{
			bool bRet = false;
			if (txnEngine != null && txnEngine.CanPasteMacro(SelectedItem, Tier))
			{
				if (item != null)
				{
					bRet = txnEngine.Paste(item, Tier);
					UpdateMacroDisplay(txnEngine);
					UpdateMacroSymbol(item);
				}
			}
			return (bRet);
		}
		#endregion PasteMacro
		#region Delete
		/// <summary>
		/// The engine decides what the Delete key removes. Afterwards the macro list and the
		/// selected item's symbol are brought up to date.
		/// </summary>
		protected virtual void Delete()
		{
			if (TxnEngine != null)
				TxnEngine.DeleteKey();
			UpdateMacroDisplay(TxnEngine);
			UpdateMacroSymbol(SelectedItem);
		}
		#endregion Delete
		#region Punch
		/// <summary>
		/// The engine is called only after a Yes answer. Derived classes can change the question
		/// through PunchMessage.
		/// </summary>
		protected void Punch()
		{
			DialogResult result = MessageBox.Show(PunchMessage, "Punch", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			if (result == DialogResult.Yes && (TxnEngine != null))
			{
				TxnEngine.Punch();
			}
		}
		protected virtual string PunchMessage
		{
			get 
			{
				string message = "This operation will copy the macros associated with the current key onto the corresponding key in other sources.\r\nThis action will replace any existing macros on every target key.\r\n\r\nAre you sure you want to continue?";
				return (message);
			}
		}
		#endregion Punch

		/// <summary>
		/// The page change is reported with no owning GTL. RaisePageChangedEvent skips it if the
		/// engine has no current page.
		/// </summary>
		public void GotoHomePage()
		{
			if (TxnEngine != null)
			{
				TxnEngine.GotoHomePage();
				RaisePageChangedEvent(null, CurrentPage);
			}
		}

		#region PunchSystem
		/// <summary>
		/// Same confirm-then-call pattern as Punch, but with a fixed message and the engine's
		/// system-level punch.
		/// </summary>
		protected void PunchSystem()
		{
			string message = "This operation will copy the macros associated with the current keypad to all the other keypads.\r\nThis action will replace any existing macros on every target keypad.\r\n\r\nAre you sure you want to continue?";
			DialogResult result = MessageBox.Show(message, "Punch System Level", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			if (result == DialogResult.Yes && (TxnEngine != null))
			{
				TxnEngine.PunchSystem();
			}
		}
		#endregion PunchSystem
		#region PunchZone
		/// <summary>
		/// Same pattern, calling the engine's zone-level punch.
		/// </summary>
		protected void PunchZone()
		{
			string message = "This operation will copy the macros associated to the current key onto the corresponding key in every source.\r\nThis action will replace any existing macros on every target key.\r\n\r\nAre you sure you want to continue?";
			DialogResult result = MessageBox.Show(message, "Punch Zone Level", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			if (result == DialogResult.Yes && (TxnEngine != null))
			{
				TxnEngine.PunchZone();
			}
		}
		#endregion PunchZone
		#region txnEngine_OnPasteError
		/// <summary>
		/// Shows the engine's paste error text unchanged in an information box.
		/// </summary>
		void txnEngine_OnPasteError(string message)
		{
			MessageBox.Show(message, "Dragon Drop-IR ", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion txnEngine_OnPasteError
		#region UpdateProjectName
		/// <summary>
		/// Only the file part of the path is kept, with the unit name appended. A name ending in
		/// demo.prj with BaseUnitName Main becomes "demo.prj - Main"; a null name gives just
		/// "Main".
		/// </summary>
		private void OnUpdateProjectName(string name)
		{
			string fileName = String.Empty;
			if (name != null)
			{
				fileName = Path.GetFileName(name);
			}
			if ((TxnEngine != null) && (BaseUnitName != String.Empty))
			{
				if (fileName != String.Empty)
				{
					fileName += " - ";
				}
				fileName += BaseUnitName;
			}
			this.Text = fileName;
		}

		/// <summary>
		/// Engine callbacks may come from another thread, so the title update is queued to the UI
		/// thread when needed.
		/// </summary>
		void m_txnEngine_UpdateProjectName(string name)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ShowMessageHandler(OnUpdateProjectName), new object[] { name });
			}
			else
			{
				OnUpdateProjectName(name);
			}
		}
		#endregion UpdateProjectName
		/// <summary>
		/// Overridable. Dialog keys from the canvas are passed to the engine unchanged.
		/// </summary>
		protected virtual void Canvas_ProcessDialogKeyEvent(object sender, Keys keyData)
		{
			if (TxnEngine != null)
			{
				TxnEngine.ProcessDialogKeys(sender, keyData);
			}
		}
		#region m_txnEngine_OnMoveGraphics
		/// <summary>
		/// Picks from the canvas the graphics matching the engine's keys, and lets the canvas move
		/// them according to keyData.
		/// </summary>
		void m_txnEngine_OnMoveGraphics(uint[] keys, Keys keyData)
		{
			GraphicCollection coll = Canvas.GraphicCollection;
			GraphicCollection coll1 = coll.Find(keys);
			Canvas.MoveGraphics(coll1, keyData);
		}
		#endregion m_txnEngine_OnMoveGraphics
		protected void RaiseChangeBaseUnitToolBarEvent(object sender, EventArgs e)
		{
			if (ChangeBaseUnitToolBar != null)
			{
				ChangeBaseUnitToolBar(sender, e);
			}
		}
		/// <summary>
		/// Overridable hook. The base ignores tab changes.
		/// </summary>
		public virtual void ChangeSelectTab(string tabName)
		{
		}
		#region UpdateGraphicStateOnCanvas
		/// <summary>
		/// Re-picks each button's image from selection and tier: unselected uses image 0, selected
		/// uses 1, or 2 when the tier is 2. The current source button is then forced to its
		/// selected image even when it is not in the selection, so the active source stays
		/// highlighted. When no engine is set, there is no current source to highlight.
		/// </summary>
		protected virtual void UpdateGraphicStateOnCanvas(bool refresh)
		{
			GraphicCollection collection = Canvas.GraphicCollection;
			GraphicImage graphic;
			bool selected;

			foreach (Graphic g in collection)
			{
				// Graphics that are not GraphicImage keep their image and state untouched.
				graphic = g as GraphicImage;
				if (graphic != null)
				{
					selected = Canvas.SelectedGraphicCollection.Contains(graphic);
					graphic.CurrentImageIndex = GetGraphicIndex(selected);
					graphic.set_State(Graphic.GraphicStateFlags.Selected, selected);
				}
			}
			GUIGTL sourceGTL = (TxnEngine != null) ? TxnEngine.CurrentSourceGTL : null;
			if (sourceGTL != null)
			{
				GraphicImage sourceGraphic = FindGraphic(collection, sourceGTL) as GraphicImage;
				if (sourceGraphic != null)
				{
					if (!Canvas.SelectedGraphicCollection.Contains(sourceGraphic))
					{
						sourceGraphic.CurrentImageIndex = GetGraphicIndex(true);
					}
				}
			}
			if (refresh)
				Canvas.Refresh();
		}
		#endregion UpdateGraphicStateOnCanvas
		#region UpdateCanvasSelection
		/// <summary>
		/// The base keeps a single selection and ignores parentItem, mouseArgs and bSelectMultiple.
		/// When the item has no button the selection ends up empty.
		/// </summary>
		protected virtual void UpdateCanvasSelection(GUIGTL parentItem, GUIGTL item, MouseEventArgs mouseArgs, bool bSelectMultiple)
		{
			Canvas.SelectedGraphicCollection.Clear();
			Graphic gSelected = FindGraphic(Canvas.GraphicCollection, item);
			if (gSelected != null)
			{
				Canvas.SelectedGraphicCollection.Add(gSelected);
			}
		}
		#endregion UpdateCanvasSelection
		#region GetGraphicIndex
		/// <summary>
		/// Reads m_tier, not Tier, so an override of Tier does not change the image picked. A
		/// selected button at tier 3 still uses image 1.
		/// </summary>
		protected int GetGraphicIndex(bool bSelected)
		{
			int nGraphic = 0;
			if (bSelected)
			{
				nGraphic = 1;
				if (m_tier == 2)
				{
					nGraphic = 2;
				}
			}
			return (nGraphic);
		}
		#endregion GetGraphicIndex
	}
}
