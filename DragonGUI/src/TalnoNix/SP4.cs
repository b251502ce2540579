/*
 * Provides the editing surface for one kind of base unit. A tab strip switches between a
 * graphics/macros canvas, an RC68 trigger list, an RS232 command list and a sense panel. Edits
 * made on the canvas go to the transaction engine, reached through TxnEngineSP4, after
 * ChangeCoordinateSystem shifts canvas points into work-rectangle coordinates. Mouse-down handlers
 * store the click point in m_cursorLoc and pasteAt, and the insert and paste commands later place
 * new objects there through GTLAdded. Tier and SelectedItem answer for whichever tab is showing,
 * so menu enabling and macro copy/paste act on that view.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

using DevComponents.DotNetBar;
using FenvoDor;
using MinoVel;
using BaseUnit;
using CalveRio;
using SelvaRa;
using SelvaRa.OpenFileDialogEx;
using telvato;
using telvato.marshal;
using telvato.ManagedEnums;

namespace TalnoNix
{
    public class SP4 : BaseUnit.BaseUnitCtrl
    {
        /// <summary>
        /// Folder of the PIP images, relative to the GUI icons directory. Backslashes are turned
        /// into the platform separator so the same constant works where '/' separates folders.
        /// GetPipImagePath appends it directly to the icons directory, and the file names below are
        /// appended after it, giving for an icons directory X the path X\Icons\SPLCD\Pip\Pip.png.
        /// </summary>
        private static readonly string PIP_IMAGE_PATH = "\\Icons\\SPLCD\\Pip\\".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        /// <summary>
        /// EnablePip loads this file first and uses the embedded resource named by the next
        /// constant only when the file load yields null.
        /// </summary>
        private const string PIP_IMAGE_NAME = "Pip.png";
        private const string RESOURCE_PIP_IMAGE_NAME = "DragonGUI.Resources.Pip.png";
        /// <summary>
        /// Background image for the PIP object, loaded the same way: the file from the PIP folder
        /// first, then the resource below when that fails.
        /// </summary>
        private const string PIP_BACKGROUND_IMAGE_NAME = "FullVideo.png";
        private const string RESOURCE_PIP_BACKGROUND_IMAGE_NAME = "DragonGUI.Resources.FullVideo.png";

        /// <summary>
        /// Canvas-space top-left of a newly added PIP. EnablePip passes it through
        /// ChangeCoordinateSystem, so with a work rectangle at (0,0) the engine receives (160,120)
        /// unchanged.
        /// </summary>
        private const int PIP_IMAGE_POSITION_X = 160;
        private const int PIP_IMAGE_POSITION_Y = 120;
        private const uint SP4_SENSE_SOURCE = 1;

        #region Private Members

        /// <summary>
        /// Created with the control and handed to DockableForms. GTLAdded reads its
        /// CurrentGraphicStyle for every new object, and Dispose releases it.
        /// </summary>
        private FrmGraphics m_frmGraphics = new FrmGraphics();
        /// <summary>
        /// Stays null until Initialize calls CreatePrjOverviewForm, so DockableForms can hold a
        /// null entry before then.
        /// </summary>
        private FrmProjectOverview m_frmPrjOverview;
        protected DevComponents.DotNetBar.TabItem tabMacros;
        protected DevComponents.DotNetBar.TabItem tabGraphics;
        protected DevComponents.DotNetBar.TabItem tabRc68;
        protected DevComponents.DotNetBar.TabItem tabRs232;
        protected DevComponents.DotNetBar.TabItem tabSense;
        /// <summary>
        /// Created in InitializeRc68, which Initialize calls; until then the DrawMacroSymbol setter
        /// skips it because of its null check.
        /// </summary>
        protected QuasaVo.RC68Trigger m_rc68Ctrl = null;
        protected XTRs232Commands xtRs232Commands;
        protected SenseSP4 xtSenseSP4;
        /// <summary>
        /// Last mouse-down point in canvas client coordinates, written by both
        /// Canvas_CanvasMouseDown and Canvas_GraphicMouseDown. Every insert command places its
        /// object here after conversion to work-rectangle coordinates.
        /// </summary>
        protected Point m_cursorLoc = new Point(0, 0);
        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.ContextMenuStrip ctxMnuGTL;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLCut;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLCopy;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLCopyObject;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLPaste;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLLock;
        protected System.Windows.Forms.ToolStripSeparator mnuGTLInsertBegin;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLDelete;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLNavigate;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLInsertNewPage;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLInsertPrevPage;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLInsertGotoHomePage;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLClearNavAttr;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLProperties;

        protected System.Windows.Forms.ContextMenuStrip ctxMnuCanvas;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasPaste;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertObjects;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasEnablePIP;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasAddVideoImageTemplate;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertLabel;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertTextButton;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertTextSource;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertTransparentButton;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertTextbox;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertHorzBar;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertVertBar;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInsertMRC88Objects;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasInfoDisp;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasStatusDisp;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasMrc88mMetadata;
        protected System.Windows.Forms.ToolStripMenuItem horizontalBarsMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasHorzBalance;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasHorzBass;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasHorzTreble;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasHorzVol;
        protected System.Windows.Forms.ToolStripMenuItem verticalBarsMenu;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasVertBalance;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasVertBass;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasVertTreble;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasVertVolume;

        protected System.Windows.Forms.ToolStripSeparator mnuGTLPropertiesBegin;
        protected System.Windows.Forms.ToolStripSeparator mnuGTLNavigateBegin;
        protected System.Windows.Forms.ToolStripSeparator mnuCanvasInsertBegin;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLAlignVertical;
        protected System.Windows.Forms.ToolStripMenuItem mnuGTLAlignHorizontal;
        protected System.Windows.Forms.ToolStripSeparator mnuItemSeperator1;
        protected System.Windows.Forms.ToolStripSeparator mnuItemSeperator2;
        protected DevComponents.DotNetBar.TabStrip tabCtrl;
        /// <summary>
        /// These labels are created with the control but only reach the status bar when Initialize
        /// appends them.
        /// </summary>
        protected System.Windows.Forms.ToolStripLabel sbpGfxMemCount = new System.Windows.Forms.ToolStripLabel();
        protected System.Windows.Forms.ToolStripLabel sbpBmpMemCount = new System.Windows.Forms.ToolStripLabel();
        protected System.Windows.Forms.ToolStripLabel sbpGTLType = new System.Windows.Forms.ToolStripLabel();
        protected System.Windows.Forms.ToolStripLabel sbpPosition = new System.Windows.Forms.ToolStripLabel();
        protected System.Windows.Forms.ToolStrip m_toolbar;
        protected System.Windows.Forms.ToolStripButton showGrid;
        protected System.Windows.Forms.ToolStripButton snapToGrid;
        protected System.Windows.Forms.ToolStripButton gridColor;
        protected System.Windows.Forms.ToolStripButton showBorders;
        protected System.Windows.Forms.ToolStripComboBox gridWidth;
        protected System.Windows.Forms.ToolStripButton goHome;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasImportPage;
        protected System.Windows.Forms.ContextMenuStrip ctxMnuRC68;
        protected System.Windows.Forms.ToolStripMenuItem mnuRC68Copy;
        protected System.Windows.Forms.ToolStripMenuItem mnuRC68Paste;
        private System.Windows.Forms.ToolStripButton drawMacroSymbols;
        private System.Windows.Forms.ToolStripButton lockCanvas;
        protected System.Windows.Forms.ToolStripMenuItem mnuCanvasExportPage;
        #endregion

        #region Interface Implementations
        /// <summary>
        /// Matches OnUpdateStatusBar so TxnEngine_UpdateStatusBar can post the update to the UI
        /// thread with BeginInvoke.
        /// </summary>
        private delegate void UpdateStatusBarDelegate(string GTLType, Point topLeft);
        #endregion

        #region Constructor
        /// <summary>
        /// Builds only the child controls and menus; engine-dependent wiring happens later in the
        /// overridden Initialize* hooks and in Initialize.
        /// </summary>
        public SP4()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Read Only Property

        /// <summary>
        /// Tells the base control that this unit allows several graphics to be selected at once;
        /// UpdateCanvasSelection below handles the toggling.
        /// </summary>
        protected override bool SupportsMultiselect
        {
            get { return true; }
        }

        /// <summary>
        /// On the sense tab the value is not the stored tier but the selected trigger type or
        /// power-management type cast to UInt32. Macro copy/paste checks that pass this.Tier
        /// therefore test against the sense object kind. On the sense tab with neither kind
        /// selected, and on every other tab, the base tier is returned.
        /// </summary>
        public override UInt32 Tier
        {
            get
            {
                UInt32 nTier = base.Tier;
                if (tabCtrl.SelectedTab == tabSense)
                {
                    if (xtSenseSP4.IsSenseTriggerSelected)
                    {
                        nTier = (UInt32)xtSenseSP4.TriggerType;
                    }
                    else if (xtSenseSP4.IsPowerManagementSelected)
                    {
                        nTier = (UInt32)xtSenseSP4.CurrentPowerManagementType;
                    }
                }
                return nTier;
            }
            // Writes only the base tier, so a read on the sense tab can return a different value
            // from the one just set.
            set
            {
                base.Tier = value;
            }
        }

        /// <summary>
        /// Keeps the canvas border drawing and the toolbar button's checked state in step, so code
        /// that sets this property also updates the button.
        /// </summary>
        public bool DrawBorder
        {
            get { return Canvas.DrawBorders; }
            set
            {
                Canvas.DrawBorders = value;
                showBorders.Checked = value;
            }
        }

        /// <summary>
        /// The Macros tab click sets this to true and the Graphics tab click sets it to false; the
        /// toolbar button mirrors the value.
        /// </summary>
        public override bool LockCanvas
        {
            get { return base.LockCanvas; }
            set
            {
                base.LockCanvas = value;
                lockCanvas.Checked = value;
            }
        }

        /// <summary>
        /// Maps the engine's base-unit type to a display name; any type not listed leaves the
        /// result empty.
        /// </summary>
        protected override string BaseUnitName
        {
            get
            {
                string baseUnitName = string.Empty;
                switch (TxnEngine.BaseUnit)
                {
                    case BaseUnitType.BaseUnitSPLCD39g:
                        baseUnitName = "SPLCD 39g";
                        break;
                    case BaseUnitType.BaseUnitSPLCD57g:
                        baseUnitName = "SPLCD 57g";
                        break;
                    case BaseUnitType.BaseUnitSPLCD64g:
                        baseUnitName = "SPLCD 64g";
                        break;
                    case BaseUnitType.BaseUnitSPLCD64v:
                        baseUnitName = "SPLCD 64v";
                        break;
                }
                return baseUnitName;
            }
        }

        public override ContextMenuStrip GTLContextMenu
        {
            get
            {
                return ctxMnuGTL;
            }
        }

        /// <summary>
        /// Besides the base canvas, the RC68 list draws macro symbols too, so the flag is forwarded
        /// to it once it exists, and the toolbar button reflects the value.
        /// </summary>
        public override bool DrawMacroSymbol
        {
            get { return base.DrawMacroSymbol; }
            set
            {
                base.DrawMacroSymbol = value;
                if (m_rc68Ctrl != null)
                {
                    m_rc68Ctrl.DrawMacroSymbol = value;
                }
                drawMacroSymbols.Checked = value;
            }
        }

        /// <summary>
        /// Null both when there is no engine and when the engine is not a CDETxnEngineSP4, because
        /// 'as' yields null on a failed cast; callers test for null before engine-specific work.
        /// </summary>
        protected CDETxnEngineSP4 TxnEngineSP4
        {
            get
            {
                if (TxnEngine == null)
                    return null;

                return TxnEngine as CDETxnEngineSP4;
            }
        }

        /// <summary>
        /// Vertical space taken by the tab strip and toolbar above the content. With the sizes set
        /// in InitializeComponent this is 24 + 25 = 49 pixels; SetClientSize and SP4_Layout both
        /// subtract or add it.
        /// </summary>
        protected override int BarHeights 
        { 
            get
            {
                return this.tabCtrl.Height +
                    this.m_toolbar.Height;
            }
        }

        /// <summary>
        /// Each read builds a new OptionsSP4 bound to the client engine, so callers get a fresh
        /// options control every time.
        /// </summary>
        public override BaseOptions OptionsCtrl
        {
            get
            {
                if (m_clientEngine == null)
                    return null;

                return new OptionsSP4(m_clientEngine);
            }
        }
        #endregion


        /// <summary>
        /// Formats one memory line as a label plus used and capacity counts. For example
        /// GfxDataCount 12 with GfxDataMemCapacity 64 gives "Graphics: 12 of 64". The result is
        /// empty when memCount is null or the type is not handled, and the bitmap line is empty
        /// whenever CountBitmapDataMemory is false.
        /// </summary>
        private string GetMemCountString(GUIMemoryCount memCount, GUIMemoryCount.MemoryReportingType memType)
        {
            string countString = string.Empty;
            if (memCount != null)
            {
                switch (memType)
                {
                    case GUIMemoryCount.MemoryReportingType.MEMORY_GRAPHICS:
                        countString = "Graphics: " + memCount.GfxDataCount + " of " + memCount.GfxDataMemCapacity;
                        break;
                    case GUIMemoryCount.MemoryReportingType.MEMORY_BITMAP:
                        if (memCount.CountBitmapDataMemory)
                            countString = "Bitmap: " + memCount.BitmapDataCount + " of " + memCount.BitmapDataMemCapacity;
                        break;
                    case GUIMemoryCount.MemoryReportingType.MEMORY_MACRO:
                        countString = "Macro: " + memCount.MacroDataCount + " of " + memCount.MacroDataMemCapacity;
                        break;
                    default:
                        break;
                }
            }

            return countString;
        }

        /// <summary>
        /// The macro and graphics labels always take the new text, even when it is empty. The
        /// bitmap label only changes when a bitmap string was produced, so it keeps its previous
        /// text when bitmap counting is off.
        /// </summary>
        protected override void UpdateMemoryCount(GUIMemoryCount memCount)
        {
            sbpMemory.Text = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.MEMORY_MACRO);
            sbpGfxMemCount.Text = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.MEMORY_GRAPHICS);
            string bmpCnt = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.MEMORY_BITMAP);
            if (bmpCnt.Length > 0)
            {
                CreateBmpMemCountStatusPanel();
                sbpBmpMemCount.Text = bmpCnt;
            }
        }

        /// <summary>
        /// Adds a bitmap-count label only when the field is null and a status bar exists, inserting
        /// it just before sbpMemory so it appears to the left of the macro count.
        /// </summary>
        private void CreateBmpMemCountStatusPanel()
        {
            if (sbpBmpMemCount == null && statusBar != null)
            {
                sbpBmpMemCount = new ToolStripStatusLabel();
                sbpBmpMemCount.AutoSize = true;
                statusBar.Items.Insert(statusBar.Items.IndexOf(sbpMemory), sbpBmpMemCount);
            }
        }

        /// <summary>
        /// Routes the symbol update to the view that draws it: the RC68 list on the RC68 tab, the
        /// base canvas on the graphics and macros tabs. On the RS232 and sense tabs nothing is
        /// updated.
        /// </summary>
        public override void UpdateMacroSymbol(GUIBase item)
        {
            if (tabCtrl.SelectedTab == tabRc68)
            {
                m_rc68Ctrl.UpdateMacroSymbol(item);
            }
            else if (tabCtrl.SelectedTab == this.tabGraphics || tabCtrl.SelectedTab == this.tabMacros)
            {
                base.UpdateMacroSymbol(item);
            }
        }

        /// <summary>
        /// Index 5 selects "10" from the 5..15 list. The change raises
        /// gridWidth_SelectedIndexChanged, which sets a 10x10 grid on the canvas and stores 10 in
        /// the engine.
        /// </summary>
        protected override void InitializeToolbar()
        {
            gridWidth.SelectedIndex = 5;
            drawMacroSymbols.Checked = DrawMacroSymbol;
        }

        /// <summary>
        /// Flips the current border setting and writes it back through DrawBorder, whose setter
        /// also keeps the canvas in step with the button.
        /// </summary>
        private void showBorders_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                button.Checked = !DrawBorder;
                DrawBorder = button.Checked;
            }
        }

        /// <summary>
        /// The dialog starts on the colour stored in the engine and shows only the basic palette.
        /// Only OK writes the chosen colour to both the engine and the canvas pen; cancelling
        /// leaves both unchanged.
        /// </summary>
        private void gridColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorPicker = new ColorDialog();
            colorPicker.ShowHelp = false;
            colorPicker.AllowFullOpen = false;
            colorPicker.FullOpen = false;

            // Suggest the last color used.
            colorPicker.Color = TxnEngineSP4.GridColor;

            // Retrieve the color and store it in the collection.
            if(colorPicker.ShowDialog() == DialogResult.OK)
            {
                TxnEngineSP4.GridColor = colorPicker.Color;
                Canvas.GridPenColor = colorPicker.Color;
            }

            // Force release of resources.
            colorPicker.Dispose();
        }

        private void goHome_Click(object sender, EventArgs e)
        {
            GotoHomePage();
        }

        /// <summary>
        /// Toggles from the canvas's current snap state rather than the button's, so the button
        /// always ends up matching the canvas.
        /// </summary>
        private void snapToGrid_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                button.Checked = !Canvas.SnapToGrid;
                Canvas.SnapToGrid = button.Checked;
            }
        }

        /// <summary>
        /// Same toggle pattern as snapToGrid_Click, applied to grid line visibility.
        /// </summary>
        private void showGrid_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                button.Checked = !Canvas.ShowGridLines;
                Canvas.ShowGridLines = button.Checked;
            }
        }

        /// <summary>
        /// The list items are the strings "5" to "15", so Convert.ToInt32 turns, for example, "8"
        /// into a square 8x8 grid spacing. The value is persisted to the engine only when an SP4
        /// engine is present.
        /// </summary>
        private void gridWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolStripComboBox comboBox = sender as ToolStripComboBox;
            if(comboBox != null)
            {
                int gridSpacing = Convert.ToInt32(comboBox.SelectedItem);
                Canvas.GridSpacing = new Size(gridSpacing, gridSpacing);
                if (TxnEngineSP4 != null)
                {
                    TxnEngineSP4.GridSpacing = gridSpacing;
                }
            }
        }

        /// <summary>
        /// An empty type string leaves the previous type text in place, while the position is
        /// always rewritten as "X=.., Y=..". The baseUnit argument is not read.
        /// </summary>
        private void m_baseUnit_UpdateStatusBar(string baseUnit, string GTLType, Point topLeft)
        {
            // Don't update unless it's a valid one that we can use.
            if (sbpGTLType != null && GTLType != string.Empty)
            {
                sbpGTLType.Text = GTLType;
            }

            if (sbpPosition != null)
            {
                string text = String.Format("X={0}, Y={1}", new object[] { topLeft.X, topLeft.Y });
                sbpPosition.Text = text;
            }
        }

        /// <summary>
        /// Sizes the control to fit the canvas plus the bars and a 1-pixel border on each side.
        /// With the canvas at 168x212 and 49 pixels of bars, the client size becomes 170 wide and
        /// 212 + 49 + 2 = 263 high.
        /// </summary>
        public override void SetClientSize()
        {
            if (TxnEngineSP4 != null)
            {
                Size clientSize = Canvas.Size;
                clientSize.Height += this.BarHeights;
                clientSize.Height += 2;     //border
                clientSize.Width += 2;
                this.ClientSize = clientSize;
            }
        }

        /// <summary>
        /// The order matters here. The client engine is assigned before Initialize, the control is
        /// hidden before its RC68 list is loaded, and it is added to Controls and attached to the
        /// RC68 tab so the tab strip shows it. Macro symbols are refreshed last, after the list is
        /// in place. Clicks inside the list go to the shared ItemsClickEventHandler, and its
        /// context menu is ctxMnuRC68.
        /// </summary>
        private void InitializeRc68()
        {
            m_rc68Ctrl = new QuasaVo.RC68Trigger();
            m_rc68Ctrl.ClientEngine = this.ClientEngine;
            m_rc68Ctrl.Initialize();
            m_rc68Ctrl.Overlay = "K";
            m_rc68Ctrl.GTLContextMenu = this.ctxMnuRC68;
            m_rc68Ctrl.ItemsClickEvent +=new GUICommon.ItemsClickDelegate(ItemsClickEventHandler);
            m_rc68Ctrl.Visible = false;        // Loading RC68List generate visible (UD-5970)
            if (TxnEngineSP4 != null)
            {
                m_rc68Ctrl.RC68List = TxnEngineSP4.RC68Objects;
            }
            this.Controls.Add(m_rc68Ctrl);
            tabRc68.AttachedControl = m_rc68Ctrl;

            m_rc68Ctrl.UpdateMacroSymbols();
        }

        /// <summary>
        /// Runs after the base canvas setup. It turns borders on, which also checks the toolbar
        /// button, and takes grid spacing and colour from the engine when one is present. Grid
        /// lines start hidden. Move, resize and double-click events are hooked here, so the
        /// handlers below only run once this has been called.
        /// </summary>
        protected override void InitializeCanvas()
        {
            base.InitializeCanvas();

            // Initialize member variables.
            DrawBorder = true;
            if (TxnEngineSP4 != null)
            {
                Canvas.GridSpacing = new Size(TxnEngineSP4.GridSpacing, TxnEngineSP4.GridSpacing);
                Canvas.GridPenColor = TxnEngineSP4.GridColor;
            }
            Canvas.ShowGridLines = false;
            Canvas.Visible = true;
            Canvas.GraphicsMoved += new Canvas.GraphicsMovedHandler(Canvas_GraphicsMoved);
            Canvas.GraphicMoving += new Canvas.GraphicMovingHandler(Canvas_GraphicMoving);
            Canvas.GraphicResized += new Canvas.GraphicResizedHandler(Canvas_GraphicResized);
            Canvas.DoubleClick += new EventHandler(Canvas_DoubleClick);
            Canvas.GraphicMouseDoubleClick += new Canvas.GraphicMouseEventHandler(Canvas_GraphicMouseDoubleClick);
            Canvas.DrawWorkingRectangle = true;
        }

        /// <summary>
        /// After the base engine is set up, it subscribes to status-bar updates from any
        /// CDETxnEngine. With an SP4 engine it also subscribes to PIP resize requests and seeds the
        /// graphics form with the engine's current graphic style. The graphics form then receives
        /// the client engine and base-unit type.
        /// </summary>
        protected override void InitializeTxnEngine()
        {
            //CDE related
            base.InitializeTxnEngine();

            CDETxnEngine e = this.TxnEngine as CDETxnEngine;
            if (e != null)
            {
                e.UpdateStatusBar += new CDETxnEngine.__Delegate_UpdateStatusBar(this.TxnEngine_UpdateStatusBar);
            }

            if (TxnEngineSP4!=null)
            {
                TxnEngineSP4.ResizePipWindows += new CDETxnEngineSP4.__Delegate_ResizePipWindows(m_txnEngine_ResizePipWindow);
                this.m_frmGraphics.CurrentGraphicStyle = TxnEngineSP4.GetCurrentGraphicStyleName();
            }

            m_frmGraphics.ClientEngine = this.ClientEngine;
            m_frmGraphics.BaseUnit = this.TxnEngine.BaseUnit;
        }

        /// <summary>
        /// Wiring happens only with an SP4 engine: the list gets the engine's RS232 objects and its
        /// item clicks, copy, paste and mouse-down events. Without that engine the list stays empty
        /// and unhooked.
        /// </summary>
        private void InitializeRs232()
        {
            if (TxnEngineSP4 != null)
            {
                this.xtRs232Commands.SetRS232Objects(TxnEngineSP4.RS232Objects);
                this.xtRs232Commands.ItemsClickEvent += new GUICommon.ItemsClickDelegate(ItemsClickEventHandler);
                this.xtRs232Commands.OnCopyMacro += new XTRs232Commands.SelectedItemEvent(xtRs232Commands_OnCopyMacro);
                this.xtRs232Commands.OnPasteMacro += new XTRs232Commands.SelectedItemEvent(xtRs232Commands_OnPasteMacro);
                this.xtRs232Commands.MouseDown += new MouseEventHandler(xtRs232Commands_MouseDown);
                this.xtRs232Commands.Dock = DockStyle.Bottom;
            }
        }

        /// <summary>
        /// Recomputed on every mouse-down so the paste item's state reflects the RS232 entry and
        /// tier current at the moment the user clicks.
        /// </summary>
        private void xtRs232Commands_MouseDown(object sender, MouseEventArgs e)
        {
            if (TxnEngineSP4 != null)
            {
                xtRs232Commands.CanPaste = TxnEngineSP4.CanPasteMacro(xtRs232Commands.SelectedRS232, this.Tier); 
            }
        }

        /// <summary>
        /// Pasting into an RS232 entry uses the same base PasteMacro path as the GTL and RC68
        /// menus, with the entry passed explicitly.
        /// </summary>
        private void xtRs232Commands_OnPasteMacro(GUIRs232 item)
        {
            PasteMacro(TxnEngine, item);
        }

        private void xtRs232Commands_OnCopyMacro(GUIRs232 item)
        {
            CopyMacro(TxnEngine, item);
        }

        /// <summary>
        /// Creates every child control and menu, sets their layout and text, and hooks each click
        /// handler used below. The Macros and Graphics tabs both attach to the same canvas, and the
        /// RC68 tab gets its control later in InitializeRc68. The SetChildIndex calls push the
        /// toolbar to the front of the z-order, then the sense panel, canvas, RS232 list and tab
        /// strip behind it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TalnoNix.SP4));
            this.xtRs232Commands = new SelvaRa.XTRs232Commands();
            this.xtSenseSP4 = new TalnoNix.SenseSP4();
            this.tabMacros = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabGraphics = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabRc68 = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabRs232 = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabSense = new DevComponents.DotNetBar.TabItem(this.components);
            this.ctxMnuGTL = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuGTLCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLCopyObject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemSeperator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLInsertBegin = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLInsertNewPage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLInsertPrevPage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLInsertGotoHomePage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLNavigateBegin = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLNavigate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLClearNavAttr = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLPropertiesBegin = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLAlignVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLAlignHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemSeperator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLLock = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMnuCanvas = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCanvasPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertBegin = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCanvasInsertObjects = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertTextButton = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertTextSource = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertTransparentButton = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertTextbox = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertHorzBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertVertBar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInsertMRC88Objects = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasInfoDisp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasStatusDisp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasMrc88mMetadata = new System.Windows.Forms.ToolStripMenuItem();
            this.horizontalBarsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasHorzBalance = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasHorzBass = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasHorzTreble = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasHorzVol = new System.Windows.Forms.ToolStripMenuItem();
            this.verticalBarsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasVertBalance = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasVertBass = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasVertTreble = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasVertVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasEnablePIP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasAddVideoImageTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasImportPage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasExportPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tabCtrl = new DevComponents.DotNetBar.TabStrip();
            this.m_toolbar = new System.Windows.Forms.ToolStrip();
            this.goHome = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lockCanvas = new System.Windows.Forms.ToolStripButton();
            this.showBorders = new System.Windows.Forms.ToolStripButton();
            this.drawMacroSymbols = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.showGrid = new System.Windows.Forms.ToolStripButton();
            this.snapToGrid = new System.Windows.Forms.ToolStripButton();
            this.gridColor = new System.Windows.Forms.ToolStripButton();
            this.gridWidth = new System.Windows.Forms.ToolStripComboBox();
            this.ctxMnuRC68 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRC68Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRC68Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMnuGTL.SuspendLayout();
            this.ctxMnuCanvas.SuspendLayout();
            this.m_toolbar.SuspendLayout();
            this.ctxMnuRC68.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_canvas
            // 
            this.m_canvas.Location = new System.Drawing.Point(122, 102);
            this.m_canvas.Size = new System.Drawing.Size(168, 212);
            this.m_canvas.TabIndex = 0;
            this.m_canvas.WorkRect = new System.Drawing.Rectangle(0, 0, 168, 152);
            // 
            // xtRs232Commands
            // 
            this.xtRs232Commands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.xtRs232Commands.Location = new System.Drawing.Point(0, 52);
            this.xtRs232Commands.Name = "xtRs232Commands";
            this.xtRs232Commands.Size = new System.Drawing.Size(392, 302);
            this.xtRs232Commands.TabIndex = 2;
            this.xtRs232Commands.Visible = false;
            // 
            // xtSenseSP4
            // 
            this.xtSenseSP4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.xtSenseSP4.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.PowerManagementObject;
            this.xtSenseSP4.Location = new System.Drawing.Point(55, 102);
            this.xtSenseSP4.Name = "xtSenseSP4";
            this.xtSenseSP4.PowerObject = null;
            this.xtSenseSP4.ProjectTxnEngine = null;
            this.xtSenseSP4.Sense = 1;
            this.xtSenseSP4.SenseObject = null;
            this.xtSenseSP4.SenseType = telvato.ManagedEnums.GUISenseType.GUISenseTypeDet;
            this.xtSenseSP4.Size = new System.Drawing.Size(283, 182);
            this.xtSenseSP4.Source = 1;
            this.xtSenseSP4.TabIndex = 5;
            this.xtSenseSP4.TriggerType = telvato.ManagedEnums.SenseTriggerType.TriggerObject;
            this.xtSenseSP4.Visible = false;
            // 
            // tabMacros
            // 
            this.tabMacros.AttachedControl = this.m_canvas;
            this.tabMacros.Name = "tabMacros";
            this.tabMacros.Text = "Macros";
            this.tabMacros.Click += new System.EventHandler(this.tabMacros_Click);
            // 
            // tabGraphics
            // 
            this.tabGraphics.AttachedControl = this.m_canvas;
            this.tabGraphics.Name = "tabGraphics";
            this.tabGraphics.Text = "Graphics";
            this.tabGraphics.Click += new System.EventHandler(this.tabGraphics_Click);
            // 
            // tabRc68
            // 
            this.tabRc68.Name = "tabRc68";
            this.tabRc68.Text = "RC68";
            this.tabRc68.Click += new System.EventHandler(this.tabRc68_Click);
            // 
            // tabRs232
            // 
            this.tabRs232.AttachedControl = this.xtRs232Commands;
            this.tabRs232.Name = "tabRs232";
            this.tabRs232.Text = "RS232";
            this.tabRs232.Click += new System.EventHandler(this.tabRs232_Click);
            // 
            // tabSense
            // 
            this.tabSense.AttachedControl = this.xtSenseSP4;
            this.tabSense.Name = "tabSense";
            this.tabSense.Text = "Sense";
            this.tabSense.Click += new System.EventHandler(this.tabSense_Click);
            // 
            // ctxMnuGTL
            // 
            this.ctxMnuGTL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuGTLCut,
            this.mnuGTLCopy,
            this.mnuGTLCopyObject,
            this.mnuGTLPaste,
            this.mnuItemSeperator2,
            this.mnuGTLDelete,
            this.mnuGTLInsertBegin,
            this.mnuGTLInsertNewPage,
            this.mnuGTLInsertPrevPage,
            this.mnuGTLInsertGotoHomePage,
            this.mnuGTLNavigateBegin,
            this.mnuGTLNavigate,
            this.mnuGTLClearNavAttr,
            this.mnuGTLPropertiesBegin,
            this.mnuGTLAlignVertical,
            this.mnuGTLAlignHorizontal,
            this.mnuItemSeperator1,
            this.mnuGTLLock,
            this.mnuGTLProperties});
            this.ctxMnuGTL.Name = "ctxMnuGTL";
            this.ctxMnuGTL.Size = new System.Drawing.Size(220, 342);
            // 
            // mnuGTLCut
            // 
            this.mnuGTLCut.Name = "mnuGTLCut";
            this.mnuGTLCut.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLCut.Text = "Cut";
            this.mnuGTLCut.Visible = false;
            // 
            // mnuGTLCopy
            // 
            this.mnuGTLCopy.Name = "mnuGTLCopy";
            this.mnuGTLCopy.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLCopy.Text = "Copy Macro";
            this.mnuGTLCopy.Click += new System.EventHandler(this.mnuCopyMacro_Click);
            // 
            // mnuGTLCopyObject
            // 
            this.mnuGTLCopyObject.Name = "mnuGTLCopyObject";
            this.mnuGTLCopyObject.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLCopyObject.Text = "Copy Object";
            this.mnuGTLCopyObject.Click += new System.EventHandler(this.mnuGTLCopyObject_Click);
            // 
            // mnuGTLPaste
            // 
            this.mnuGTLPaste.Name = "mnuGTLPaste";
            this.mnuGTLPaste.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLPaste.Text = "Paste Macro";
            this.mnuGTLPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // mnuItemSeperator2
            // 
            this.mnuItemSeperator2.Name = "mnuItemSeperator2";
            this.mnuItemSeperator2.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuGTLDelete
            // 
            this.mnuGTLDelete.Name = "mnuGTLDelete";
            this.mnuGTLDelete.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLDelete.Text = "Delete";
            this.mnuGTLDelete.Click += new System.EventHandler(this.mnuGTLDelete_Click);
            // 
            // mnuGTLInsertBegin
            // 
            this.mnuGTLInsertBegin.Name = "mnuGTLInsertBegin";
            this.mnuGTLInsertBegin.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuGTLInsertNewPage
            // 
            this.mnuGTLInsertNewPage.Name = "mnuGTLInsertNewPage";
            this.mnuGTLInsertNewPage.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLInsertNewPage.Text = "Insert New Page";
            this.mnuGTLInsertNewPage.Click += new System.EventHandler(this.mnuGTLSetNavigation_Click);
            // 
            // mnuGTLInsertPrevPage
            // 
            this.mnuGTLInsertPrevPage.Name = "mnuGTLInsertPrevPage";
            this.mnuGTLInsertPrevPage.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLInsertPrevPage.Text = "Insert \"Goto Previous\" Page";
            this.mnuGTLInsertPrevPage.Click += new System.EventHandler(this.mnuGTLSetNavigation_Click);
            // 
            // mnuGTLInsertGotoHomePage
            // 
            this.mnuGTLInsertGotoHomePage.Name = "mnuGTLInsertGotoHomePage";
            this.mnuGTLInsertGotoHomePage.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLInsertGotoHomePage.Text = "Insert \"Goto Home\" Page";
            this.mnuGTLInsertGotoHomePage.Click += new System.EventHandler(this.mnuGTLSetNavigation_Click);
            // 
            // mnuGTLNavigateBegin
            // 
            this.mnuGTLNavigateBegin.Name = "mnuGTLNavigateBegin";
            this.mnuGTLNavigateBegin.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuGTLNavigate
            // 
            this.mnuGTLNavigate.Name = "mnuGTLNavigate";
            this.mnuGTLNavigate.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLNavigate.Text = "Navigate";
            this.mnuGTLNavigate.Click += new System.EventHandler(this.mnuGTLNavigate_Click);
            // 
            // mnuGTLClearNavAttr
            // 
            this.mnuGTLClearNavAttr.Name = "mnuGTLClearNavAttr";
            this.mnuGTLClearNavAttr.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLClearNavAttr.Text = "Clear Navigation Attributes";
            this.mnuGTLClearNavAttr.Click += new System.EventHandler(this.mnuGTLSetNavigation_Click);
            // 
            // mnuGTLPropertiesBegin
            // 
            this.mnuGTLPropertiesBegin.Name = "mnuGTLPropertiesBegin";
            this.mnuGTLPropertiesBegin.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuGTLAlignVertical
            // 
            this.mnuGTLAlignVertical.Name = "mnuGTLAlignVertical";
            this.mnuGTLAlignVertical.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLAlignVertical.Text = "Align Vertical";
            this.mnuGTLAlignVertical.Click += new System.EventHandler(this.mnuGTLAlignVertical_Click);
            // 
            // mnuGTLAlignHorizontal
            // 
            this.mnuGTLAlignHorizontal.Name = "mnuGTLAlignHorizontal";
            this.mnuGTLAlignHorizontal.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLAlignHorizontal.Text = "Align Horizontal";
            this.mnuGTLAlignHorizontal.Click += new System.EventHandler(this.mnuGTLAlignHorizontal_Click);
            // 
            // mnuItemSeperator1
            // 
            this.mnuItemSeperator1.Name = "mnuItemSeperator1";
            this.mnuItemSeperator1.Size = new System.Drawing.Size(216, 6);
            // 
            // mnuGTLLock
            // 
            this.mnuGTLLock.Name = "mnuGTLLock";
            this.mnuGTLLock.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLLock.Text = "Lock";
            this.mnuGTLLock.Click += new System.EventHandler(this.mnuGTLLock_Click);
            // 
            // mnuGTLProperties
            // 
            this.mnuGTLProperties.Name = "mnuGTLProperties";
            this.mnuGTLProperties.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLProperties.Text = "Properties";
            this.mnuGTLProperties.Click += new System.EventHandler(this.mnuGTLProperties_Click);
            // 
            // ctxMnuCanvas
            // 
            this.ctxMnuCanvas.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCanvasPaste,
            this.mnuCanvasInsertBegin,
            this.mnuCanvasInsertObjects,
            this.mnuCanvasInsertMRC88Objects,
            this.mnuCanvasEnablePIP,
            this.mnuCanvasAddVideoImageTemplate,
            this.mnuCanvasImportPage,
            this.mnuCanvasExportPage});
            this.ctxMnuCanvas.Name = "ctxMnuCanvas";
            this.ctxMnuCanvas.Size = new System.Drawing.Size(214, 186);
            // 
            // mnuCanvasPaste
            // 
            this.mnuCanvasPaste.Name = "mnuCanvasPaste";
            this.mnuCanvasPaste.Size = new System.Drawing.Size(213, 22);
            this.mnuCanvasPaste.Text = "Paste Object";
            this.mnuCanvasPaste.Click += new System.EventHandler(this.mnuCanvasPaste_Click);
            // 
            // mnuCanvasInsertBegin
            // 
            this.mnuCanvasInsertBegin.Name = "mnuCanvasInsertBegin";
            this.mnuCanvasInsertBegin.Size = new System.Drawing.Size(210, 6);
            // 
            // mnuCanvasInsertObjects
            // 
            this.mnuCanvasInsertObjects.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCanvasInsertLabel,
            this.mnuCanvasInsertTextButton,
            this.mnuCanvasInsertTextSource,
            this.mnuCanvasInsertTransparentButton,
            this.mnuCanvasInsertTextbox,
            this.mnuCanvasInsertHorzBar,
            this.mnuCanvasInsertVertBar});
            this.mnuCanvasInsertObjects.Name = "mnuCanvasInsertObjects";
            this.mnuCanvasInsertObjects.Size = new System.Drawing.Size(213, 22);
            this.mnuCanvasInsertObjects.Text = "Insert Objects";
            // 
            // mnuCanvasInsertLabel
            // 
            this.mnuCanvasInsertLabel.Name = "mnuCanvasInsertLabel";
            this.mnuCanvasInsertLabel.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasInsertLabel.Text = "Label";
            this.mnuCanvasInsertLabel.Click += new System.EventHandler(this.mnuCanvasInsertLabel_Click);
            // 
            // mnuCanvasInsertTextButton
            // 
            this.mnuCanvasInsertTextButton.Name = "mnuCanvasInsertTextButton";
            this.mnuCanvasInsertTextButton.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasInsertTextButton.Text = "Button (Text Only)";
            this.mnuCanvasInsertTextButton.Click += new System.EventHandler(this.mnuCanvasInsertTextButton_Click);
            // 
            // mnuCanvasInsertTextSource
            // 
            this.mnuCanvasInsertTextSource.Name = "mnuCanvasInsertTextSource";
            this.mnuCanvasInsertTextSource.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasInsertTextSource.Text = "Source (Text Only)";
            this.mnuCanvasInsertTextSource.Click += new System.EventHandler(this.mnuCanvasInsertTextSource_Click);
            // 
            // mnuCanvasInsertTransparentButton
            // 
            this.mnuCanvasInsertTransparentButton.Name = "mnuCanvasInsertTransparentButton";
            this.mnuCanvasInsertTransparentButton.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasInsertTransparentButton.Text = "Transparent Button";
            this.mnuCanvasInsertTransparentButton.Click += new System.EventHandler(this.mnuCanvasInsertTransparentButton_Click);
            // 
            // mnuCanvasInsertTextbox
            // 
            this.mnuCanvasInsertTextbox.Name = "mnuCanvasInsertTextbox";
            this.mnuCanvasInsertTextbox.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasInsertTextbox.Text = "Text Box";
            this.mnuCanvasInsertTextbox.Click += new System.EventHandler(this.mnuCanvasInsertTextbox_Click);
            // 
            // mnuCanvasInsertHorzBar
            // 
            this.mnuCanvasInsertHorzBar.Name = "mnuCanvasInsertHorzBar";
            this.mnuCanvasInsertHorzBar.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasInsertHorzBar.Text = "Horizontal Bar";
            this.mnuCanvasInsertHorzBar.Click += new System.EventHandler(this.mnuCanvasInsertHorzBar_Click);
            // 
            // mnuCanvasInsertVertBar
            // 
            this.mnuCanvasInsertVertBar.Name = "mnuCanvasInsertVertBar";
            this.mnuCanvasInsertVertBar.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasInsertVertBar.Text = "Vertical Bar";
            this.mnuCanvasInsertVertBar.Click += new System.EventHandler(this.mnuCanvasInsertVertBar_Click);
            // 
            // mnuCanvasInsertMRC88Objects
            // 
            this.mnuCanvasInsertMRC88Objects.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCanvasInfoDisp,
            this.mnuCanvasStatusDisp,
            this.horizontalBarsMenuItem,
            this.verticalBarsMenu,
            this.mnuCanvasMrc88mMetadata});
            this.mnuCanvasInsertMRC88Objects.Name = "mnuCanvasInsertMRC88Objects";
            this.mnuCanvasInsertMRC88Objects.Size = new System.Drawing.Size(213, 22);
            this.mnuCanvasInsertMRC88Objects.Text = "Insert MRC88 Objects";
            // 
            // mnuCanvasInfoDisp
            // 
            this.mnuCanvasInfoDisp.Name = "mnuCanvasInfoDisp";
            this.mnuCanvasInfoDisp.Size = new System.Drawing.Size(186, 22);
            this.mnuCanvasInfoDisp.Text = "Informational Display";
            this.mnuCanvasInfoDisp.Click += new System.EventHandler(this.mnuCanvasInfoDisp_Click);
            // 
            // mnuCanvasStatusDisp
            // 
            this.mnuCanvasStatusDisp.Name = "mnuCanvasStatusDisp";
            this.mnuCanvasStatusDisp.Size = new System.Drawing.Size(186, 22);
            this.mnuCanvasStatusDisp.Text = "Status Display";
            this.mnuCanvasStatusDisp.Click += new System.EventHandler(this.mnuCanvasStatusDisp_Click);
            // 
            // mnuCanvasMrc88mMetadata
            // 
            this.mnuCanvasMrc88mMetadata.Name = "mnuCanvasMrc88mMetadata";
            this.mnuCanvasMrc88mMetadata.Size = new System.Drawing.Size(186, 22);
            this.mnuCanvasMrc88mMetadata.Text = "MRC88m Metadata";
            this.mnuCanvasMrc88mMetadata.Click += new System.EventHandler(this.mnuCanvasMrc88mMetadata_Click);
            // 
            // horizontalBarsMenuItem
            // 
            this.horizontalBarsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCanvasHorzBalance,
            this.mnuCanvasHorzBass,
            this.mnuCanvasHorzTreble,
            this.mnuCanvasHorzVol});
            this.horizontalBarsMenuItem.Name = "horizontalBarsMenuItem";
            this.horizontalBarsMenuItem.Size = new System.Drawing.Size(186, 22);
            this.horizontalBarsMenuItem.Text = "Horizontal Bars";
            // 
            // mnuCanvasHorzBalance
            // 
            this.mnuCanvasHorzBalance.Name = "mnuCanvasHorzBalance";
            this.mnuCanvasHorzBalance.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasHorzBalance.Text = "Balance";
            this.mnuCanvasHorzBalance.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // mnuCanvasHorzBass
            // 
            this.mnuCanvasHorzBass.Name = "mnuCanvasHorzBass";
            this.mnuCanvasHorzBass.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasHorzBass.Text = "Bass";
            this.mnuCanvasHorzBass.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // mnuCanvasHorzTreble
            // 
            this.mnuCanvasHorzTreble.Name = "mnuCanvasHorzTreble";
            this.mnuCanvasHorzTreble.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasHorzTreble.Text = "Treble";
            this.mnuCanvasHorzTreble.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // mnuCanvasHorzVol
            // 
            this.mnuCanvasHorzVol.Name = "mnuCanvasHorzVol";
            this.mnuCanvasHorzVol.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasHorzVol.Text = "Volume";
            this.mnuCanvasHorzVol.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // verticalBarsMenu
            // 
            this.verticalBarsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCanvasVertBalance,
            this.mnuCanvasVertBass,
            this.mnuCanvasVertTreble,
            this.mnuCanvasVertVolume});
            this.verticalBarsMenu.Name = "verticalBarsMenu";
            this.verticalBarsMenu.Size = new System.Drawing.Size(186, 22);
            this.verticalBarsMenu.Text = "Vertical Bars";
            // 
            // mnuCanvasVertBalance
            // 
            this.mnuCanvasVertBalance.Name = "mnuCanvasVertBalance";
            this.mnuCanvasVertBalance.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasVertBalance.Text = "Balance";
            this.mnuCanvasVertBalance.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // mnuCanvasVertBass
            // 
            this.mnuCanvasVertBass.Name = "mnuCanvasVertBass";
            this.mnuCanvasVertBass.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasVertBass.Text = "Bass";
            this.mnuCanvasVertBass.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // mnuCanvasVertTreble
            // 
            this.mnuCanvasVertTreble.Name = "mnuCanvasVertTreble";
            this.mnuCanvasVertTreble.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasVertTreble.Text = "Treble";
            this.mnuCanvasVertTreble.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // mnuCanvasVertVolume
            // 
            this.mnuCanvasVertVolume.Name = "mnuCanvasVertVolume";
            this.mnuCanvasVertVolume.Size = new System.Drawing.Size(122, 22);
            this.mnuCanvasVertVolume.Text = "Volume";
            this.mnuCanvasVertVolume.Click += new System.EventHandler(this.mnuCanvasBar_Click);
            // 
            // mnuCanvasEnablePIP
            // 
            this.mnuCanvasEnablePIP.Name = "mnuCanvasEnablePIP";
            this.mnuCanvasEnablePIP.Size = new System.Drawing.Size(213, 22);
            this.mnuCanvasEnablePIP.Text = "Enable PIP";
            this.mnuCanvasEnablePIP.Click += new System.EventHandler(this.mnuCanvasEnablePIP_Click);
            // 
            // mnuCanvasAddVideoImageTemplate
            // 
            this.mnuCanvasAddVideoImageTemplate.Name = "mnuCanvasAddVideoImageTemplate";
            this.mnuCanvasAddVideoImageTemplate.Size = new System.Drawing.Size(213, 22);
            this.mnuCanvasAddVideoImageTemplate.Text = "Add Video Image Template";
            this.mnuCanvasAddVideoImageTemplate.Click += new System.EventHandler(this.mnuCanvasAddVideoImageTemplate_Click);
            // 
            // mnuCanvasImportPage
            // 
            this.mnuCanvasImportPage.Name = "mnuCanvasImportPage";
            this.mnuCanvasImportPage.Size = new System.Drawing.Size(213, 22);
            this.mnuCanvasImportPage.Text = "Import Page";
            this.mnuCanvasImportPage.Click += new System.EventHandler(this.mnuCanvasImportPage_Click);
            // 
            // mnuCanvasExportPage
            // 
            this.mnuCanvasExportPage.Name = "mnuCanvasExportPage";
            this.mnuCanvasExportPage.Size = new System.Drawing.Size(213, 22);
            this.mnuCanvasExportPage.Text = "Export Page";
            this.mnuCanvasExportPage.Click += new System.EventHandler(this.mnuCanvasExportPage_Click);
            // 
            // tabCtrl
            // 
            this.tabCtrl.AutoSelectAttachedControl = true;
            this.tabCtrl.CanReorderTabs = true;
            this.tabCtrl.CloseButtonVisible = true;
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedTab = this.tabGraphics;
            this.tabCtrl.Size = new System.Drawing.Size(392, 24);
            this.tabCtrl.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            this.tabCtrl.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Bottom;
            this.tabCtrl.TabIndex = 8;
            this.tabCtrl.Tabs.Add(this.tabGraphics);
            this.tabCtrl.Tabs.Add(this.tabMacros);
            this.tabCtrl.Tabs.Add(this.tabRc68);
            this.tabCtrl.Tabs.Add(this.tabRs232);
            this.tabCtrl.Tabs.Add(this.tabSense);
            this.tabCtrl.Text = "Tab Control";
            this.tabCtrl.ThemeAware = true;
            this.tabCtrl.SelectedTabChanged += new DevComponents.DotNetBar.TabStrip.SelectedTabChangedEventHandler(this.tabCtrl_SelectedTabChanged);
            // 
            // m_toolbar
            // 
            this.m_toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.goHome,
            this.toolStripSeparator1,
            this.lockCanvas,
            this.showBorders,
            this.drawMacroSymbols,
            this.toolStripSeparator2,
            this.showGrid,
            this.snapToGrid,
            this.gridColor,
            this.gridWidth});
            this.m_toolbar.Location = new System.Drawing.Point(0, 24);
            this.m_toolbar.Name = "m_toolbar";
            this.m_toolbar.Size = new System.Drawing.Size(392, 25);
            this.m_toolbar.TabIndex = 9;
            this.m_toolbar.Text = "Toolbar";
            // 
            // goHome
            // 
            this.goHome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.goHome.Image = ((System.Drawing.Image)(resources.GetObject("goHome.Image")));
            this.goHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.goHome.Name = "goHome";
            this.goHome.Size = new System.Drawing.Size(23, 22);
            this.goHome.Text = "Home";
            this.goHome.ToolTipText = "Go to the home page.";
            this.goHome.Click += new System.EventHandler(this.goHome_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // lockCanvas
            // 
            this.lockCanvas.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lockCanvas.Image = ((System.Drawing.Image)(resources.GetObject("lockCanvas.Image")));
            this.lockCanvas.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lockCanvas.Name = "lockCanvas";
            this.lockCanvas.Size = new System.Drawing.Size(23, 22);
            this.lockCanvas.Text = "Lock Canvas";
            this.lockCanvas.Click += new System.EventHandler(this.lockCanvas_Click);
            // 
            // showBorders
            // 
            this.showBorders.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showBorders.Image = ((System.Drawing.Image)(resources.GetObject("showBorders.Image")));
            this.showBorders.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showBorders.Name = "showBorders";
            this.showBorders.Size = new System.Drawing.Size(23, 22);
            this.showBorders.Text = "Show Borders";
            this.showBorders.ToolTipText = "Show borders around graphic objects.";
            this.showBorders.Click += new System.EventHandler(this.showBorders_Click);
            // 
            // drawMacroSymbols
            // 
            this.drawMacroSymbols.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.drawMacroSymbols.Image = ((System.Drawing.Image)(resources.GetObject("drawMacroSymbols.Image")));
            this.drawMacroSymbols.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.drawMacroSymbols.Name = "drawMacroSymbols";
            this.drawMacroSymbols.Size = new System.Drawing.Size(23, 22);
            this.drawMacroSymbols.Text = "Show Macro Symbol";
            this.drawMacroSymbols.Click += new System.EventHandler(this.drawMacroSymbols_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // showGrid
            // 
            this.showGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showGrid.Image = ((System.Drawing.Image)(resources.GetObject("showGrid.Image")));
            this.showGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showGrid.Name = "showGrid";
            this.showGrid.Size = new System.Drawing.Size(23, 22);
            this.showGrid.Text = "Show Grid";
            this.showGrid.ToolTipText = "Show the grid in the background.";
            this.showGrid.Click += new System.EventHandler(this.showGrid_Click);
            // 
            // snapToGrid
            // 
            this.snapToGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.snapToGrid.Image = ((System.Drawing.Image)(resources.GetObject("snapToGrid.Image")));
            this.snapToGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.snapToGrid.Name = "snapToGrid";
            this.snapToGrid.Size = new System.Drawing.Size(23, 22);
            this.snapToGrid.Text = "Snap To Grid";
            this.snapToGrid.ToolTipText = "Snap graphic objects to grid.";
            this.snapToGrid.Click += new System.EventHandler(this.snapToGrid_Click);
            // 
            // gridColor
            // 
            this.gridColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.gridColor.Image = ((System.Drawing.Image)(resources.GetObject("gridColor.Image")));
            this.gridColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.gridColor.Name = "gridColor";
            this.gridColor.Size = new System.Drawing.Size(23, 22);
            this.gridColor.Text = "Grid Color";
            this.gridColor.ToolTipText = "Change the grid color.";
            this.gridColor.Click += new System.EventHandler(this.gridColor_Click);
            // 
            // gridWidth
            // 
            this.gridWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gridWidth.DropDownWidth = 75;
            this.gridWidth.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.gridWidth.MaxLength = 2;
            this.gridWidth.Name = "gridWidth";
            this.gridWidth.Size = new System.Drawing.Size(75, 25);
            this.gridWidth.ToolTipText = "Change the width of the grid.";
            this.gridWidth.SelectedIndexChanged += new System.EventHandler(this.gridWidth_SelectedIndexChanged);
            // 
            // ctxMnuRC68
            // 
            this.ctxMnuRC68.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRC68Copy,
            this.mnuRC68Paste});
            this.ctxMnuRC68.Name = "ctxMnuGTL";
            this.ctxMnuRC68.Size = new System.Drawing.Size(145, 48);
            this.ctxMnuRC68.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMnuRC68_Opening);
            // 
            // mnuRC68Copy
            // 
            this.mnuRC68Copy.Name = "mnuRC68Copy";
            this.mnuRC68Copy.Size = new System.Drawing.Size(152, 22);
            this.mnuRC68Copy.Text = "Copy Macro";
            this.mnuRC68Copy.Click += new System.EventHandler(this.mnuCopyMacro_Click);
            // 
            // mnuRC68Paste
            // 
            this.mnuRC68Paste.Name = "mnuRC68Paste";
            this.mnuRC68Paste.Size = new System.Drawing.Size(144, 22);
            this.mnuRC68Paste.Text = "Paste Macro";
            this.mnuRC68Paste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // SP4
            // 
            this.Controls.Add(this.m_toolbar);
            this.Controls.Add(this.xtSenseSP4);
            this.Controls.Add(this.xtRs232Commands);
            this.Controls.Add(this.tabCtrl);
            this.DoubleBuffered = true;
            this.Name = "SP4";
            this.Size = new System.Drawing.Size(392, 354);
            this.Load += new System.EventHandler(this.SP4_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SP4_Layout);
            this.Controls.SetChildIndex(this.tabCtrl, 0);
            this.Controls.SetChildIndex(this.xtRs232Commands, 0);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.Controls.SetChildIndex(this.xtSenseSP4, 0);
            this.Controls.SetChildIndex(this.m_toolbar, 0);
            this.ctxMnuGTL.ResumeLayout(false);
            this.ctxMnuCanvas.ResumeLayout(false);
            this.m_toolbar.ResumeLayout(false);
            this.m_toolbar.PerformLayout();
            this.ctxMnuRC68.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// On load the sense panel is centred and the Graphics tab's click logic runs, which
        /// unlocks the canvas and refreshes the macro display, before the Graphics tab is selected.
        /// </summary>
        private void SP4_Load(object sender, EventArgs e)
        {
            CenterControl(xtSenseSP4);
            tabGraphics_Click(null, new EventArgs());
            tabCtrl.SelectedTab = tabGraphics;
        }

        /// <summary>
        /// Besides the designer components, it releases the forms and the RC68 list this control
        /// owns. The RC68 tab is detached first so it no longer points at the disposed list, and
        /// each field is nulled so a second call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_frmGraphics != null)
                {
                    m_frmGraphics.Dispose();
                    m_frmGraphics = null;
                }

                if (m_frmPrjOverview != null)
                {
                    m_frmPrjOverview.Dispose();
                    m_frmPrjOverview = null;
                }

                if (m_rc68Ctrl != null)
                {
                    tabRc68.AttachedControl = null;
                    m_rc68Ctrl.Dispose();
                    m_rc68Ctrl = null;
                }
           }
            base.Dispose(disposing);
        }

        #region Overridden from BaseUnit
        #region Properties

        /// <summary>
        /// Builds a new list on each read. The project overview entry is null until Initialize has
        /// run.
        /// </summary>
        public override System.Collections.ArrayList DockableForms
        {
            get
            {
                return new System.Collections.ArrayList() { m_frmGraphics, m_frmMacroList, m_frmPrjOverview };
            }
        }
        #endregion

        /// <summary>
        /// Supplies the macro list used by the base control, already bound to the client engine.
        /// </summary>
        protected override BaseMacroList CreateCommandListControl()
        {
            MacroListSP4 macroList = new MacroListSP4();
            macroList.ClientEngine = this.ClientEngine;
            return macroList;
        }
        #region Private Methods

        /// <summary>
        /// Collects the new top-left point of each moved graphic and the GTL stored in its Tag,
        /// converts the points to work-rectangle coordinates and asks the engine to move the GTLs.
        /// The move is reported as allowed only when the engine is a CDETxnEngine; otherwise false
        /// is returned and nothing is sent. The point array has one slot per graphic in the
        /// collection.
        /// </summary>
        protected bool Canvas_GraphicsMoved(GraphicCollection coll)
        {
            bool bAllow = false;
            CDETxnEngine txnEng = TxnEngine as CDETxnEngine;
            if (txnEng != null)
            {
               List<GUIGTL> gtlList = new List<GUIGTL>();
               UInt32 nIndex = 0;
               Point[] topLeftPoints = new Point[coll.Count];
               GUIGTL gtl;
               foreach (Graphic g in coll)
               {
                  topLeftPoints[nIndex++] = g.Location;
                  gtl = (GUIGTL)g.Tag;
                  if (gtl != null)
                  {
                     gtlList.Add(gtl);
                  }
               }
               txnEng.MoveGTL(gtlList, ChangeCoordinateSystem(topLeftPoints));
               bAllow = true;
            }
            return bAllow;
        }

        /// <summary>
        /// A full-video current page takes the new background itself; any other page, or no current
        /// page, sends it to the universal page. The background is set before the display event is
        /// raised and memory recalculated, so listeners and the memory count both see the new
        /// image.
        /// </summary>
        protected virtual void UpdateBackground(Bitmap bg)
        {
            if (TxnEngineSP4 != null)
            {
                GUIPage page = null;
                if (TxnEngineSP4.CurrentPage != null && TxnEngineSP4.CurrentPage.IsFullVideoPage)
                {
                    page = TxnEngineSP4.CurrentPage;
                }
                else
                {
                    page = TxnEngineSP4.UniversalPage;
                }

                if (page != null)
                { 
                    page.SetBackground(bg, TxnEngineSP4.DroppableRegion.Size);
                    TxnEngineSP4.RaiseBackgroundDisplayEvent();
                    TxnEngineSP4.CalculateMemory();
                }
            }
        }

        /// <summary>
        /// Chooses where new objects go. Normally that is the current page. When there is no
        /// current page, or when a source is being added and the current page includes the
        /// universal page, the universal page is used instead. Without an engine the result is
        /// null.
        /// </summary>
        protected GUIPage GetDestinationPage(bool bSource)
        {
            GUIPage destPage = null;
            if (TxnEngine != null)
            {
                destPage = TxnEngine.CurrentPage;
                if (destPage == null || (bSource && destPage.IncludeUniversal))
                {
                    destPage = TxnEngine.UniversalPage;
                }
            }
            return destPage;
        }

        /// <summary>
        /// Looks up the image's keywords in the graphic library when one is available, then adds a
        /// button view at the converted drop point. A source key is sent to the page chosen by
        /// GetDestinationPage(true), so it can land on the universal page.
        /// </summary>
        private void AddButton(CImageThumb imgData, Point location, bool bSource)
        {
            if (imgData != null)
            {
                List<string> words = null;
                if (ClientEngine != null && ClientEngine.GraphicLibrary != null)
                {
                    words = ClientEngine.GraphicLibrary.GetKeywords(imgData.FullImageName);
                }
                if (TxnEngineSP4 != null)
                {
                    GUIGTL GTL = TxnEngineSP4.AddGTLView(GraphicType.GfxObjTypeButton, imgData.Name, imgData.GetImageList(), words, ChangeCoordinateSystem(location), bSource, GetDestinationPage(bSource));
                    GTLAdded(GTL);
                }
            }
        }

        /// <summary>
        /// Only the parent page is refreshed; the list itself is not read, so all GTLs passed must
        /// belong to that page for the view to show them.
        /// </summary>
        protected void GTLsAdded(List<GUIGTL> GTLList, GUIPage parentPage)
        {
            if (TxnEngine != null)
            {
                RaiseRefreshPageEvent(parentPage);      //this will refresh the view
            }
        }

        /// <summary>
        /// Every insert path ends here. The graphics form's current style is stored on the engine,
        /// the new object's parent page is refreshed, and the object is selected so its properties
        /// show at once. A null GTL, for example from a failed engine call, is ignored.
        /// </summary>
        protected void GTLAdded(GUIGTL GTL)
        {
            if (GTL != null && TxnEngine != null)
            {
                TxnEngineSP4.SetCurrentGraphicStyleName(m_frmGraphics.CurrentGraphicStyle);

                List<GUIGTL> GTLList = new List<GUIGTL>();
                GTLList.Add(GTL);
                GTLsAdded(GTLList, GetParentPage(GTL));

                SelectGTL(GTL);
            }
        }

        protected override bool ButtonsTransparent
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Dispatches on the dropped image's type. A single-page image becomes the background,
        /// using its first bitmap. Buttons and source keys become button views; the last argument
        /// marks a source. Image lists become an unnamed object. Other types are ignored. Focus
        /// returns to the canvas afterwards whenever an image was dropped.
        /// </summary>
        protected override void ImageDroppedOnCanvas(CImageThumb imgData, Point topLeft, Graphic g)
        {
            if (imgData != null)
            {
                switch (imgData.ImageType)
                {
                    case ImageType.ImageTypeSinglePage:
                        UpdateBackground(imgData.GetBitmap(0));
                        break;
                    case ImageType.ImageTypeButton:
                        AddButton(imgData, topLeft, false);
                        break;
                    case ImageType.ImageTypeSourceKey:
                        AddButton(imgData, topLeft, true);
                        break;
                    case ImageType.ImageTypeImageList:
                        AddImageList(imgData.GetImageList(), topLeft);
                        break;
                    default:
                        break;
                }
                Canvas.Focus();
            }
        }

        /// <summary>
        /// Adds the bitmaps as an object of unknown graphic type with no name and no keywords,
        /// never as a source, on the page chosen for non-source objects.
        /// </summary>
        private void AddImageList(List<Bitmap> bmpList, Point location)
        {
            if (TxnEngineSP4 != null)
            {
                List<string> words = null;
                GUIGTL GTL = TxnEngineSP4.AddGTLView(GraphicType.GfxObjTypeUnknown, String.Empty, bmpList, words, ChangeCoordinateSystem(location), false, GetDestinationPage(false));
                GTLAdded(GTL);
            }
        }

        protected override bool AllowDropOnCanvas
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Dropping a page onto a touchable GTL makes that page the GTL's target, then refreshes
        /// the GTL's parent page and selects it. Drops onto anything else, or with no graphic under
        /// the point, change nothing.
        /// </summary>
        protected override void PageDroppedOnCanvas(GUIPage page, Point topLeft, Graphic g)
        {
            if (page != null && g != null)
            {
                GUIGTL touchTrigger = g.Tag as GUIGTL;
                if (touchTrigger != null && touchTrigger.IsTouchable)
                {
                    touchTrigger.Page = page;
                    this.RaiseRefreshPageEvent(GetParentPage(touchTrigger));
                    this.SelectGTL(touchTrigger);
                }
            }
        }

        /// <summary>
        /// Allows a copy only when the drop point is over a graphic whose GTL is touchable,
        /// matching what PageDroppedOnCanvas will accept.
        /// </summary>
        protected override DragDropEffects GetAllowPageDragOnCanvas(GUIPage page, Point topLeft)
        {
            DragDropEffects allow = DragDropEffects.None;
            if (page != null)
            {
                Graphic g = Canvas.GetGraphicAtPoint(topLeft);
                if (g != null)
                {
                    GUIGTL gtl = g.Tag as GUIGTL;
                    if (gtl != null && gtl.IsTouchable)
                    {
                        allow = DragDropEffects.Copy;
                    }
                }
            }
            return allow;
        }

        /// <summary>
        /// After the base selection, the engine shows the properties of SelectedItem on the status
        /// bar. That item depends on the active tab, so it may be an RC68, sense or RS232 item
        /// rather than a GTL.
        /// </summary>
        public override void SelectGTL(GUIGTL parentItem, GUIGTL item, MouseEventArgs mouseArgs, bool bSelectMultiple, bool bNavigate)
        {
            base.SelectGTL(parentItem, item, mouseArgs, bSelectMultiple, bNavigate);

            CDETxnEngine e = TxnEngine as CDETxnEngine;
            if (e!=null)
            {
                e.DisplayGTLPropsOnStatusBar(SelectedItem as GUIGTL);
            }
        }

        /// <summary>
        /// A source GTL is its own parent; any other GTL is selected under the engine's current
        /// source GTL. Whether the view navigates afterwards is decided by NavigateAfterSelectedGTL
        /// for that GTL.
        /// </summary>
        private void SelectGTL(GUIGTL GTL)
        {
            if (GTL != null && TxnEngine != null)
            {
                GUIGTL sourceGTL = GTL.IsSource ? GTL : TxnEngine.CurrentSourceGTL;
                SelectGTL(sourceGTL, GTL, null, false, NavigateAfterSelectedGTL(GTL));
            }
        }

        /// <summary>
        /// Images can be dropped only while the Graphics tab is selected. A single-page image,
        /// which becomes the background, is always accepted. Other images are accepted only when
        /// the engine reports that a button can be added, or when no SP4 engine is present to ask.
        /// </summary>
        protected override DragDropEffects GetAllowImageDragOnCanvas(CImageThumb img, Point topLeft)
        {
            DragDropEffects allow = DragDropEffects.None;
            if (img != null && tabCtrl.SelectedTab == tabGraphics)
            {
                if (img.ImageType == ImageType.ImageTypeSinglePage)
                {
                    allow = DragDropEffects.Copy;
                }
                else if (TxnEngineSP4 != null)
                {
                    if (TxnEngineSP4.CanButtonBeAdded)
                    {
                        allow = DragDropEffects.Copy;
                    }
                }
                else
                {
                    allow = DragDropEffects.Copy;
                }
            }
            return allow;
        }

        /// <summary>
        /// The engine may raise this event off the UI thread; in that case the update is posted
        /// asynchronously with BeginInvoke, otherwise it is applied directly.
        /// </summary>
        private void TxnEngine_UpdateStatusBar(string type, Point topLeft)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateStatusBarDelegate(OnUpdateStatusBar), new object[] { type, topLeft });
            }
            else
            {
                OnUpdateStatusBar(type, topLeft);
            }
        }

        /// <summary>
        /// Does nothing without an engine. An empty type keeps the previous type text, so callers
        /// that only know a position, such as the drag handler, pass String.Empty.
        /// </summary>
        protected void OnUpdateStatusBar(string GTLType, Point topLeft)
        {
            if (TxnEngine != null)
            {
                if (GTLType != string.Empty)
                {
                    sbpGTLType.Text = GTLType;
                }
                string text = String.Format("X={0}, Y={1}", new object[] { topLeft.X, topLeft.Y });
                sbpPosition.Text = text;
            }
        }

        /// <summary>
        /// Places a label at the last mouse-down point, converted to work-rectangle coordinates, on
        /// the non-source destination page.
        /// </summary>
        private void AddLabel()
        {
            GUIGTL GTL = TxnEngineSP4.CreateLabel(ChangeCoordinateSystem(m_cursorLoc), GetDestinationPage(false));
            GTLAdded(GTL);
        }

        /// <summary>
        /// Uses the same engine call as AddTextButton, but never as a source and with the third
        /// argument set to true.
        /// </summary>
        private void InsertTransparentButton()
        {
            GUIGTL GTL = TxnEngineSP4.CreateTextGTL(ChangeCoordinateSystem(m_cursorLoc), false, true, GetDestinationPage(false));
            GTLAdded(GTL);
        }

        /// <summary>
        /// The source flag both marks the new button as a source and picks the destination page, so
        /// text sources can go to the universal page.
        /// </summary>
        private void AddTextButton(bool source)
        {
            GUIGTL GTL = TxnEngineSP4.CreateTextGTL(ChangeCoordinateSystem(m_cursorLoc), source, false, GetDestinationPage(source));
            GTLAdded(GTL);
        }

        /// <summary>
        /// Loads the PIP image and its background, trying the icons folder first and the embedded
        /// resources second. The same thumbnail object is reused by changing FullImageName between
        /// the two loads. Both bitmaps are required; if either is still null nothing is added. The
        /// PIP rectangle starts at (160,120) with the size of the PIP bitmap.
        /// </summary>
        private void EnablePip()
        {
            CImageThumb imgData = new CImageThumb(GetPipImagePath() + PIP_IMAGE_NAME);
            Bitmap pip = imgData.GetImageData();
            if (pip == null)
            {
                // failed to get the image from file, try loading from the resources
                pip = ControlUtilities.GetBitmapFromResource(RESOURCE_PIP_IMAGE_NAME);
            }

            imgData.FullImageName = GetPipImagePath() + PIP_BACKGROUND_IMAGE_NAME;
            Bitmap fullVideo = imgData.GetImageData();
            if (fullVideo == null)
            {
                // failed to get the image from file, try loading from the resources
                fullVideo = ControlUtilities.GetBitmapFromResource(RESOURCE_PIP_BACKGROUND_IMAGE_NAME);
            }

            if (pip != null && fullVideo != null)
            {
                Point topLeft = (new Point(PIP_IMAGE_POSITION_X, PIP_IMAGE_POSITION_Y));
                Rectangle rect = new Rectangle(topLeft, pip.Size);
                if (TxnEngineSP4 != null)
                {
                    GUIGTL GTL = TxnEngineSP4.AddPip(pip, ChangeCoordinateSystem(rect), fullVideo, GetDestinationPage(false));
                    GTLAdded(GTL);
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the client engine or its directories are missing, in which
        /// case the image loads use the bare file name.
        /// </summary>
        private string GetPipImagePath()
        {
            string path = string.Empty;
            if (ClientEngine != null && ClientEngine.GUIAppDirectories != null)
            {
                path = ClientEngine.GUIAppDirectories.GetDirectoryName(AppDirectoryType.ADGUIICONS) + PIP_IMAGE_PATH;
            }

            return path;
        }

        /// <summary>
        /// Works only when the current page is a full-video page. The user picks a .bmp or .png
        /// file. A file that cannot be opened as a bitmap shows an error and leaves the page
        /// unchanged; otherwise the background is set, the display event raised and memory
        /// recalculated, as in UpdateBackground. The dialog is disposed whether or not a file was
        /// chosen.
        /// </summary>
        private void InsertFullVideoTemplate()
        {
            if (TxnEngineSP4 != null && TxnEngineSP4.CurrentPage != null && TxnEngineSP4.CurrentPage.IsFullVideoPage)
            {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.Filter = "Image Files(*.bmp;*.png)|*.bmp;*.png";
                openFile.Multiselect = false;
                openFile.CheckPathExists = true;
                if (openFile.ShowDialog(Parent) == DialogResult.OK)
                {
                    Bitmap bmp = null;
                    try
                    {
                        bmp = new Bitmap(openFile.FileName);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error loading image file.\n", "Universal Dragon", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    if (bmp != null)
                    {
                        TxnEngineSP4.CurrentPage.SetBackground(bmp, TxnEngineSP4.DroppableRegion.Size);
                        TxnEngineSP4.RaiseBackgroundDisplayEvent();
                        TxnEngineSP4.CalculateMemory();
                    }
                }
                openFile.Dispose();
            }
        }

        /// <summary>
        /// Inserts a text box at the last mouse-down point on the non-source destination page.
        /// </summary>
        private void AddTextBox()
        {
            GUIGTL GTL = TxnEngineSP4.CreateTextBox(ChangeCoordinateSystem(m_cursorLoc), GetDestinationPage(false));
            GTLAdded(GTL);
        }

        /// <summary>
        /// The layout argument decides the bar's orientation; the menu handlers pass HorzRight for
        /// horizontal bars and VertTop for vertical ones.
        /// </summary>
        private void AddBar(GfxBarLayoutType eBarType)
        {
            GUIGTL GTL = TxnEngineSP4.AddBar(eBarType, ChangeCoordinateSystem(m_cursorLoc), GetDestinationPage(false));
            GTLAdded(GTL);
        }

        /// <summary>
        /// The confirmation only appears when the GTL points to a page, because clearing it can
        /// remove that page from the project. Answering No leaves everything as it was. The parent
        /// page is refreshed only in that page case; clearing a GTL with no page changes its
        /// navigation type without a refresh.
        /// </summary>
        private void ClearGTLNavigationAttribs(GUIGTL GTL)
        {
            if (GTL != null && TxnEngineSP4 != null)
            {
                bool bContinue = true;
                bool bRefresh = false;
                if (GTL.Page != null)
                {
                    bContinue = (MessageBox.Show(this.ParentForm, "If no other button points to this page, this page will be removed from your project.\r\n\r\nAre you sure you want to do this?", "Clear Navigation Attributes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                    bRefresh = true;
                }
                if (bContinue)
                {
                    TxnEngineSP4.SetNavigationType(GTL, NavigationType.NavigationTypeNone);
                    if (bRefresh)
                    {
                        this.RaiseRefreshPageEvent(GetParentPage(GTL));
                    }
                }
            }
        }

        /// <summary>
        /// Inserts an MRC88-emulation bar of the given kind and layout at the last mouse-down
        /// point, only when an SP4 engine is present.
        /// </summary>
        private void InsertMRC88EmulBarObject(GfxBarMrcEmulationType eBarType, GfxBarLayoutType eLayout)
        {
            if (TxnEngineSP4 != null)
            {
                GUIGTL GTL = TxnEngineSP4.CreateEmulBar(eBarType, eLayout, ChangeCoordinateSystem(m_cursorLoc), GetDestinationPage(false));
                GTLAdded(GTL);
            }
        }

        /// <summary>
        /// Inserts one of the MRC88 text displays (informational, status or metadata) at the last
        /// mouse-down point.
        /// </summary>
        private void InsertMRC88TextBarObject(GfxTextMrcEmulationType eTextType)
        {
            GUIGTL GTL = TxnEngineSP4.CreateEmulText(eTextType, ChangeCoordinateSystem(m_cursorLoc), GetDestinationPage(false));
            GTLAdded(GTL);
        }

        /// <summary>
        /// Only the position on the status bar changes while dragging; the empty type keeps the
        /// current type text. Returning true lets the graphic continue to move.
        /// </summary>
        protected bool Canvas_GraphicMoving(Point pt)
        {
            OnUpdateStatusBar(String.Empty, pt);
            return true;   // Yes let it move
        }

        /// <summary>
        /// The RS232 list fills the height left under the tab strip and toolbar; with the control
        /// at its 354-pixel design height that is 354 - 49 = 305. The RC68 list and sense panel are
        /// recentred on every layout pass.
        /// </summary>
        private void SP4_Layout(object sender, LayoutEventArgs e)
        {
            xtRs232Commands.Height = this.ClientRectangle.Height - BarHeights;
            CenterControl(m_rc68Ctrl);
            CenterControl(xtSenseSP4);
        }

        /// <summary>
        /// Forwards the tab change to listeners of the base-unit toolbar event, passing the new tab
        /// along with the event arguments.
        /// </summary>
        private void tabCtrl_SelectedTabChanged(object sender, DevComponents.DotNetBar.TabStripTabChangedEventArgs e)
        {
            if(e != null)
            {
                RaiseChangeBaseUnitToolBarEvent(e.NewTab, e);
            }
        }

        protected void Canvas_DoubleClick(object sender, EventArgs e)
        {
            // Used to bypass the GTL double click stuff and go to the HOME page instead
            //
            GotoHomePage();
        }

        /// <summary>
        /// PIP objects are resized through the engine with a converted rectangle, because the
        /// engine adjusts them and later reports back through ResizePipWindows. Other GTLs take the
        /// rectangle as given. Either way the properties change is reported, the canvas repainted
        /// and the properties form refreshed. False is returned in every case.
        /// </summary>
        protected bool Canvas_GraphicResized(Graphic g, Rectangle rect, Graphic.ResizeHandle dir)
        {
            if (TxnEngineSP4 != null)
            {
                ResizeGraphicDirection resizeDir = (ResizeGraphicDirection)dir;
                GUIGTL GTL = g.Tag as GUIGTL;
                if (GTL != null)
                {
                    if (GTL.IsPIP)
                    {
                        TxnEngineSP4.ResizePIP(g.Key, ChangeCoordinateSystem(rect), resizeDir);
                    }
                    else
                    {
                        GTL.SetCoordinates(rect);
                    }

                    OnGTLPropertiesChange(GTL);
                    Canvas.Refresh();
                    UpdateGTLPropertiesForm();
                }
            }
            return false;
        }

        /// <summary>
        /// Remembers where the canvas was clicked. The insert commands and Paste Object place objects at this
        /// point. A right click also switches the canvas to the canvas context menu before the page
        /// properties and menu state are updated.
        /// </summary>
        protected override bool Canvas_CanvasMouseDown(object sender, MouseEventArgs e)
        {
            // pasteAt is set along with m_cursorLoc, so Paste Object drops at the same point the
            // insert commands use. UpdateCanvasMenu then enables the canvas menu items for the
            // current page before the menu can open.
            base.Canvas_CanvasMouseDown(sender, e);
            m_cursorLoc = new Point(e.X, e.Y);
            pasteAt = m_cursorLoc;
            if (e.Button == MouseButtons.Right)
            {
                SetCanvasCtxMenu();
            }

            this.UpdatePageProperiesForm();
            UpdateCanvasMenu();
            return true;
        }

        /// <summary>
        /// The engine initialises its sense data before the panel is given the engine and reads the
        /// trigger and power-management objects. Each object is assigned only when its dictionary
        /// has an entry, keyed by the panel's Sense and Source values, which InitializeComponent
        /// sets to 1; a missing entry leaves the panel's object null.
        /// </summary>
        private void InitializeSense()
        {
            if (TxnEngineSP4 != null)
            {
                TxnEngineSP4.InitializeSenses();
                xtSenseSP4.ProjectTxnEngine = TxnEngineSP4;
                xtSenseSP4.ItemsClickEvent += new GUICommon.ItemsClickDelegate(ItemsClickEventHandler);
                SortedDictionary<uint, GUIBase> triggers = TxnEngineSP4.SenseTriggersObjects;
                if (triggers != null && triggers.ContainsKey(xtSenseSP4.Sense))
                {
                    xtSenseSP4.SenseObject = triggers[xtSenseSP4.Sense] as GUISenseTrigger;
                }
                SortedDictionary<uint, GUIBase> powers = TxnEngineSP4.PowerManagementObjects;
                if (powers != null && powers.ContainsKey(xtSenseSP4.Sense))
                {
                    xtSenseSP4.PowerObject = powers[xtSenseSP4.Source] as GUIPowerManagement;
                }

            }
        }

        /// <summary>
        /// Applies the engine's adjusted point and direction to the currently selected canvas
        /// object, so a PIP resize stays within the engine's limits.
        /// </summary>
        private void m_txnEngine_ResizePipWindow(Point point, ResizeGraphicDirection dir)
        {
            // Reanchor applies operation on all objects. Use this to take in account
            // the modified values
            Canvas.SelectedObject.Resize(point, (MinoVel.Graphic.ResizeHandle)dir);
        }

        /// <summary>
        /// Wires the RS232, RC68 and sense views to engine data before the base InitializeInternal
        /// runs. The four status labels are appended after whatever the status bar already holds.
        /// The status bar then starts at "X=0, Y=0", and the project overview form is created last.
        /// </summary>
        public override void Initialize()
        {
            InitializeRs232();
            InitializeRc68();
            InitializeSense();
            InitializeInternal();
            if(statusBar != null)
            {
                statusBar.Items.Add(sbpBmpMemCount);
                statusBar.Items.Add(sbpGfxMemCount);
                statusBar.Items.Add(sbpGTLType);
                statusBar.Items.Add(sbpPosition);
            }

            OnUpdateStatusBar(String.Empty, new Point(0,0));
            CreatePrjOverviewForm();
        }
        #endregion

        /// <summary>
        /// Returns the item of the visible view: the RC68 list's selection, the sense trigger or
        /// power object, or the selected RS232 entry. The base canvas selection is used on the
        /// graphics and macros tabs, and on the sense tab when neither sense option is chosen.
        /// </summary>
        public override GUIBase SelectedItem
        {
            get
            {
                GUIBase item = base.SelectedItem;
                if (tabCtrl.SelectedTab == tabRc68)
                {
                    item = m_rc68Ctrl.SelectedItem; // returns an null if there isn't one...
                }
                else if (tabCtrl.SelectedTab == tabSense)
                {
                    if (xtSenseSP4.IsSenseTriggerSelected)
                    {
                        item = xtSenseSP4.SenseObject;
                    }
                    else if (xtSenseSP4.IsPowerManagementSelected)
                    {
                        item = xtSenseSP4.PowerObject;
                    }
                }
                else if (tabCtrl.SelectedTab == tabRs232)
                {
                    item = xtRs232Commands.SelectedRS232;
                }
                return item;
            }
        }

        /// <summary>
        /// Handles only "Graphics" and "Macros"; other names, or the tab that is already selected,
        /// change nothing. After selecting the tab it calls that tab's click handler itself, so the
        /// canvas lock state and macro display follow.
        /// </summary>
        public override void ChangeSelectTab(string tabName)
        {
            DevComponents.DotNetBar.TabItem selectedTab = null;
            EventHandler tabClickMethod = null;
            switch (tabName)
            {
                case "Graphics":
                    selectedTab = tabGraphics;
                    tabClickMethod = tabGraphics_Click;
                    break;
                case "Macros":
                    selectedTab = tabMacros;
                    tabClickMethod = tabMacros_Click;
                    break;
            }
            if (selectedTab != null && selectedTab != tabCtrl.SelectedTab)
            {
                tabCtrl.SelectedTab = selectedTab;
                if (tabClickMethod != null)
                {
                    tabClickMethod(selectedTab, new EventArgs());
                }
            }
        }


        /// <summary>
        /// A double-click on a graphic navigates from the selected GTL rather than from the graphic
        /// passed in, and always reports the click as handled.
        /// </summary>
        protected bool Canvas_GraphicMouseDoubleClick(Graphic g, Canvas canvas, MouseEventArgs e)
        {
            Navigate(SelectedItem as GUIGTL);
            return true;
        }

        /// <summary>
        /// Moves only the rectangle's location; the size is unchanged.
        /// </summary>
        protected Rectangle ChangeCoordinateSystem(Rectangle rect)
        {
            Rectangle retVal = rect;
            retVal.Location = ChangeCoordinateSystem(retVal.Location);
            return retVal;
        }

        /// <summary>
        /// Subtracts the work rectangle's origin. With WorkRect at (10,20), the canvas point
        /// (50,60) becomes (40,40); with the design-time WorkRect at (0,0) points pass through
        /// unchanged.
        /// </summary>
        protected Point ChangeCoordinateSystem(Point pt)
        {
            Point retVal = pt;
            Rectangle workRect = Canvas.WorkRect;
            retVal.X -= workRect.X;
            retVal.Y -= workRect.Y;
            return retVal;
        }

        /// <summary>
        /// Returns null, not an empty array, for a null or empty input; otherwise each point is
        /// converted in order.
        /// </summary>
        protected Point[] ChangeCoordinateSystem(Point[] pts)
        {
            Point[] retVals = null;
            if (pts != null && pts.Length > 0)
            {
                retVals = new Point[pts.Length];
                for (int i = 0; i < pts.Length; i++)
                {
                    retVals[i] = ChangeCoordinateSystem(pts[i]);
                }
            }
            return retVals;
        }

        /// <summary>
        /// Copies the engine's current object selection, which Paste Object can later place on the
        /// canvas.
        /// </summary>
        protected virtual void CopyObject()
        {
            if (TxnEngineSP4 != null)
            {
                TxnEngineSP4.Copy();
            }
        }

        /// <summary>
        /// Pastes at the last canvas mouse-down point, converted. When the paste moves the engine
        /// to another page, the page-changed event is raised. The page list is refreshed and the
        /// engine's result returned whenever a paste was attempted. False is returned without
        /// touching anything when there is no engine or nothing can be pasted.
        /// </summary>
        protected bool PasteObject(PasteLocationType loc)
        {
            bool bRet = false;
            if (TxnEngine != null && TxnEngineSP4 != null && TxnEngineSP4.CanPasteToCanvas)
            {
                GUIPage currentPage = CurrentPage;
                bRet = TxnEngineSP4.Paste(XTPasteDestinationType.XTPasteDestinationObject, ChangeCoordinateSystem(new Point(pasteAt.X, pasteAt.Y)), loc);
                UpdateMacroDisplay(TxnEngine);
                if(!GUIBase.Equals(CurrentPage, currentPage))
                {
                    RaisePageChangedEvent(null, CurrentPage);
                }
                RaiseRefreshPageEvent(CurrentPage);     //refresh page list   
            }

            return bRet;
        }

        /// <summary>
        /// Asks for confirmation only when something is selected. Each selected item is cast to
        /// GUIGTL, and items of another type become null entries. After a successful delete the
        /// state is synchronised with the server, and the page-changed and refresh events follow; a
        /// failed delete raises neither.
        /// </summary>
        protected override void Delete()
        {
            if (TxnEngineSP4 != null)
            {
                List <GUIBase> GTLList = SelectedGTLs;
                if (GTLList != null && GTLList.Count > 0)
                {
                    DialogResult result = MessageBox.Show("Are you sure you want to delete the selected buttons?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        List <GUIGTL> gtlList = GTLList.ConvertAll<GUIGTL>(delegate(GUIBase item)
                        {
                            return item as GUIGTL;
                        });

                        GUIPage currentPage = CurrentPage;
                        bool bRet = TxnEngineSP4.DeleteGTLs(gtlList);
                        if (bRet)
                        {
                            this.SynchronizeStateWithServer(true);

                            if (!GUIBase.Equals(CurrentPage, currentPage))
                            {
                                RaisePageChangedEvent(null, CurrentPage);
                            }
                            RaiseRefreshPageEvent(CurrentPage);
                        }
                    }
                }
            }
        }

        private void tabRc68_Click(object sender, EventArgs e)
        {
            UpdateMacroDisplay(TxnEngine);
        }

        /// <summary>
        /// Switching to Graphics unlocks the canvas for editing, while the Macros tab below locks
        /// it.
        /// </summary>
        private void tabGraphics_Click(object sender, EventArgs e)
        {
            LockCanvas = false;
            UpdateMacroDisplay(TxnEngine);
        }

        private void tabRs232_Click(object sender, EventArgs e)
        {
            UpdateMacroDisplay(TxnEngine);
        }

        private void tabSense_Click(object sender, EventArgs e)
        {
            UpdateMacroDisplay(TxnEngine);
        }

        private void tabMacros_Click(object sender, EventArgs e)
        {
            LockCanvas = true;
            UpdateMacroDisplay(TxnEngine);
        }

        private void mnuGTLProperties_Click(object sender, EventArgs e)
        {
            ShowPropertiesForm();
        }

        private void mnuGTLDelete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void mnuGTLNavigate_Click(object sender, EventArgs e)
        {
            Navigate(SelectedItem as GUIGTL);
        }

        /// <summary>
        /// One handler serves all four navigation items and tells them apart by sender. Only the
        /// new-page case refreshes the parent page, because it adds a page; the clear case
        /// refreshes inside ClearGTLNavigationAttribs when needed.
        /// </summary>
        private void mnuGTLSetNavigation_Click(object sender, EventArgs e)
        {
            GUIGTL GTL = SelectedItem as GUIGTL;
            if (GTL != null && TxnEngineSP4 != null)
            {
                if (sender == mnuGTLInsertNewPage)
                {
                    TxnEngineSP4.SetNavigationType(GTL, NavigationType.NavigationTypeGotoNew);
                    RaiseRefreshPageEvent(GetParentPage(GTL));
                }
                else if (sender == mnuGTLInsertPrevPage)
                {
                    TxnEngineSP4.SetNavigationType(GTL, NavigationType.NavigationTypeGotoPrev);
                }
                else if (sender == mnuGTLInsertGotoHomePage)
                {
                    TxnEngineSP4.SetNavigationType(GTL, NavigationType.NavigationTypeGotoHome);
                }
                else if (sender == mnuGTLClearNavAttr)
                {
                    ClearGTLNavigationAttribs(GTL);
                }
            }
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            PasteMacro(TxnEngine, SelectedItem);
        }

        private void mnuCopyMacro_Click(object sender, EventArgs e)
        {
            CopyMacro(TxnEngine, SelectedItem);
        }

        private void mnuGTLCopyObject_Click(object sender, EventArgs e)
        {
            CopyObject();
        }

        /// <summary>
        /// UpdateGTLMenu sets this item's text to "Unlock" for a locked GTL, so the text decides
        /// the action: "Unlock" unlocks, anything else locks.
        /// </summary>
        private void mnuGTLLock_Click(object sender, EventArgs e)
        { 
           ToolStripMenuItem singleItem = sender as ToolStripMenuItem;
           bool bLock = true;
           if (singleItem != null && singleItem.Text.Equals("Unlock"))
           {
             bLock = false;
           }

           LockGTL(bLock);
        }

        /// <summary>
        /// After each selected GTL's lock flag changes, the matching canvas button's resize and
        /// move behaviours are reset from the GTL's IsResizable and CanMoveByDragging values, read
        /// after the change.
        /// </summary>
        private void LockGTL(bool bLock)
        {
           if (TxnEngineSP4 != null)
           {
              foreach(GUIGTL GTL in SelectedGTLs)
              {
                 GTL.IsLocked = bLock;
                 GraphicButton gtlBtn = FindGraphic(Canvas.GraphicCollection, GTL) as GraphicButton;
                 gtlBtn.set_Behavior(Graphic.GraphicBehaviorFlags.ResizableFlag, GTL.IsResizable);
                 gtlBtn.set_Behavior(Graphic.GraphicBehaviorFlags.MoveableFlag, GTL.CanMoveByDragging);
              }
           }
        }

        /// <summary>
        /// The engine aligns the selected GTLs, then the selected canvas graphics are updated from
        /// the new GTL coordinates.
        /// </summary>
        private void mnuGTLAlignVertical_Click(object sender, EventArgs e)
        {
            TxnEngineSP4.AlignGTLs(AlignMentType.AlignVertically);
            UpdateGTLCoordinates(Canvas.SelectedGraphicCollection);
        }

        private void mnuGTLAlignHorizontal_Click(object sender, EventArgs e)
        {
            TxnEngineSP4.AlignGTLs(AlignMentType.AlignHorizontally);
            UpdateGTLCoordinates(Canvas.SelectedGraphicCollection);
        }

        /// <summary>
        /// The canvas menu is assigned on every right-click on empty canvas, which replaces
        /// whatever menu the canvas held before.
        /// </summary>
        private void SetCanvasCtxMenu()
        {
            Canvas.ContextMenuStrip = ctxMnuCanvas;
        }

        private void mnuCanvasInsertLabel_Click(object sender, EventArgs e)
        {
            AddLabel();
        }

        private void mnuCanvasInsertTextButton_Click(object sender, EventArgs e)
        {
            AddTextButton(false);
        }

        private void mnuCanvasInsertTextSource_Click(object sender, EventArgs e)
        {
            AddTextButton(true);
        }

        private void mnuCanvasInsertTransparentButton_Click(object sender, EventArgs e)
        {
            InsertTransparentButton();
        }

        private void mnuCanvasInsertTextbox_Click(object sender, EventArgs e)
        {
            AddTextBox();
        }

        private void mnuCanvasInsertHorzBar_Click(object sender, EventArgs e)
        {
            AddBar(GfxBarLayoutType.GfxBarLayoutTypeHorzRight);
        }

        private void mnuCanvasInsertVertBar_Click(object sender, EventArgs e)
        {
            AddBar(GfxBarLayoutType.GfxBarLayoutTypeVertTop);
        }

        private void mnuCanvasInfoDisp_Click(object sender, EventArgs e)
        {
            InsertMRC88TextBarObject(GfxTextMrcEmulationType.GfxTextMrcEmulationTypeDisplay);
        }

        private void mnuCanvasStatusDisp_Click(object sender, EventArgs e)
        {
            InsertMRC88TextBarObject(GfxTextMrcEmulationType.GfxTextMrcEmulationTypeStatus);
        }

        private void mnuCanvasMrc88mMetadata_Click(object sender, EventArgs e)
        {
            InsertMRC88TextBarObject(GfxTextMrcEmulationType.GfxTextMrcEmulationTypeMRC88m);
        }

        /// <summary>
        /// One handler for all eight bar items: horizontal items use the HorzRight layout and
        /// vertical items the VertTop layout, each with the matching balance, bass, treble or
        /// volume emulation.
        /// </summary>
        private void mnuCanvasBar_Click(object sender, EventArgs e)
        {
            if (sender == mnuCanvasHorzBalance)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeBalance, GfxBarLayoutType.GfxBarLayoutTypeHorzRight);
            }
            else if (sender == mnuCanvasHorzBass)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeBass, GfxBarLayoutType.GfxBarLayoutTypeHorzRight);
            }
            else if (sender == mnuCanvasHorzTreble)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeTreble, GfxBarLayoutType.GfxBarLayoutTypeHorzRight);
            }
            else if (sender == mnuCanvasHorzVol)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeVolume, GfxBarLayoutType.GfxBarLayoutTypeHorzRight);
            }
            else if (sender == mnuCanvasVertBalance)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeBalance, GfxBarLayoutType.GfxBarLayoutTypeVertTop);
            }
            else if (sender == mnuCanvasVertBass)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeBass, GfxBarLayoutType.GfxBarLayoutTypeVertTop);
            }
            else if (sender == mnuCanvasVertTreble)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeTreble, GfxBarLayoutType.GfxBarLayoutTypeVertTop);
            }
            else if (sender == mnuCanvasVertVolume)
            {
                InsertMRC88EmulBarObject(GfxBarMrcEmulationType.GfxBarMrcEmulationTypeVolume, GfxBarLayoutType.GfxBarLayoutTypeVertTop);
            }
        }

        private void mnuCanvasEnablePIP_Click(object sender, EventArgs e)
        {
            EnablePip();
        }

        private void mnuCanvasAddVideoImageTemplate_Click(object sender, EventArgs e)
        {
            InsertFullVideoTemplate();
        }

        private void mnuCanvasPaste_Click(object sender, EventArgs e)
        {
            PasteObject(PasteLocationType.XTPasteLocationCursor);
        }

        /// <summary>
        /// Prefers the current page's background and falls back to the universal page's.
        /// UpdateCanvasMenu treats a null result as "no background", which keeps the whole canvas
        /// menu disabled.
        /// </summary>
        protected Bitmap CurrentBackgroundImage
        {
            get
            {
                Bitmap image = null;
                if (TxnEngine != null)
                {
                    if (TxnEngine.CurrentPage != null && TxnEngine.CurrentPage.BackgroundGraphic != null)
                    {
                        image = TxnEngine.CurrentPage.BackgroundGraphic.Image;
                    }
                    if (image == null && TxnEngine.UniversalPage != null && TxnEngine.UniversalPage.BackgroundGraphic != null)
                    {
                        image = TxnEngine.UniversalPage.BackgroundGraphic.Image;
                    }
                }
                return image;
            }
        }

        /// <summary>
        /// Every item is first disabled and the MRC88 caption reset, and then only the allowed
        /// items are enabled. Nothing is enabled without an SP4 engine, a current page and a
        /// background image. A full-video page allows insert objects, transparent buttons, paste
        /// and the video template. Any other page enables the other inserts, PIP when the engine
        /// allows it, and page import and export. The MRC88 submenu opens only for the three MRC88
        /// keypad types, and metadata together with the MRC88m caption only for the 16-zone and
        /// MRC88m types.
        /// </summary>
        private void UpdateCanvasMenu()
        {
            mnuCanvasPaste.Enabled = false;
            mnuCanvasInsertObjects.Enabled = false;
            mnuCanvasInsertLabel.Enabled = false;
            mnuCanvasInsertTextButton.Enabled = false;
            mnuCanvasInsertTextSource.Enabled = false;
            mnuCanvasInsertTextbox.Enabled = false;
            mnuCanvasInsertHorzBar.Enabled = false;
            mnuCanvasInsertVertBar.Enabled = false;
            mnuCanvasInsertTransparentButton.Enabled = false;
            mnuCanvasEnablePIP.Enabled = false;
            mnuCanvasAddVideoImageTemplate.Enabled = false;
            mnuCanvasInsertMRC88Objects.Enabled = false;
            mnuCanvasInsertMRC88Objects.Text = "Insert MRC88 Objects";
            mnuCanvasInfoDisp.Enabled = false;
            mnuCanvasStatusDisp.Enabled = false;
            mnuCanvasMrc88mMetadata.Enabled = false;
            horizontalBarsMenuItem.Enabled = false;
            verticalBarsMenu.Enabled = false;
            mnuCanvasImportPage.Enabled = false;
            mnuCanvasExportPage.Enabled = false;
            if (TxnEngineSP4 != null && TxnEngineSP4.CurrentPage != null && CurrentBackgroundImage != null)
            {
                mnuCanvasInsertObjects.Enabled = true;
                mnuCanvasInsertTransparentButton.Enabled = true;
                mnuCanvasPaste.Enabled = TxnEngineSP4.CanPasteToCanvas;
                if (!TxnEngineSP4.CurrentPage.IsFullVideoPage)
                {
                    mnuCanvasPaste.Enabled = TxnEngineSP4.CanPasteToCanvas;
                    mnuCanvasEnablePIP.Enabled = TxnEngineSP4.CanPIPBeAdded;
                    mnuCanvasInsertLabel.Enabled = true;
                    mnuCanvasInsertTextButton.Enabled = true;
                    mnuCanvasInsertTextSource.Enabled = true;
                    mnuCanvasInsertTextbox.Enabled = true;
                    mnuCanvasInsertHorzBar.Enabled = true;
                    mnuCanvasInsertVertBar.Enabled = true;
                    mnuCanvasImportPage.Enabled = true;
                    mnuCanvasExportPage.Enabled = true;
                    switch (TxnEngineSP4.KeypadEmulationType)
                    {
                        case KeypadEmulationType.KeypadEmulationMRC88:
                        case KeypadEmulationType.KeypadEmulationMRC88_16zone:
                        case KeypadEmulationType.KeypadEmulationMRC88m:
                            mnuCanvasInsertMRC88Objects.Enabled = true;
                            mnuCanvasInfoDisp.Enabled = true;
                            mnuCanvasStatusDisp.Enabled = true;
                            horizontalBarsMenuItem.Enabled = true;
                            verticalBarsMenu.Enabled = true;
                            mnuCanvasMrc88mMetadata.Enabled = false;
                            if (TxnEngineSP4.KeypadEmulationType == KeypadEmulationType.KeypadEmulationMRC88_16zone
                                || TxnEngineSP4.KeypadEmulationType == KeypadEmulationType.KeypadEmulationMRC88m)
                            {
                                mnuCanvasMrc88mMetadata.Enabled = true;
                                mnuCanvasInsertMRC88Objects.Text = "Insert MRC88m Objects";
                            }
                            break;

                    }
                }
                else
                {
                    mnuCanvasAddVideoImageTemplate.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Both items start disabled and are enabled only when an RC68 item is selected. Copy needs
        /// commands at the current tier, and paste needs the engine to accept a paste into that
        /// item.
        /// </summary>
        private void ctxMnuRC68_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mnuRC68Copy.Enabled = false;
            mnuRC68Paste.Enabled = false;
            GUIRC68 rc68 = SelectedItem as GUIRC68;
            if (rc68 != null)
            {
                mnuRC68Copy.Enabled = rc68.GetHasCommands(this.Tier, false);
                if (TxnEngineSP4 != null)
                {
                    mnuRC68Paste.Enabled = TxnEngineSP4.CanPasteMacro(SelectedItem, Tier);
                }
            }
        }

        /// <summary>
        /// Reads the engine's current GTL and enables its menu items. With several GTLs selected,
        /// or a source GTL, all navigation and insert-page items are disabled. Otherwise, for
        /// example, a touchable GTL with no navigation that is not a PIP enables the three
        /// insert-page items but not Navigate. A navigable GTL enables Navigate unless it already
        /// points to the current page. A PIP always enables Navigate. Alignment depends only on the
        /// engine.
        /// </summary>
        protected override void UpdateGTLMenu()
        {
            GUIGTL GTL = ((CBaseTxnEngine)TxnEngineSP4).CurrentGTL;
            bool bIsSource = false;
            bool bNavigatable = false;
            bool bTouchable = false;
            bool bHasMultiple = false;
            bool bIsPIP = false;
            bool bIsDefault = false;
            if (GTL != null)
            {
                bIsSource = GTL.IsSource;
                bNavigatable = GTL.IsNavigable();
                bTouchable = GTL.IsTouchable;
                bHasMultiple = SelectedGTLs != null ? SelectedGTLs.Count > 1 : false;
                bIsPIP = GTL.IsPIP;
                bIsDefault = GTL.IsDefault;
                
                mnuGTLCopyObject.Enabled = (!bIsPIP && !bIsDefault);
                mnuGTLCopy.Enabled = GTL.GetHasCommands(this.Tier, false);
                mnuGTLPaste.Enabled = TxnEngineSP4.CanPasteMacro(SelectedItem, Tier);
                mnuGTLDelete.Enabled = (!GTL.IsStatic && !GTL.IsDefault);
                mnuGTLLock.Text = GTL.IsLocked ? "Unlock" : "Lock";
            }

            if (bHasMultiple )
            {
                mnuGTLNavigateBegin.Enabled = false;
                mnuGTLNavigate.Enabled = false;
                mnuGTLClearNavAttr.Enabled = false;
                mnuGTLInsertBegin.Enabled = false;
                mnuGTLInsertGotoHomePage.Enabled = false;
                mnuGTLInsertNewPage.Enabled = false;
                mnuGTLInsertPrevPage.Enabled = false;
            }
            else if (bIsSource)
            {
                mnuGTLNavigateBegin.Enabled = false;
                mnuGTLNavigate.Enabled = false;
                mnuGTLClearNavAttr.Enabled = false;
                mnuGTLInsertBegin.Enabled = false;
                mnuGTLInsertGotoHomePage.Enabled = false;
                mnuGTLInsertNewPage.Enabled = false;
                mnuGTLInsertPrevPage.Enabled = false;
                mnuGTLProperties.Enabled = true;
            }
            else
            {
                mnuGTLNavigateBegin.Enabled = bNavigatable || bIsPIP;
                mnuGTLNavigate.Enabled = bNavigatable && !TxnEngineSP4.CurrentGTLPointToCurrentPage || bIsPIP;
                mnuGTLClearNavAttr.Enabled = bNavigatable && !bIsDefault;
                mnuGTLInsertBegin.Enabled = !bNavigatable && bTouchable!=false && !bIsPIP;
                mnuGTLInsertGotoHomePage.Enabled = !bNavigatable && bTouchable!=false && !bIsPIP;
                mnuGTLInsertNewPage.Enabled = !bNavigatable && bTouchable!=false && !bIsPIP;
                mnuGTLInsertPrevPage.Enabled = !bNavigatable && bTouchable!=false && !bIsPIP;
                mnuGTLProperties.Enabled = true;
            }
            mnuGTLAlignHorizontal.Enabled = TxnEngineSP4.CanAlignGTLs();
            mnuGTLAlignVertical.Enabled = TxnEngineSP4.CanAlignGTLs();
        }

        /// <summary>
        /// Records the point before the base handler runs, so a context-menu insert over a graphic
        /// uses this click position.
        /// </summary>
        protected override bool Canvas_GraphicMouseDown(Graphic g, Canvas canvas, MouseEventArgs e)
        {
            m_cursorLoc = new Point(e.X, e.Y);
            return base.Canvas_GraphicMouseDown(g, canvas, e);
        }

        /// <summary>
        /// The dialog starts in the resources directory and lists the three project file types.
        /// After OK, the engine imports the file's template objects and the current page is
        /// refreshed through GTLsAdded.
        /// </summary>
        private void mnuCanvasImportPage_Click(object sender, EventArgs e)
        {
            if (TxnEngineSP4 != null)
            {
                FormOpenFileDialog openFileDlg = new FormOpenFileDialog();
                openFileDlg.StartLocation = AddonWindowLocation.Right;
                openFileDlg.OpenDialog.InitialDirectory = ClientEngine.GUIAppDirectories.GetDirectoryName(AppDirectoryType.ADRESOURCES);
                openFileDlg.OpenDialog.AddExtension = true;
                openFileDlg.OpenDialog.DefaultExt = ClientEngine.DefaultExtension;
                string strFilter = "Universal Dragon project files (*.ddp) |*.ddp";
                strFilter += "|Dragon 450/460 project files (*.pja)|*.pja";
                strFilter += "|Dragon MRC project files (*.pjd)|*.pjd";
                openFileDlg.OpenDialog.Filter = strFilter;
                openFileDlg.OpenDialog.RestoreDirectory = false;
                openFileDlg.ClientEngine = ClientEngine;
                if (openFileDlg.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    List<GUIGTL> gtlList = TxnEngineSP4.ImportTemplate(openFileDlg.OpenDialog.FileName);
                    GTLsAdded(gtlList, ((CBaseTxnEngine)TxnEngineSP4).CurrentPage);
                }
            }
        }

        /// <summary>
        /// The preview comes from PreviewImage when one exists. Otherwise the canvas is drawn into
        /// a bitmap, saved as JPEG into a memory stream and reloaded from there. The engine then
        /// writes the current page and the preview to the chosen file; cancelling writes nothing.
        /// </summary>
        private void ExportPage()
        {
            if (TxnEngineSP4 != null)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "Template file (*.ddp)|*.ddp";
                dlg.OverwritePrompt = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Bitmap preview = null;
                    if (this.PreviewImage == null)
                    {
                        Bitmap bmp = new Bitmap(this.Canvas.Width, this.Canvas.Height);
                        Canvas.DrawToBitmap(bmp, Canvas.ClientRectangle);

                        // Since we don't have a preview, save the thumbnail
                        //
                        System.IO.Stream stream = new System.IO.MemoryStream();
                        bmp.Save(stream, ImageFormat.Jpeg);
                        preview = new Bitmap(stream);
                        bmp.Dispose();
                    }
                    else
                    {
                        preview = PreviewImage;
                    }
                    TxnEngineSP4.ExportCurrentPage(dlg.FileName, preview);
                }
            }
        }

        private void mnuCanvasExportPage_Click(object sender, EventArgs e)
        {
            ExportPage();
        }

        /// <summary>
        /// Creates the overview form and gives it this control as its base unit; Initialize calls
        /// this last.
        /// </summary>
        protected void CreatePrjOverviewForm()
        {
            m_frmPrjOverview = new FrmProjectOverview();
            m_frmPrjOverview.BaseUnit = this;
        }

        /// <summary>
        /// For a multi-select click, a default or static item, or one that does not match whether
        /// the first selected GTL is a source, falls back to a normal single selection. That way
        /// sources and non-sources are never selected together. Otherwise the item's graphic is
        /// removed if already selected or added if not. A right click on an item that is already
        /// selected keeps the group, so the context menu acts on all of it.
        /// </summary>
        protected override void UpdateCanvasSelection(GUIGTL parentItem, GUIGTL item, MouseEventArgs mouseArgs, bool bSelectMultiple)
        {
            bool bLeft = (mouseArgs != null ? mouseArgs.Button == MouseButtons.Left : true);    
            if (bSelectMultiple && item != null)
            {
                bool bIsSrc = false;
                if (SelectedGTLs != null && SelectedGTLs.Count > 0)
                {
                    GUIGTL gtlAlreadySel = SelectedGTLs[0] as GUIGTL;
                    bIsSrc = gtlAlreadySel != null && gtlAlreadySel.IsSource; 
                }
                if (item.IsDefault || item.IsStatic || ((item.IsSource && !bIsSrc) || (!item.IsSource && bIsSrc)))
                {
                    base.UpdateCanvasSelection(parentItem, item, mouseArgs, false);
                    return;
                }

                // find graphic that matches GTL
                Graphic g = FindGraphic(Canvas.SelectedGraphicCollection, item);
                if (g != null)
                {
                    // item is already selected, so deselect it
                    Canvas.SelectedGraphicCollection.Remove(g);
                    return;
                }

                g = FindGraphic(Canvas.GraphicCollection, item);
                if (g != null)
                {
                    // item is not selected so select it
                    Canvas.SelectedGraphicCollection.Add(g);
                }
            }
            else
            {
                if(bLeft)
                {
                    base.UpdateCanvasSelection(parentItem, item, mouseArgs, false);
                }
                else
                {
                    List<GUIBase> selectedList = SelectedGTLs;
                    if (selectedList == null || !selectedList.Contains(item))
                        base.UpdateCanvasSelection(parentItem, item, mouseArgs, false);
                    // do nothing if item is part of selected collection
                }
            }
        }

        #region Event Handlers

        /// <summary>
        /// Toggles through the LockCanvas property, whose setter also keeps this button's checked
        /// state in step.
        /// </summary>
        private void lockCanvas_Click(object sender, EventArgs e)
        {
            LockCanvas = !LockCanvas;
        }

        /// <summary>
        /// Toggles through DrawMacroSymbol, which updates the canvas, the RC68 list and this button
        /// together.
        /// </summary>
        private void drawMacroSymbols_Click(object sender, EventArgs e)
        {
            DrawMacroSymbol = !DrawMacroSymbol;
        }

        #endregion
        #endregion
    }
}
