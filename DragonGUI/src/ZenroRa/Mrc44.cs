/*
 * Builds the MRC44 editor from a base unit control, with a zone strip under the tab strip and the
 * MRC transaction engine, reached through TxnEngineMRC, as the shared state behind every tab.
 * InitializeTxnEngine runs the setup in order: engine zone events, the first tab, the RC68
 * control, the power-management and sense-trigger controls, then the icon editor. Zone changes go
 * from the zone strip to the engine with SelectZone, and come back through the engine's zone
 * event, which sets the strip, Tier and the RC68 list. SelectedItem and Tier depend on the active
 * tab, so the shared copy, paste, delete and punch handlers act on whatever that tab has selected.
 * Engine sensor events are routed back to the child control whose source or sense number matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MinoVel;
using CalveRio;

namespace ZenroRa
{
    /// <summary>
    /// Editor panel for the MRC44 unit. A tab strip switches between the keypad canvas, RC68
    /// triggers, power management per source, sense triggers and the icon editor.
    /// </summary>
    public class Mrc44 : BaseUnit.BaseUnitCtrl
    {
        /// <summary>
        /// Designer container that owns the tab items and both context menus; Dispose releases it
        /// before the base class.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created in code by InitializeRc68 rather than by the designer, so it is null until
        /// InitializeTxnEngine has run; DrawMacroSymbol checks for that.
        /// </summary>
        protected QuasaVo.RC68Trigger m_rc68Ctrl;
        protected DevComponents.DotNetBar.TabItem tabKeypad;
        protected DevComponents.DotNetBar.TabItem tabRc68;
        protected DevComponents.DotNetBar.TabItem tabPowerManagement;
        protected DevComponents.DotNetBar.TabItem tabTriggers;
        /// <summary>
        /// Zone strip placed directly under the tab strip; it is shown only on the keypad and RC68
        /// tabs, and its selection is kept in step with the engine's selected zone.
        /// </summary>
        protected XTMrcZones xtMrcZones;
        protected System.Windows.Forms.Panel pnlPowerManagement;
        /// <summary>
        /// The four power-management controls get Source numbers 1 to 4 in InitializeComponent, and
        /// those numbers key both the engine lookups and the event routing.
        /// </summary>
        protected XTPowerManagement xtPwrMgtSource1;
        protected XTPowerManagement xtPwrMgtSource2;
        protected XTPowerManagement xtPwrMgtSource3;
        protected XTPowerManagement xtPwrMgtSource4;
        protected System.Windows.Forms.Panel pnlSenseTriggers;
        /// <summary>
        /// The four sense-trigger controls get Sense numbers 1 to 4 in InitializeComponent, used
        /// the same way as the power-management Source numbers.
        /// </summary>
        protected XTSenseTrigger xtSenseTrigger1;
        protected XTSenseTrigger xtSenseTrigger2;
        protected XTSenseTrigger xtSenseTrigger3;
        protected XTSenseTrigger xtSenseTrigger4;
        private TabItem tabIcon;
        /// <summary>
        /// Context menu for keypad keys, returned by GTLContextMenu; UpdateGTLMenu sets which of
        /// its items are enabled.
        /// </summary>
        protected ContextMenuStrip ctxMnuGTL;
        private ToolStripMenuItem mnuGTLCopy;
        private ToolStripMenuItem mnuGTLPaste;
        private ToolStripMenuItem mnuGTLPunchSystem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuGTLDeleteKey;
        private ToolStripMenuItem mnuGTLDeleteBank;
        private ToolStripMenuItem mnuGTLDeleteAll;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem mnuGTLSourceText;
        private ToolStripMenuItem mnuGTLLoadIcon;
        private ToolStripMenuItem mnuGTLPunchZone;
        /// <summary>
        /// Text box inside the Source Text submenu; it holds at most four characters and commits
        /// only when Return is pressed.
        /// </summary>
        private ToolStripTextBox mnuGTLSourceIconText;
        protected TabStrip tabCtrl;
        /// <summary>
        /// Context menu handed to the RC68 control in InitializeRc68; its Opening handler enables
        /// copy and paste for the selected RC68 item.
        /// </summary>
        protected ContextMenuStrip ctxMnuRC68;
        protected ToolStripMenuItem mnuRC68Copy;
        protected ToolStripMenuItem mnuRC68Paste;
        private ToolStripSeparator mnuSeparator;
        private ToolStripMenuItem mnuRC68Punch;
        private ToolStripMenuItem mnuRC68PunchAll;
        protected SelvaRa.IconEditor iconEditor;

        /// <summary>
        /// Only the designer controls are built here; everything that needs the engine is wired
        /// later in InitializeCanvas, InitializeTxnEngine and InitializeToolbar.
        /// </summary>
        public Mrc44()
        {
            InitializeComponent();
        }

        protected override bool AllowDropOnCanvas
        {
            get { return true; }
        }
        /// <summary>
        /// After the base canvas setup, a double-click handler is added so that double-clicking a
        /// key that supports icons asks for icon text.
        /// </summary>
        protected override void InitializeCanvas()
        {
            base.InitializeCanvas();

            Canvas.GraphicMouseDoubleClick += new Canvas.GraphicMouseEventHandler(Canvas_GraphicMouseDoubleClick);
        }

        /// <summary>
        /// Every caller checks this for null, because the cast yields null when the transaction
        /// engine is missing or of another type; the assert only reports that case in debug builds.
        /// </summary>
        private telvato.CDETxnEngineMrc TxnEngineMRC
        {
            get
            {
                System.Diagnostics.Debug.Assert(this.TxnEngine is telvato.CDETxnEngineMrc);
                return this.TxnEngine as telvato.CDETxnEngineMrc;
            }
        }

        protected override string BaseUnitName
        {
            get { return "MRC44"; }
        }

        /// <summary>
        /// The getter comes from the base class, and the setter also passes the value to the RC68
        /// control, so the keypad and RC68 views show macro symbols the same way.
        /// </summary>
        public override bool DrawMacroSymbol
        {
            get
            {
                return base.DrawMacroSymbol;
            }
            set
            {
                base.DrawMacroSymbol = value;
                if (this.m_rc68Ctrl != null)
                {
                    this.m_rc68Ctrl.DrawMacroSymbol = value;
                }
            }
        }

        /// <summary>
        /// The macro list is an MRC44-specific list that gets this control's client engine, so it
        /// reads from the same engine as the panel.
        /// </summary>
        protected override BaseUnit.BaseMacroList CreateCommandListControl()
        {
            BaseUnit.BaseMacroList list = new MacroListMrc44();
            list.ClientEngine = this.ClientEngine;
            return list;
        }
        public override System.Windows.Forms.ContextMenuStrip GTLContextMenu
        {
            get
            {
                return this.ctxMnuGTL;
            }
        }
        /// <summary>
        /// Called last from InitializeTxnEngine; the icon editor starts in the directory stored for
        /// appDirMrc.
        /// </summary>
        private void InitializeIconEditor()
        {
            if (this.ClientEngine != null)
            {
                // The event is attached only when a client engine exists, so without one the
                // editor's directory stays as set in the designer.
                this.iconEditor.Directory = this.ClientEngine.GUIAppDirectories.GetDirectoryName(telvato.ManagedEnums.AppDirectoryType.appDirMrc);
                this.iconEditor.FileNameChangedEvent += new SelvaRa.IconEditor.delegate_FileNameChanged(this.iconEditor_FileNameChangedEvent);
            }
        }

        /// <summary>
        /// The filename is stored under appDirMrc and the directory is read back from the store, so
        /// the editor shows whatever the store keeps rather than the raw filename; LoadIcon also
        /// calls this directly after a file is picked.
        /// </summary>
        private void iconEditor_FileNameChangedEvent(string filename)
        {
            if (this.ClientEngine != null)
            {
                this.ClientEngine.GUIAppDirectories.SetDirectoryName(telvato.ManagedEnums.AppDirectoryType.appDirMrc, filename);
                this.iconEditor.Directory = this.ClientEngine.GUIAppDirectories.GetDirectoryName(telvato.ManagedEnums.AppDirectoryType.appDirMrc);
            }
        }

        protected override bool ButtonsTransparent
        {
            get { return true; }
        }

        protected override int BarHeights
        {
            get
            {
                // The bar height counts the tab strip and the zone strip as well as the base bars,
                // so the canvas area starts below both.
                int iHeight = base.BarHeights + this.tabCtrl.Height + xtMrcZones.Height;
                return iHeight;
            }
        }

        /// <summary>
        /// Yields null when m_clientEngine is null.
        /// </summary>
        public override BaseUnit.BaseOptions OptionsCtrl
        {
            get
            {
                // A new options control is built on every read, so callers should keep the
                // instance they get rather than read the property again.
                return this.m_clientEngine == null ? null : new OptionsMrc44(this.m_clientEngine);
            }
        }
        /// <summary>
        /// The base engine setup runs first so that TxnEngine is available to the TxnEngineMRC cast
        /// in all the steps below.
        /// </summary>
        protected override void InitializeTxnEngine()
        {
            base.InitializeTxnEngine();

            // Zone events are subscribed only when the engine is an MRC engine; otherwise the zone
            // strip never hears about zone changes from the engine.
            if (this.TxnEngineMRC != null)
            {
                this.TxnEngineMRC.ZoneSelectedEvent += new telvato.CDETxnEngineMrc.__Delegate_ZoneSelectedEvent(m_txnEngineMrc_ZoneSelectedEvent);
                this.TxnEngineMRC.ZoneCountChanged += new telvato.CDETxnEngineMrc.__Delegate_ZoneCountChanged(TxnEngineMrc_ZoneCountChanged);
            }

            // The canvas is locked before the first tab is selected, and the tab-change handler is
            // attached before SelectedTab is set, so the handler can set zone visibility and
            // refresh the macro display on startup; if the strip already has Keypad selected, no
            // change event fires.
            this.LockCanvas = true;
            this.tabCtrl.SelectedTabChanged += new TabStrip.SelectedTabChangedEventHandler(this.tabCtrl_SelectedTabChanged);
            this.tabCtrl.SelectedTab = this.tabKeypad;

            // The RC68 control is created here, after the engine events are attached, so it can
            // take the engine's current RC68 list; the DrawMacroSymbol setter skips it while it is
            // still null.
            this.InitializeRc68();
            this.InitializeSenses();
            this.InitializeIconEditor();
        }
        /// <summary>
        /// Copies the engine's current state into each power-management and sense-trigger control,
        /// then subscribes to engine events for later changes. For example, the control with Source
        /// 2 gets its Sensor from GetPowerManagementSensorType(2) and its PowerObject from
        /// objects[2], and has its wide and micro sensors enabled by IsSenseTypeAvailable(2,
        /// SensePwrMgmt, ...). Without an MRC engine nothing is wired and the controls keep their
        /// designer values.
        /// </summary>
        private void InitializeSenses()
        {
            if (this.TxnEngineMRC != null)
            {
                System.Collections.Generic.SortedDictionary<uint, telvato.marshal.GUIBase> objects = this.TxnEngineMRC.PowerManagementObjects;
                XTPowerManagement pwrMgmtControl;
                foreach (System.Windows.Forms.Control ctrl in this.pnlPowerManagement.Controls)
                {
                    // Children of the panel that are not power-management controls are skipped.
                    if (ctrl is XTPowerManagement)
                    {
                        pwrMgmtControl = ctrl as XTPowerManagement;
                        if (pwrMgmtControl != null)
                        {
                            pwrMgmtControl.Sensor = this.TxnEngineMRC.GetPowerManagementSensorType(pwrMgmtControl.Source);
                            // The dictionary indexer throws if the engine has no power-management
                            // object for this source, so every control's Source value (1 to 4 as
                            // set in the designer) must be a key in PowerManagementObjects.
                            pwrMgmtControl.PowerObject = objects[pwrMgmtControl.Source] as telvato.marshal.GUIPowerManagement;
                            pwrMgmtControl.ItemsClickEvent += new GUICommon.ItemsClickDelegate(ItemsClickEventHandler);
                            pwrMgmtControl.ProjectTxnEngine = this.TxnEngineMRC;
                            pwrMgmtControl.EnableSensor(telvato.ManagedEnums.SenseType.SenseWide, TxnEngineMRC.IsSenseTypeAvailable(pwrMgmtControl.Source, telvato.ManagedEnums.SenseRoleType.SensePwrMgmt, telvato.ManagedEnums.SenseType.SenseWide));
                            pwrMgmtControl.EnableSensor(telvato.ManagedEnums.SenseType.SenseMicro, TxnEngineMRC.IsSenseTypeAvailable(pwrMgmtControl.Source, telvato.ManagedEnums.SenseRoleType.SensePwrMgmt, telvato.ManagedEnums.SenseType.SenseMicro));
                            // The sensor-changed handler is attached after Sensor has been set, so
                            // the initial assignment reaches no handler in this class.
                            pwrMgmtControl.SensorChangedEvent += new XTPowerManagement.Delegate_SensorChanged(xtPwrMgtSource_SensorChangedEvent);
                        }
                    }
                }
                XTSenseTrigger trigger;
                System.Collections.Generic.SortedDictionary<uint, telvato.marshal.GUIBase> triggers = this.TxnEngineMRC.SenseTriggersObjects;
                foreach (System.Windows.Forms.Control ctrl in this.pnlSenseTriggers.Controls)
                {
                    // The as-cast skips any panel child that is not a sense trigger.
                    trigger = ctrl as XTSenseTrigger;
                    if (trigger != null)
                    {
                        trigger.ProjectTxnEngine = this.TxnEngineMRC;
                        // Same rule as for power management: each trigger's Sense number must be a
                        // key in SenseTriggersObjects, or the indexer throws before the remaining
                        // triggers are wired.
                        trigger.SenseObject = triggers[trigger.Sense] as telvato.marshal.GUISenseTrigger;
                        trigger.ItemsClickEvent += new GUICommon.ItemsClickDelegate(ItemsClickEventHandler);
                        trigger.EnableSenseType(telvato.ManagedEnums.SenseType.SenseMicro, TxnEngineMRC.IsSenseTypeAvailable(trigger.Sense, telvato.ManagedEnums.SenseRoleType.SenseControlTrigger, telvato.ManagedEnums.SenseType.SenseMicro));
                        trigger.EnableSenseType(telvato.ManagedEnums.SenseType.SenseWide, TxnEngineMRC.IsSenseTypeAvailable(trigger.Sense, telvato.ManagedEnums.SenseRoleType.SenseControlTrigger, telvato.ManagedEnums.SenseType.SenseWide));
                    }
                }
                // Engine events are subscribed only after every control is wired, and their
                // handlers find controls by number through GetPowerManagementControl and
                // GetTriggerControl.
                this.TxnEngineMRC.EnableSenseTypeEvent += new telvato.CDETxnEngineMrc.__Delegate_EnableSenseTypeEvent(TxnEngineSensesMrc_EnableSenseTypeEvent);
                this.TxnEngineMRC.PowerManagementSensorTypeChangedEvent += new telvato.CDETxnEngineMrc.__Delegate_PowerManagementSensorTypeChangedEvent(TxnEngineSensesMrc_PowerManagementSensorTypeChangedEvent);
            }
        }
        /// <summary>
        /// The base handler always runs, with the parent key's graphic when it was found and the
        /// original graphic otherwise.
        /// </summary>
        protected override bool Canvas_GraphicMouseDown(MinoVel.Graphic g, MinoVel.Canvas canvas, System.Windows.Forms.MouseEventArgs e)
        {
            if (g != null && !g.get_Behavior(Graphic.GraphicBehaviorFlags.eBehaviorBindToParentOnly) &&
                this.TxnEngineMRC != null)
            {
                // Clicks on a child graphic are redirected to its parent key's graphic, so
                // selection and dragging act on the whole key; graphics flagged
                // bind-to-parent-only keep the graphic that was hit.
                telvato.marshal.GUIGTL gtl = this.TxnEngineMRC.GetParentGTL(g.Tag as telvato.marshal.GUIGTL);
                if (gtl != null)
                {
                    g = this.FindGraphic(this.Canvas.GraphicCollection, gtl);
                }
            }

            return base.Canvas_GraphicMouseDown(g, canvas, e);
        }

        /// <summary>
        /// Used by the double-click prompt and by the menu text box; without an MRC engine nothing
        /// happens, not even the text box update. For example, "tv" is stored and shown as "TV".
        /// </summary>
        private void ChangeSourceIconText(string text)
        {
            if (this.TxnEngineMRC != null)
            {
                // Icon text is stored in upper case, and the menu text box is updated to show the
                // stored form.
                text = text.ToUpper();
                this.TxnEngineMRC.ModifySourceIcon(text);
                this.mnuGTLSourceIconText.Text = text;
            }
        }
        /// <summary>
        /// Runs from the Load Icon menu item; the icon editor's GetBitmap asks for the file, and
        /// the bitmap is then passed to the engine as the source icon.
        /// </summary>
        private void LoadIcon()
        {
            if (this.TxnEngineMRC != null)
            {
                bool bChange = false;
                // bChange is set by the editor only when the user picked a file; without it
                // nothing is loaded or stored.
                string filename = this.iconEditor.GetBitmap(ref bChange);
                if (bChange)
                {
                    // The chosen file's directory is remembered before the bitmap is read, so it
                    // is kept even if loading fails.
                    this.iconEditor_FileNameChangedEvent(filename);
                    try
                    {
                        // Constructing a Bitmap from a file that does not exist or is not an image
                        // throws, and the catch below handles that case.
                        System.Drawing.Bitmap bm = new Bitmap(filename);
                        if (bm != null)
                        {
                            this.TxnEngineMRC.ModifySourceIcon(bm);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A file that cannot be read as a bitmap is only written to the console;
                        // the icon stays unchanged.
                        Console.WriteLine(exc.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the RC68 view in code: the control gets the client engine and is initialised,
        /// joins the shared ItemsClickEventHandler and RC68 menu, and takes the engine's RC68 list
        /// when an MRC engine exists.
        /// </summary>
        private void InitializeRc68()
        {
            this.m_rc68Ctrl = new QuasaVo.RC68Trigger();
            this.m_rc68Ctrl.ClientEngine = this.ClientEngine;
            this.m_rc68Ctrl.Initialize();
            this.m_rc68Ctrl.Overlay = "A";
            // Starts hidden; tabRc68 gets it as AttachedControl below, and the tab strip's
            // AutoSelectAttachedControl is set in the designer.
            this.m_rc68Ctrl.Visible = false;
            this.m_rc68Ctrl.ItemsClickEvent += new GUICommon.ItemsClickDelegate( this.ItemsClickEventHandler);
            this.m_rc68Ctrl.GTLContextMenu = this.ctxMnuRC68;

            if (this.TxnEngineMRC != null)
            {
                this.m_rc68Ctrl.RC68List = this.TxnEngineMRC.RC68Objects;
            }

            this.tabRc68.AttachedControl = this.m_rc68Ctrl;
            // It must be among this control's children to be laid out and centred by Mrc44_Layout.
            this.Controls.Add(this.m_rc68Ctrl);
            this.m_rc68Ctrl.UpdateMacroSymbols();
        }

        /// <summary>
        /// The container releases the tab items and context menus created with it; base.Dispose
        /// then handles the rest of the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the zone strip and loads the engine's zone count and selected zone into it.
        /// </summary>
        protected override void InitializeToolbar()
        {
            // The zone strip sits directly below the tab strip; the layout handler applies the
            // same rule again whenever the control is laid out.
            this.xtMrcZones.Location = new System.Drawing.Point(0, this.tabCtrl.Location.Y + this.tabCtrl.Height);

            if (this.TxnEngineMRC != null)
            {
                // The engine reports zone numbers as uint, and the zone strip takes int, hence the
                // casts.
                this.xtMrcZones.ZoneCount = (int)this.TxnEngineMRC.ZoneCount;
                this.xtMrcZones.SelectedZone = (int)this.TxnEngineMRC.SelectedZone;
                // The handler is attached after the initial count and selection are set, so
                // loading the engine's values does not send a zone selection back to the engine.
                this.xtMrcZones.OnSelectedZoneChanged += new XTMrcZones.SelectedZoneChanged(xtMrcZones_SelectedZoneChanged);
            }
        }
        /// <summary>
        /// Designer setup. The power and sense panels are each 255 by 285 and hold a two-by-two
        /// grid of 96 by 120 controls; both panels and the icon editor start hidden, and each tab
        /// except RC68 gets its page here as AttachedControl. The SetChildIndex calls move each
        /// control to the front in turn, so tabCtrl, set last, ends up first in the child order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabKeypad = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabRc68 = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabPowerManagement = new DevComponents.DotNetBar.TabItem(this.components);
            this.pnlPowerManagement = new System.Windows.Forms.Panel();
            this.xtPwrMgtSource1 = new ZenroRa.XTPowerManagement();
            this.xtPwrMgtSource2 = new ZenroRa.XTPowerManagement();
            this.xtPwrMgtSource3 = new ZenroRa.XTPowerManagement();
            this.xtPwrMgtSource4 = new ZenroRa.XTPowerManagement();
            this.tabTriggers = new DevComponents.DotNetBar.TabItem(this.components);
            this.pnlSenseTriggers = new System.Windows.Forms.Panel();
            this.xtSenseTrigger1 = new ZenroRa.XTSenseTrigger();
            this.xtSenseTrigger2 = new ZenroRa.XTSenseTrigger();
            this.xtSenseTrigger3 = new ZenroRa.XTSenseTrigger();
            this.xtSenseTrigger4 = new ZenroRa.XTSenseTrigger();
            this.tabIcon = new DevComponents.DotNetBar.TabItem(this.components);
            this.iconEditor = new SelvaRa.IconEditor();
            this.xtMrcZones = new ZenroRa.XTMrcZones();
            this.ctxMnuGTL = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuGTLCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLPunchSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLPunchZone = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLDeleteKey = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLDeleteBank = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGTLSourceText = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGTLSourceIconText = new System.Windows.Forms.ToolStripTextBox();
            this.mnuGTLLoadIcon = new System.Windows.Forms.ToolStripMenuItem();
            this.tabCtrl = new DevComponents.DotNetBar.TabStrip();
            this.ctxMnuRC68 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRC68Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRC68Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRC68Punch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRC68PunchAll = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlPowerManagement.SuspendLayout();
            this.pnlSenseTriggers.SuspendLayout();
            this.ctxMnuGTL.SuspendLayout();
            this.ctxMnuRC68.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_canvas
            // 
            this.m_canvas.Location = new System.Drawing.Point(207, 143);
            // 
            // tabKeypad
            // 
            this.tabKeypad.AttachedControl = this.m_canvas;
            this.tabKeypad.Name = "tabKeypad";
            this.tabKeypad.Text = "Keypad";
            // 
            // tabRc68
            // 
            this.tabRc68.Name = "tabRc68";
            this.tabRc68.Text = "RC68";
            // 
            // tabPowerManagement
            // 
            this.tabPowerManagement.AttachedControl = this.pnlPowerManagement;
            this.tabPowerManagement.Name = "tabPowerManagement";
            this.tabPowerManagement.Text = "Power Management";
            // 
            // pnlPowerManagement
            // 
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource1);
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource2);
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource3);
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource4);
            this.pnlPowerManagement.Location = new System.Drawing.Point(112, 66);
            this.pnlPowerManagement.Name = "pnlPowerManagement";
            this.pnlPowerManagement.Size = new System.Drawing.Size(255, 285);
            this.pnlPowerManagement.TabIndex = 25;
            this.pnlPowerManagement.Visible = false;
            // 
            // xtPwrMgtSource1
            // 
            this.xtPwrMgtSource1.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.eAutomatic;
            this.xtPwrMgtSource1.Location = new System.Drawing.Point(12, 11);
            this.xtPwrMgtSource1.Name = "xtPwrMgtSource1";
            this.xtPwrMgtSource1.PowerObject = null;
            this.xtPwrMgtSource1.ProjectTxnEngine = null;
            this.xtPwrMgtSource1.Selected = false;
            this.xtPwrMgtSource1.Sensor = telvato.ManagedEnums.SenseType.SenseMicro;
            this.xtPwrMgtSource1.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource1.Source = ((uint)(1U));
            this.xtPwrMgtSource1.TabIndex = 0;
            this.xtPwrMgtSource1.TabStop = false;
            // 
            // xtPwrMgtSource2
            // 
            this.xtPwrMgtSource2.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.eAutomatic;
            this.xtPwrMgtSource2.Location = new System.Drawing.Point(147, 11);
            this.xtPwrMgtSource2.Name = "xtPwrMgtSource2";
            this.xtPwrMgtSource2.PowerObject = null;
            this.xtPwrMgtSource2.ProjectTxnEngine = null;
            this.xtPwrMgtSource2.Selected = false;
            this.xtPwrMgtSource2.Sensor = telvato.ManagedEnums.SenseType.SenseMicro;
            this.xtPwrMgtSource2.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource2.Source = ((uint)(2U));
            this.xtPwrMgtSource2.TabIndex = 1;
            this.xtPwrMgtSource2.TabStop = false;
            // 
            // xtPwrMgtSource3
            // 
            this.xtPwrMgtSource3.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.eAutomatic;
            this.xtPwrMgtSource3.Location = new System.Drawing.Point(12, 155);
            this.xtPwrMgtSource3.Name = "xtPwrMgtSource3";
            this.xtPwrMgtSource3.PowerObject = null;
            this.xtPwrMgtSource3.ProjectTxnEngine = null;
            this.xtPwrMgtSource3.Selected = false;
            this.xtPwrMgtSource3.Sensor = telvato.ManagedEnums.SenseType.SenseMicro;
            this.xtPwrMgtSource3.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource3.Source = ((uint)(3U));
            this.xtPwrMgtSource3.TabIndex = 2;
            this.xtPwrMgtSource3.TabStop = false;
            // 
            // xtPwrMgtSource4
            // 
            this.xtPwrMgtSource4.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.eAutomatic;
            this.xtPwrMgtSource4.Location = new System.Drawing.Point(147, 156);
            this.xtPwrMgtSource4.Name = "xtPwrMgtSource4";
            this.xtPwrMgtSource4.PowerObject = null;
            this.xtPwrMgtSource4.ProjectTxnEngine = null;
            this.xtPwrMgtSource4.Selected = false;
            this.xtPwrMgtSource4.Sensor = telvato.ManagedEnums.SenseType.SenseMicro;
            this.xtPwrMgtSource4.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource4.Source = ((uint)(4U));
            this.xtPwrMgtSource4.TabIndex = 3;
            this.xtPwrMgtSource4.TabStop = false;
            // 
            // tabTriggers
            // 
            this.tabTriggers.AttachedControl = this.pnlSenseTriggers;
            this.tabTriggers.Name = "tabTriggers";
            this.tabTriggers.Text = "Sense Triggers";
            // 
            // pnlSenseTriggers
            // 
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger1);
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger2);
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger3);
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger4);
            this.pnlSenseTriggers.Location = new System.Drawing.Point(112, 66);
            this.pnlSenseTriggers.Name = "pnlSenseTriggers";
            this.pnlSenseTriggers.Size = new System.Drawing.Size(255, 285);
            this.pnlSenseTriggers.TabIndex = 26;
            this.pnlSenseTriggers.Visible = false;
            // 
            // xtSenseTrigger1
            // 
            this.xtSenseTrigger1.Location = new System.Drawing.Point(12, 11);
            this.xtSenseTrigger1.Name = "xtSenseTrigger1";
            this.xtSenseTrigger1.ProjectTxnEngine = null;
            this.xtSenseTrigger1.Selected = false;
            this.xtSenseTrigger1.Sense = ((uint)(1U));
            this.xtSenseTrigger1.SenseObject = null;
            this.xtSenseTrigger1.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger1.TabIndex = 0;
            this.xtSenseTrigger1.TabStop = false;
            this.xtSenseTrigger1.TriggerType = telvato.ManagedEnums.SenseTriggerType.eContinuous;
            // 
            // xtSenseTrigger2
            // 
            this.xtSenseTrigger2.Location = new System.Drawing.Point(147, 11);
            this.xtSenseTrigger2.Name = "xtSenseTrigger2";
            this.xtSenseTrigger2.ProjectTxnEngine = null;
            this.xtSenseTrigger2.Selected = false;
            this.xtSenseTrigger2.Sense = ((uint)(2U));
            this.xtSenseTrigger2.SenseObject = null;
            this.xtSenseTrigger2.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger2.TabIndex = 1;
            this.xtSenseTrigger2.TabStop = false;
            this.xtSenseTrigger2.TriggerType = telvato.ManagedEnums.SenseTriggerType.eContinuous;
            // 
            // xtSenseTrigger3
            // 
            this.xtSenseTrigger3.Location = new System.Drawing.Point(12, 155);
            this.xtSenseTrigger3.Name = "xtSenseTrigger3";
            this.xtSenseTrigger3.ProjectTxnEngine = null;
            this.xtSenseTrigger3.Selected = false;
            this.xtSenseTrigger3.Sense = ((uint)(3U));
            this.xtSenseTrigger3.SenseObject = null;
            this.xtSenseTrigger3.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger3.TabIndex = 2;
            this.xtSenseTrigger3.TabStop = false;
            this.xtSenseTrigger3.TriggerType = telvato.ManagedEnums.SenseTriggerType.eContinuous;
            // 
            // xtSenseTrigger4
            // 
            this.xtSenseTrigger4.Location = new System.Drawing.Point(147, 156);
            this.xtSenseTrigger4.Name = "xtSenseTrigger4";
            this.xtSenseTrigger4.ProjectTxnEngine = null;
            this.xtSenseTrigger4.Selected = false;
            this.xtSenseTrigger4.Sense = ((uint)(4U));
            this.xtSenseTrigger4.SenseObject = null;
            this.xtSenseTrigger4.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger4.TabIndex = 3;
            this.xtSenseTrigger4.TabStop = false;
            this.xtSenseTrigger4.TriggerType = telvato.ManagedEnums.SenseTriggerType.eContinuous;
            // 
            // tabIcon
            // 
            this.tabIcon.AttachedControl = this.iconEditor;
            this.tabIcon.Name = "tabIcon";
            this.tabIcon.Text = "Icon Editor";
            // 
            // iconEditor
            // 
            this.iconEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.iconEditor.Directory = "";
            this.iconEditor.Filename = "";
            this.iconEditor.ImageSize = new System.Drawing.Size(31, 10);
            this.iconEditor.Location = new System.Drawing.Point(0, 29);
            this.iconEditor.Name = "iconEditor";
            this.iconEditor.Size = new System.Drawing.Size(501, 338);
            this.iconEditor.TabIndex = 27;
            this.iconEditor.Visible = false;
            // 
            // xtMrcZones
            // 
            this.xtMrcZones.Location = new System.Drawing.Point(0, 24);
            this.xtMrcZones.Name = "xtMrcZones";
            this.xtMrcZones.SelectedZone = 1;
            this.xtMrcZones.Size = new System.Drawing.Size(444, 27);
            this.xtMrcZones.TabIndex = 24;
            this.xtMrcZones.ZoneCount = 0;
            // 
            // ctxMnuGTL
            // 
            this.ctxMnuGTL.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuGTLCopy,
            this.mnuGTLPaste,
            this.mnuGTLPunchSystem,
            this.mnuGTLPunchZone,
            this.toolStripMenuItem1,
            this.mnuGTLDeleteKey,
            this.mnuGTLDeleteBank,
            this.mnuGTLDeleteAll,
            this.toolStripMenuItem2,
            this.mnuGTLSourceText,
            this.mnuGTLLoadIcon});
            this.ctxMnuGTL.Name = "ctxMnuGTL";
            this.ctxMnuGTL.Size = new System.Drawing.Size(178, 214);
            // 
            // mnuGTLCopy
            // 
            this.mnuGTLCopy.Name = "mnuGTLCopy";
            this.mnuGTLCopy.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLCopy.Text = "Copy Macro";
            this.mnuGTLCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuGTLPaste
            // 
            this.mnuGTLPaste.Name = "mnuGTLPaste";
            this.mnuGTLPaste.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLPaste.Text = "Paste";
            this.mnuGTLPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // mnuGTLPunchSystem
            // 
            this.mnuGTLPunchSystem.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.mnuGTLPunchSystem.Name = "mnuGTLPunchSystem";
            this.mnuGTLPunchSystem.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLPunchSystem.Text = "Punch (System)";
            this.mnuGTLPunchSystem.Click += new System.EventHandler(this.mnuGTLPunch_Click);
            // 
            // mnuGTLPunchZone
            // 
            this.mnuGTLPunchZone.Name = "mnuGTLPunchZone";
            this.mnuGTLPunchZone.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLPunchZone.Text = "Punch (Zone)";
            this.mnuGTLPunchZone.Click += new System.EventHandler(this.mnuGTLPunchZone_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(174, 6);
            // 
            // mnuGTLDeleteKey
            // 
            this.mnuGTLDeleteKey.Name = "mnuGTLDeleteKey";
            this.mnuGTLDeleteKey.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLDeleteKey.Text = "Delete Key";
            this.mnuGTLDeleteKey.Click += new System.EventHandler(this.mnuGTLDeleteKey_Click);
            // 
            // mnuGTLDeleteBank
            // 
            this.mnuGTLDeleteBank.Name = "mnuGTLDeleteBank";
            this.mnuGTLDeleteBank.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLDeleteBank.Text = "Delete Bank (Zone)";
            this.mnuGTLDeleteBank.Click += new System.EventHandler(this.mnuGTLDeleteBank_Click);
            // 
            // mnuGTLDeleteAll
            // 
            this.mnuGTLDeleteAll.Name = "mnuGTLDeleteAll";
            this.mnuGTLDeleteAll.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLDeleteAll.Text = "Delete All (System)";
            this.mnuGTLDeleteAll.Click += new System.EventHandler(this.mnuGTLDeleteAll_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(174, 6);
            // 
            // mnuGTLSourceText
            // 
            this.mnuGTLSourceText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuGTLSourceIconText});
            this.mnuGTLSourceText.Name = "mnuGTLSourceText";
            this.mnuGTLSourceText.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLSourceText.Text = "Source Text";
            // 
            // mnuGTLSourceIconText
            // 
            this.mnuGTLSourceIconText.MaxLength = 4;
            this.mnuGTLSourceIconText.Name = "mnuGTLSourceIconText";
            this.mnuGTLSourceIconText.Size = new System.Drawing.Size(100, 21);
            this.mnuGTLSourceIconText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mnuGTLSourceIconText_KeyPress);
            // 
            // mnuGTLLoadIcon
            // 
            this.mnuGTLLoadIcon.Name = "mnuGTLLoadIcon";
            this.mnuGTLLoadIcon.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLLoadIcon.Text = "Load Icon";
            this.mnuGTLLoadIcon.Click += new System.EventHandler(this.mnuGTLLoadIcon_Click);
            // 
            // tabCtrl
            // 
            this.tabCtrl.AutoSelectAttachedControl = true;
            this.tabCtrl.CanReorderTabs = true;
            this.tabCtrl.CloseButtonVisible = true;
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedTab = this.tabKeypad;
            this.tabCtrl.Size = new System.Drawing.Size(504, 23);
            this.tabCtrl.Style = (DevComponents.DotNetBar.eTabStripStyle)10;
            this.tabCtrl.TabAlignment = (DevComponents.DotNetBar.eTabStripAlignment)2;
            this.tabCtrl.TabIndex = 28;
            this.tabCtrl.Tabs.Add(this.tabKeypad);
            this.tabCtrl.Tabs.Add(this.tabRc68);
            this.tabCtrl.Tabs.Add(this.tabPowerManagement);
            this.tabCtrl.Tabs.Add(this.tabTriggers);
            this.tabCtrl.Tabs.Add(this.tabIcon);
            this.tabCtrl.Text = "Tab Control";
            this.tabCtrl.ThemeAware = true;
            // 
            // ctxMnuRC68
            // 
            this.ctxMnuRC68.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRC68Copy,
            this.mnuRC68Paste,
            this.mnuSeparator,
            this.mnuRC68Punch,
            this.mnuRC68PunchAll});
            this.ctxMnuRC68.Name = "ctxMnuGTL";
            this.ctxMnuRC68.Size = new System.Drawing.Size(153, 120);
            this.ctxMnuRC68.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMnuRC68_Opening);
            // 
            // mnuRC68Copy
            // 
            this.mnuRC68Copy.Name = "mnuRC68Copy";
            this.mnuRC68Copy.Size = new System.Drawing.Size(152, 22);
            this.mnuRC68Copy.Text = "Copy Macro";
            this.mnuRC68Copy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuRC68Paste
            // 
            this.mnuRC68Paste.Name = "mnuRC68Paste";
            this.mnuRC68Paste.Size = new System.Drawing.Size(152, 22);
            this.mnuRC68Paste.Text = "Paste";
            this.mnuRC68Paste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // mnuSeparator
            // 
            this.mnuSeparator.Name = "mnuSeparator";
            this.mnuSeparator.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuRC68Punch
            // 
            this.mnuRC68Punch.Name = "mnuRC68Punch";
            this.mnuRC68Punch.Size = new System.Drawing.Size(152, 22);
            this.mnuRC68Punch.Text = "Punch";
            this.mnuRC68Punch.Click += new System.EventHandler(this.mnuRC68Punch_Click);
            // 
            // mnuRC68PunchAll
            // 
            this.mnuRC68PunchAll.Name = "mnuRC68PunchAll";
            this.mnuRC68PunchAll.Size = new System.Drawing.Size(152, 22);
            this.mnuRC68PunchAll.Text = "Punch All";
            this.mnuRC68PunchAll.Click += new System.EventHandler(this.mnuRC68PunchAll_Click);
            // 
            // Mrc44
            // 
            this.Controls.Add(this.tabCtrl);
            this.Controls.Add(this.iconEditor);
            this.Controls.Add(this.pnlSenseTriggers);
            this.Controls.Add(this.xtMrcZones);
            this.Controls.Add(this.pnlPowerManagement);
            this.DoubleBuffered = true;
            this.Name = "Mrc44";
            this.Size = new System.Drawing.Size(504, 370);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.Mrc44_Layout);
            this.Resize += new System.EventHandler(this.OnResize);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.Controls.SetChildIndex(this.pnlPowerManagement, 0);
            this.Controls.SetChildIndex(this.xtMrcZones, 0);
            this.Controls.SetChildIndex(this.pnlSenseTriggers, 0);
            this.Controls.SetChildIndex(this.iconEditor, 0);
            this.Controls.SetChildIndex(this.tabCtrl, 0);
            this.pnlPowerManagement.ResumeLayout(false);
            this.pnlSenseTriggers.ResumeLayout(false);
            this.ctxMnuGTL.ResumeLayout(false);
            this.ctxMnuRC68.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sizes the whole control around the canvas so that the canvas keeps its own height below
        /// the strips.
        /// </summary>
        public override void SetClientSize()
        {
            // Height example: a canvas 300 high, a tab strip of 23, a zone strip of 27 and a
            // status bar of 20 give a client height of 370.
            Rectangle rect = this.Canvas.ClientRectangle;
            int iStatusBarHeight = 0;
            if (this.statusBar != null)
            {
                iStatusBarHeight = this.statusBar.Height;
            }

            // The client size adds the tab strip, the zone strip and the status bar (zero when
            // there is none) to the canvas height. The width follows the icon editor plus 10, so
            // with the designer width of 501 the client is 511 wide.
            rect.Height += this.tabCtrl.Height + xtMrcZones.Height + iStatusBarHeight;
            rect.Width = iconEditor.Width + 10;

            this.ClientSize = rect.Size;
        }
        /// <summary>
        /// Keeps the zone strip as wide as the client area on resize; Mrc44_Layout sets the same
        /// width along with the strip's position.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            this.xtMrcZones.Width = this.ClientSize.Width;
        }
        /// <summary>
        /// Brings the RC68 control's selection in line with the engine's current RC68 object before
        /// the base class synchronises the rest.
        /// </summary>
        public override void SynchronizeStateWithServer(bool refresh)
        {
            telvato.marshal.GUIRC68 rc68Object = null;

            if (TxnEngineMRC != null)
            {
                rc68Object = this.TxnEngineMRC.CurrentRC68;
            }
            // Passing null clears the RC68 selection when there is no MRC engine; this runs before
            // the base sync so the RC68 control is current first.
            this.m_rc68Ctrl.SelectRc68(rc68Object);
            base.SynchronizeStateWithServer(refresh);
        }

        /// <summary>
        /// Handler for the engine's zone event; it also runs when the zone was chosen in the zone
        /// strip, once the engine raises the event for that choice.
        /// </summary>
        void m_txnEngineMrc_ZoneSelectedEvent(uint zone)
        {
            // The engine raises this event when the zone changes. The RC68 list is fetched again
            // because RC68 macros are kept per zone, and the symbols are redrawn so the marks
            // match the new zone.
            this.xtMrcZones.SelectedZone = (int)zone;
            // The zone is the tier of the keys' and the RC68 keys' macros.
            this.Tier = zone;
            this.m_rc68Ctrl.Tier = zone;
            // Tier is set even without an MRC engine, but the RC68 list and its symbols are
            // refreshed only when one exists.
            if (TxnEngineMRC != null)
            {
                this.m_rc68Ctrl.RC68List = TxnEngineMRC.RC68Objects;
                this.m_rc68Ctrl.UpdateMacroSymbols();
            }
        }
        protected override bool Canvas_CanvasMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The canvas menu is cleared on right click so a menu left over from an earlier
                // graphic does not open over empty canvas.
                this.Canvas.ContextMenuStrip = null;
            }
            return base.Canvas_CanvasMouseDown(sender, e);
        }
        /// <summary>
        /// Returns the first selected control in the panel's child order, or null when none is
        /// selected.
        /// </summary>
        private XTPowerManagement GetSelectedPowerManagementControl()
        {
            XTPowerManagement pwrMgmt = null;
            XTPowerManagement tmp;
            foreach (System.Windows.Forms.Control ctrl in this.pnlPowerManagement.Controls)
            {
                tmp = ctrl as XTPowerManagement;
                if (tmp != null && tmp.Selected)
                {
                    pwrMgmt = tmp;
                    break;
                }
            }

            return pwrMgmt;
        }
        /// <summary>
        /// Returns the PowerObject of the first selected power-management control, or null when
        /// none is selected.
        /// </summary>
        private telvato.marshal.GUIBase GetSelectedPowerManagement()
        {
            telvato.marshal.GUIBase obj = null;
            XTPowerManagement powerCtrl = GetSelectedPowerManagementControl();
            if (powerCtrl != null)
            {
                obj = powerCtrl.PowerObject;
            }
            return obj;
        }
        /// <summary>
        /// Returns the first selected sense trigger in the panel's child order, or null when none
        /// is selected.
        /// </summary>
        private XTSenseTrigger GetSelectedSenseTriggerControl()
        {
            XTSenseTrigger trigger = null;
            XTSenseTrigger tmp;
            foreach (System.Windows.Forms.Control ctrl in this.pnlSenseTriggers.Controls)
            {
                tmp = ctrl as XTSenseTrigger;
                if (tmp != null && tmp.Selected)
                {
                    trigger = tmp;
                    break;
                }
            }

            return trigger;
        }
        /// <summary>
        /// Returns the SenseObject of the selected trigger, or null when none is selected.
        /// </summary>
        private telvato.marshal.GUISenseTrigger GetSelectedSenseTrigger()
        {
            telvato.marshal.GUISenseTrigger obj = null;
            XTSenseTrigger triggerCtrl = GetSelectedSenseTriggerControl();
            if (triggerCtrl != null)
            {
                obj = triggerCtrl.SenseObject;
            }
            return obj;
        }
        /// <summary>
        /// What "selected" means depends on the active tab; the icon editor tab has no selectable
        /// item and yields null.
        /// </summary>
        public override telvato.marshal.GUIBase SelectedItem
        {
            get
            {
                telvato.marshal.GUIBase item = null;
                if (this.tabCtrl.SelectedTab == this.tabRc68)
                {
                    item = this.m_rc68Ctrl.SelectedItem;
                }
                else if (this.tabCtrl.SelectedTab == this.tabPowerManagement)
                {
                    item = this.GetSelectedPowerManagement();
                }
                else if (this.tabCtrl.SelectedTab == this.tabTriggers)
                {
                    item = this.GetSelectedSenseTrigger();
                }
                else if (this.tabCtrl.SelectedTab == this.tabKeypad)
                {
                    if (this.Canvas.SelectedObject != null)
                    {
                        item = this.Canvas.SelectedObject.Tag as telvato.marshal.GUIBase;
                    }
                }
                return item;
            }
        }
        /// <summary>
        /// The setter always writes the base tier, but the getter may return something else. For
        /// example, after the zone event sets Tier to 2, the keypad and RC68 tabs read 2, while the
        /// power-management tab with a control selected reads that control's power-management type
        /// as a uint.
        /// </summary>
        public override System.UInt32 Tier
        {
            get
            {
                uint zone = base.Tier;
                if (this.tabCtrl.SelectedTab == this.tabPowerManagement)
                {
                    XTPowerManagement powerCtrl = GetSelectedPowerManagementControl();
                    if (powerCtrl != null)
                    {
                        // On the power-management tab the tier is the selected control's
                        // power-management type, not the zone, so copy, paste and macro lookups
                        // act on that type's macro set; with nothing selected the base tier is
                        // kept.
                        zone = (uint)powerCtrl.CurrentPowerManagementType;
                    }
                }
                else if (this.tabCtrl.SelectedTab == this.tabTriggers)
                {
                    XTSenseTrigger trigger = GetSelectedSenseTriggerControl();
                    if (trigger != null)
                    {
                        // On the sense-trigger tab the tier is the selected trigger's trigger
                        // type, again replacing the base tier only when a trigger is selected.
                        zone = (uint)trigger.TriggerType;
                    }
                }
                return zone;
            }
            set
            {
                base.Tier = value;
            }
        }
        /// <summary>
        /// Only the RC68 and keypad tabs draw macro symbols; on other tabs the call does nothing.
        /// </summary>
        public override void UpdateMacroSymbol(telvato.marshal.GUIBase item)
        {
            if (this.tabCtrl.SelectedTab == this.tabRc68)
            {
                this.m_rc68Ctrl.UpdateMacroSymbol(item);
            }
            else if (this.tabCtrl.SelectedTab == this.tabKeypad)
            {
                base.UpdateMacroSymbol(item);
            }
        }

        void tabCtrl_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            // The zone strip only applies to the keypad and RC68 tabs; power management, sense
            // triggers and the icon editor are not per zone, so it is hidden for them.
            this.xtMrcZones.Visible = ((e.NewTab == this.tabRc68) || (e.NewTab == this.tabKeypad));

            if (this.TxnEngineMRC != null)
            {
                // The engine's sense role tells which set of sense objects later actions refer to;
                // switching to other tabs keeps the last role.
                if (e.NewTab == this.tabTriggers)
                {
                    TxnEngineMRC.CurrentSenseRoleType = telvato.ManagedEnums.SenseRoleType.SenseControlTrigger;
                }
                else if (e.NewTab == this.tabPowerManagement)
                {
                    TxnEngineMRC.CurrentSenseRoleType = telvato.ManagedEnums.SenseRoleType.SensePwrMgmt;
                }
            }
            // The macro display is refreshed on every tab change, including a change to the icon
            // editor tab.
            UpdateMacroDisplay(this.TxnEngine);
        }

        /// <summary>
        /// The new zone only goes to the engine here; the strip, Tier and RC68 list are updated in
        /// m_txnEngineMrc_ZoneSelectedEvent, not in this handler.
        /// </summary>
        void xtMrcZones_SelectedZoneChanged(object sender, ZoneChangedEventArgs e)
        {
            if (this.TxnEngineMRC != null)
            {
                this.TxnEngineMRC.SelectZone(e.NewZone);
            }
        }

        /// <summary>
        /// Count is set before selection, in the same order as InitializeToolbar.
        /// </summary>
        void TxnEngineMrc_ZoneCountChanged()
        {
            if (TxnEngineMRC != null)
            {
                this.xtMrcZones.ZoneCount = (int)TxnEngineMRC.ZoneCount;
                this.xtMrcZones.SelectedZone = (int)TxnEngineMRC.SelectedZone;
            }
        }

        /// <summary>
        /// Runs on each layout pass: the zone strip goes under the tab strip at full client width,
        /// the two panels are centred with the CalveRio helper and the RC68 control with this
        /// class's inherited CenterControl.
        /// </summary>
        private void Mrc44_Layout(object sender, LayoutEventArgs e)
        {
            this.xtMrcZones.Location = new Point(0, this.tabCtrl.Top + this.tabCtrl.Height);
            this.xtMrcZones.Width = this.ClientSize.Width;

            CalveRio.ControlUtilities.CenterControl(this.pnlSenseTriggers, (Control)this);
            CalveRio.ControlUtilities.CenterControl(this.pnlPowerManagement, (Control)this);
            this.CenterControl(this.m_rc68Ctrl);
        }

        void xtPwrMgtSource_SensorChangedEvent(object sender, telvato.ManagedEnums.SenseType eSensor)
        {
            XTPowerManagement ctrl = sender as XTPowerManagement;
            // The engine is only written to when the sensor differs from its stored value. This
            // stops the engine's sensor-changed event, which sets ctrl.Sensor, from bouncing back
            // as another write.
            if (ctrl != null && TxnEngineMRC != null && TxnEngineMRC.GetPowerManagementSensorType(ctrl.Source) !=
                eSensor)
            {
                TxnEngineMRC.SetPowerManagementSensorType(ctrl.Source, eSensor);
            }
        }
        /// <summary>
        /// Returns null when no control has the given source number, so engine events for unknown
        /// sources are ignored.
        /// </summary>
        private XTPowerManagement GetPowerManagementControl(uint source)
        {
            XTPowerManagement powerCntrl = null;
            foreach (System.Windows.Forms.Control ctrl in this.pnlPowerManagement.Controls)
            {
                powerCntrl = ctrl as XTPowerManagement;
                // The variable is reset to null on a mismatch, so it is only non-null after the
                // loop if a match caused the break.
                if (powerCntrl != null)
                {
                    if (powerCntrl.Source == source)
                    {
                        break;
                    }
                    else
                    {
                        powerCntrl = null;
                    }
                }
            }
            return powerCntrl;
        }
        /// <summary>
        /// Same search as GetPowerManagementControl, matched on Sense; returns null for an unknown
        /// sense number.
        /// </summary>
        private XTSenseTrigger GetTriggerControl(uint sense)
        {
            XTSenseTrigger triggerCntrl = null;
            foreach (System.Windows.Forms.Control ctrl in this.pnlSenseTriggers.Controls)
            {
                triggerCntrl = ctrl as XTSenseTrigger;
                if (triggerCntrl != null)
                {
                    if (triggerCntrl.Sense == sense)
                    {
                        break;
                    }
                    else
                    {
                        triggerCntrl = null;
                    }
                }
            }
            return triggerCntrl;
        }
        /// <summary>
        /// Sense numbers that match no trigger control are ignored.
        /// </summary>
        private void EnableTriggerControlSensor(uint senseNumber, telvato.ManagedEnums.SenseType eSensor,
            bool bEnabled)
        {
            XTSenseTrigger ctrl = GetTriggerControl(senseNumber);
            if (ctrl != null)
            {
                ctrl.EnableSenseType(eSensor, bEnabled);
            }
        }
        /// <summary>
        /// Source numbers that match no power-management control are ignored.
        /// </summary>
        private void EnablePwrMgtControlSensor(uint source, telvato.ManagedEnums.SenseType eSensor,
            bool bEnabled)
        {
            XTPowerManagement ctrl = GetPowerManagementControl(source);
            if (ctrl != null)
            {
                ctrl.EnableSensor(eSensor, bEnabled);
            }
        }

        /// <summary>
        /// The same number means a source for the power-management role and a sense for the trigger
        /// role; events with any other role are ignored.
        /// </summary>
        private void TxnEngineSensesMrc_EnableSenseTypeEvent(uint senseNumber, telvato.ManagedEnums.SenseRoleType eSetupType,
            telvato.ManagedEnums.SenseType eSensor,bool bEnabled)
        {
            if (eSetupType == telvato.ManagedEnums.SenseRoleType.SensePwrMgmt)
            {
                EnablePwrMgtControlSensor(senseNumber, eSensor, bEnabled);
            }
            else if (eSetupType == telvato.ManagedEnums.SenseRoleType.SenseControlTrigger)
            {
                EnableTriggerControlSensor(senseNumber, eSensor, bEnabled);
            }
        }
        /// <summary>
        /// Shows a sensor change made in the engine on the matching control; the guard in
        /// xtPwrMgtSource_SensorChangedEvent keeps this from being written back.
        /// </summary>
        private void TxnEngineSensesMrc_PowerManagementSensorTypeChangedEvent(uint source, telvato.ManagedEnums.SenseType eType)
        {
            XTPowerManagement ctrl = GetPowerManagementControl(source);
            if (ctrl != null)
            {
                ctrl.Sensor = eType;
            }
        }
        protected bool Canvas_GraphicMouseDoubleClick(Graphic g, Canvas canvas, MouseEventArgs e)
        {
            // Always reports the double click as handled, even when no icon dialog was shown.
            bool bHandled = true;
            if (g != null && this.TxnEngineMRC != null)
            {
                telvato.marshal.GUIGTL gtl = g.Tag as telvato.marshal.GUIGTL;
                // Here the flag works the other way round from the mouse-down handler: only
                // graphics without the bind-to-parent-only flag are mapped to their parent key
                // before the icon check.
                if (!g.get_Behavior(Graphic.GraphicBehaviorFlags.eBehaviorBindToParentOnly))
                {
                    gtl = this.TxnEngineMRC.GetParentGTL(gtl);
                }
                if (gtl != null)
                {
                    if (this.TxnEngineMRC.DoesGTLSupportIcons(gtl))
                    {
                        // The prompt opens empty and is checked by iconTextBox_Validating;
                        // accepted text then goes through ChangeSourceIconText, so "abc" is stored
                        // as "ABC".
                        CalveRio.InputBoxResult result = CalveRio.InputBox.Show(
                            "Enter icon text.","MRC Icon Text",string.Empty,
                            new InputBoxValidatingHandler(this.iconTextBox_Validating));

                        if (result != null && result.OK)
                        {
                            this.ChangeSourceIconText(result.Text);
                        }
                    }
                }
            }
            return bHandled;
        }
        private void iconTextBox_Validating(object sender,CalveRio.InputBoxValidatingArgs e)
        {
            string text = e.Text;
             // Text is checked after trimming: at least one and at most four non-blank characters,
             // matching the four-character limit of the menu text box.
             if (text.Trim().Length == 0 || text.Trim().Length > 4)
            {
                // For example, "abcde" is rejected with a trimmed length of 5 and "   " with 0,
                // while " ab " passes with 2; Message carries the reason for the rejection.
                e.Cancel = true;
                e.Message = "Icon Text can not be empty or more than four characters.";
            }
        }
        #region Macro List Related
        private void mnuGTLLoadIcon_Click(object sender, EventArgs e)
        {
            this.LoadIcon();
        }
        /// <summary>
        /// Without an MRC engine nothing is deleted, but the display and symbols are still
        /// refreshed.
        /// </summary>
        private void mnuGTLDeleteAll_Click(object sender, EventArgs e)
        {
            if (this.TxnEngineMRC != null)
            {
                this.TxnEngineMRC.DeleteAllSystem();
            }

            // After a bulk delete the whole symbol set for the tier is redrawn, not just the
            // selected item.
            this.UpdateMacroDisplay(this.TxnEngine);
            this.UpdateMacroSymbols(Tier, true);
        }
        /// <summary>
        /// Deletes the bank for the selection; UpdateGTLMenu enables this item only for source
        /// keys.
        /// </summary>
        private void mnuGTLDeleteBank_Click(object sender, EventArgs e)
        {
            if (this.TxnEngineMRC != null)
            {
                this.TxnEngineMRC.DeleteBank();
            }

            this.UpdateMacroDisplay(this.TxnEngine);
            this.UpdateMacroSymbols(Tier, true);
        }

        private void mnuGTLDeleteKey_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Override used by the Delete Key menu item; as with the other deletes, the refresh runs
        /// even without an MRC engine.
        /// </summary>
        protected override void Delete()
        {
            if (this.TxnEngineMRC != null)
            {
                this.TxnEngineMRC.DeleteKey();
            }

            this.UpdateMacroDisplay(this.TxnEngine);
            // A single-key delete only redraws the symbol of the selected item.
            this.UpdateMacroSymbol(this.SelectedItem);
        }
        /// <summary>
        /// The Punch (System) item calls the inherited PunchSystem, and Punch (Zone) below calls
        /// PunchZone.
        /// </summary>
        private void mnuGTLPunch_Click(object sender, EventArgs e)
        {
            PunchSystem();
        }
        /// <summary>
        /// Used by both context menus. It acts on SelectedItem and, through the base method, on the
        /// tab-dependent Tier, so the same item can paste into different macro sets on different
        /// tabs.
        /// </summary>
        private void mnuPaste_Click(object sender, EventArgs e)
        {
            PasteMacro(this.TxnEngine, this.SelectedItem);
        }
        /// <summary>
        /// Shared by the keypad and RC68 Copy items; the item and tier come from the active tab.
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            CopyMacro(this.TxnEngine, this.SelectedItem);
        }
        private void mnuGTLPunchZone_Click(object sender, EventArgs e)
        {
            PunchZone();
        }
        /// <summary>
        /// Sets the keypad menu items from the selected key. A source key enables Delete Bank and
        /// disables Punch (Zone); a key that is not a source does the opposite. With nothing
        /// selected, bIsSource stays false, so Delete Bank is disabled and Punch (Zone) is enabled.
        /// Load Icon and Source Text both follow DoesGTLSupportIcons.
        /// </summary>
        protected override void UpdateGTLMenu()
        {
            telvato.marshal.GUIGTL gtl = this.SelectedItem as telvato.marshal.GUIGTL;
            bool bIsSource = false;
            if (gtl != null)
            {
                bIsSource = gtl.IsSource;
                // Copy is enabled from the current tier, so the same key can allow copying on one
                // tier and not on another; with no GTL selected it keeps its last state.
                this.mnuGTLCopy.Enabled = gtl.GetHasCommands(this.Tier, false);
            }

            // Deleting a bank only applies to source keys, while punching to a zone only applies
            // to keys that are not sources.
            this.mnuGTLDeleteBank.Enabled = bIsSource;
            this.mnuGTLPaste.Enabled = this.TxnEngineMRC.CanPasteMacro(this.SelectedItem, this.Tier);
            this.mnuGTLPunchZone.Enabled = !bIsSource;
            this.mnuGTLLoadIcon.Enabled = this.TxnEngineMRC.DoesGTLSupportIcons(gtl);
            this.mnuGTLSourceText.Enabled = this.TxnEngineMRC.DoesGTLSupportIcons(gtl);
        }
        #endregion Macro List Related

        private void mnuGTLSourceIconText_KeyPress(object sender, KeyPressEventArgs e)
        {
            ToolStripTextBox txtBox = sender as ToolStripTextBox;
            // Only Return commits the text; the menu is then closed so the typed value is not left
            // half-edited.
            if (txtBox != null && e.KeyChar == (char)Keys.Return)
            {
                this.ChangeSourceIconText(txtBox.Text);
                this.ctxMnuGTL.Hide();
            }

        }

        private void ctxMnuRC68_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Both items start disabled so that a selection which is not an RC68 object leaves
            // nothing to copy or paste.
            mnuRC68Copy.Enabled = false;
            mnuRC68Paste.Enabled = false;
            // Both checks use this.Tier, which on the RC68 tab is the base tier, that is, the
            // current zone.
            telvato.marshal.GUIRC68 rc68 = this.SelectedItem as telvato.marshal.GUIRC68;
            if (rc68 != null)
            {
                mnuRC68Copy.Enabled = rc68.GetHasCommands(this.Tier,false);
                if (this.TxnEngineMRC != null)
                {
                    mnuRC68Paste.Enabled = this.TxnEngineMRC.CanPasteMacro(this.SelectedItem, this.Tier);
                }
            }
        }

        /// <summary>
        /// Without an MRC engine no prompt is shown and nothing happens; the engine call is
        /// PunchRC68Zone.
        /// </summary>
        private void mnuRC68Punch_Click(object sender, System.EventArgs e)
        {
            if (this.TxnEngineMRC != null)
            {
                // Punching overwrites macros in other zones, so it only runs after the user
                // confirms with Yes.
                if (System.Windows.Forms.MessageBox.Show(
                        "This operation will copy the current RC68 macro onto the corresponding RC68 macro in every zone.\r\n"+
                        "Replacing any existing macros.\r\n\r\nDo you want to continue?",
                        "Punch", System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    TxnEngineMRC.PunchRC68Zone();
                }
            }
        }

        /// <summary>
        /// Same confirmation pattern as Punch, but it calls PunchRC68System, which the prompt
        /// describes as copying every RC68 macro of this zone, not just the current one.
        /// </summary>
        private void mnuRC68PunchAll_Click(object sender, System.EventArgs e)
        {
            if (this.TxnEngineMRC != null)
            {
                if (System.Windows.Forms.MessageBox.Show(
                        "This operation will copy all the RC68 macros in this Zone to all other zones.\r\n" +
                        "Replacing any existing macros on the target zones.\r\n\r\nDo you want to continue?",
                        "Punch All", System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    TxnEngineMRC.PunchRC68System();
                }
            }
        }
    }
}
