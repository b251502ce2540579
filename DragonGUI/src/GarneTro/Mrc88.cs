/*
 * Extends the Mrc44 unit control for a unit named MRC88 by adding a second row of power-management
 * and sense-trigger controls for sources 5 to 8, an RS232 tab, a Navigate item on the GTL context
 * menu and four extra memory-count labels in the status bar. The constructor builds the controls,
 * Load adds the menu item, and Initialize must then run to wire the RS232 list and place the
 * labels. Parts that need the engine cast it to CDETxnEngineMrc88 and do nothing when that cast
 * yields null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using ZenroRa;

namespace GarneTro
{
    public class Mrc88 : Mrc44
    {
        #region Instantiation

        public Mrc88()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These four labels only appear once Initialize adds them to the status bar; until then
        /// UpdateMemoryCount still sets their text, but nothing shows it.
        /// </summary>
        ToolStripLabel sbpMacroTableMemCount = new ToolStripLabel();
        ToolStripLabel sbpIconSetMemCount = new ToolStripLabel();
        ToolStripLabel sbpGTLMemCount = new ToolStripLabel();
        ToolStripLabel sbpCmdMemCount = new ToolStripLabel();

        #endregion

        #region public properties


        /// <summary>
        /// The current instance of the gui tree node list context menu
        /// </summary>
        public override ContextMenuStrip GTLContextMenu
        {
            get { return ctxMnuGTL; }
        }

        protected override string BaseUnitName
        {
            get { return "MRC88"; }
        }
        #endregion
        
        #region protected properties

        /// <summary>
        /// returns the transaction engine as a CDETxnEngineMrc88. If the object fails to
        /// be cast to this type, will return null
        /// </summary>
        protected telvato.CDETxnEngineMrc88 TxnEngineMRC88
        {
            get 
            {
                // The cast is repeated on each read, so callers see whatever engine is current at
                // that moment.
                CDETxnEngineMrc88 engine = this.TxnEngine as CDETxnEngineMrc88;
                return engine;
            }
        }
        #endregion

        #region protected overrides methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the control instance used to display the softkeys for
        /// this unit
        /// </summary>
        /// <returns>MacroListMRC88 instance</returns>
        protected override BaseUnit.BaseMacroList CreateCommandListControl()
        {
            return new MacroListMRC88() { ClientEngine = this.ClientEngine };
        }
        #endregion

        #region overridden interface methods

        /// <summary>
        /// Gets the options control
        /// </summary>
        public override BaseUnit.BaseOptions OptionsCtrl
        {
            get
            {
                // Returns null until a client engine is set; otherwise it builds a new options
                // control on every read, the MRC88m's for an MRC88m project.
                if (this.m_clientEngine == null)
                {
                    return null;
                }
                return this.TxnEngine is telvato.CDETxnEngineMrc88m ? new WelraVo.OptionsMrc88m(this.m_clientEngine) : new OptionsMrc88(this.m_clientEngine);
            }
        }
        #endregion

        #region Designer generated code
        private System.ComponentModel.IContainer components;
        private TabItem tabRs232;
        private SelvaRa.XTRs232Commands xtRs232Commands;
        private XTPowerManagement xtPwrMgtSource5;
        private XTPowerManagement xtPwrMgtSource6;
        private XTPowerManagement xtPwrMgtSource7;
        private XTPowerManagement xtPwrMgtSource8;
        private XTSenseTrigger xtSenseTrigger5;
        private XTSenseTrigger xtSenseTrigger6;
        private XTSenseTrigger xtSenseTrigger7;
        private System.Windows.Forms.ToolStripMenuItem mnuGTLNavigate;
        private XTSenseTrigger xtSenseTrigger8;

        /// <summary>
        /// The new controls for sources 5 to 8 sit at y=162, below the inherited ones at y=13, in
        /// the same four columns 101 pixels apart. Each SetChildIndex(x, 0) moves a control to the
        /// front, so the last call leaves iconEditor on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabRs232 = new DevComponents.DotNetBar.TabItem(this.components);
            this.xtRs232Commands = new SelvaRa.XTRs232Commands();
            this.xtPwrMgtSource5 = new ZenroRa.XTPowerManagement();
            this.xtPwrMgtSource6 = new ZenroRa.XTPowerManagement();
            this.xtPwrMgtSource7 = new ZenroRa.XTPowerManagement();
            this.xtPwrMgtSource8 = new ZenroRa.XTPowerManagement();
            this.xtSenseTrigger5 = new ZenroRa.XTSenseTrigger();
            this.xtSenseTrigger6 = new ZenroRa.XTSenseTrigger();
            this.xtSenseTrigger7 = new ZenroRa.XTSenseTrigger();
            this.xtSenseTrigger8 = new ZenroRa.XTSenseTrigger();
            this.mnuGTLNavigate = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlPowerManagement.SuspendLayout();
            this.pnlSenseTriggers.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtMrcZones
            // 
            this.xtMrcZones.Location = new System.Drawing.Point(0, 25);
            this.xtMrcZones.Size = new System.Drawing.Size(533, 27);
            // 
            // pnlPowerManagement
            // 
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource5);
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource6);
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource7);
            this.pnlPowerManagement.Controls.Add(this.xtPwrMgtSource8);
            this.pnlPowerManagement.Location = new System.Drawing.Point(58, 58);
            this.pnlPowerManagement.Size = new System.Drawing.Size(416, 308);
            // 
            // xtPwrMgtSource1
            // 
            this.xtPwrMgtSource1.Location = new System.Drawing.Point(9, 13);
            // 
            // xtPwrMgtSource2
            // 
            this.xtPwrMgtSource2.Location = new System.Drawing.Point(110, 13);
            // 
            // xtPwrMgtSource3
            // 
            this.xtPwrMgtSource3.Location = new System.Drawing.Point(211, 13);
            // 
            // xtPwrMgtSource4
            // 
            this.xtPwrMgtSource4.Location = new System.Drawing.Point(312, 13);
            // 
            // pnlSenseTriggers
            // 
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger5);
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger6);
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger7);
            this.pnlSenseTriggers.Controls.Add(this.xtSenseTrigger8);
            this.pnlSenseTriggers.Location = new System.Drawing.Point(58, 58);
            this.pnlSenseTriggers.Size = new System.Drawing.Size(416, 308);
            // 
            // xtSenseTrigger1
            // 
            this.xtSenseTrigger1.Location = new System.Drawing.Point(9, 13);
            // 
            // xtSenseTrigger2
            // 
            this.xtSenseTrigger2.Location = new System.Drawing.Point(110, 13);
            // 
            // xtSenseTrigger3
            // 
            this.xtSenseTrigger3.Location = new System.Drawing.Point(211, 13);
            // 
            // xtSenseTrigger4
            // 
            this.xtSenseTrigger4.Location = new System.Drawing.Point(312, 13);
            // 
            // tabCtrl
            // 
            this.tabCtrl.Size = new System.Drawing.Size(533, 25);
            this.tabCtrl.Tabs.Add(this.tabRs232);
            // 
            // iconEditor
            // 
            this.iconEditor.ImageSize = new System.Drawing.Size(31, 9);
            this.iconEditor.Location = new System.Drawing.Point(0, 25);
            this.iconEditor.Size = new System.Drawing.Size(533, 399);
            // 
            // m_canvas
            // 
            this.m_canvas.Location = new System.Drawing.Point(221, 183);
            // 
            // tabRs232
            // 
            this.tabRs232.AttachedControl = this.xtRs232Commands;
            this.tabRs232.Name = "tabRs232";
            this.tabRs232.Text = "RS232";
            // 
            // xtRs232Commands
            // 
            this.xtRs232Commands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtRs232Commands.Location = new System.Drawing.Point(0, 25);
            this.xtRs232Commands.Name = "xtRs232Commands";
            this.xtRs232Commands.Size = new System.Drawing.Size(533, 399);
            this.xtRs232Commands.TabIndex = 3;
            this.xtRs232Commands.Visible = false;
            // 
            // xtPwrMgtSource5
            // 
            this.xtPwrMgtSource5.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.None;
            this.xtPwrMgtSource5.Location = new System.Drawing.Point(9, 162);
            this.xtPwrMgtSource5.Name = "xtPwrMgtSource5";
            this.xtPwrMgtSource5.Sensor = telvato.ManagedEnums.SenseType.None;
            this.xtPwrMgtSource5.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource5.Source = ((uint)(5u));
            this.xtPwrMgtSource5.TabIndex = 4;
            this.xtPwrMgtSource5.TabStop = false;
            // 
            // xtPwrMgtSource6
            // 
            this.xtPwrMgtSource6.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.None;
            this.xtPwrMgtSource6.Location = new System.Drawing.Point(110, 162);
            this.xtPwrMgtSource6.Name = "xtPwrMgtSource6";
            this.xtPwrMgtSource6.Sensor = telvato.ManagedEnums.SenseType.None;
            this.xtPwrMgtSource6.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource6.Source = ((uint)(6u));
            this.xtPwrMgtSource6.TabIndex = 5;
            this.xtPwrMgtSource6.TabStop = false;
            // 
            // xtPwrMgtSource7
            // 
            this.xtPwrMgtSource7.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.None;
            this.xtPwrMgtSource7.Location = new System.Drawing.Point(211, 162);
            this.xtPwrMgtSource7.Name = "xtPwrMgtSource7";
            this.xtPwrMgtSource7.Sensor = telvato.ManagedEnums.SenseType.None;
            this.xtPwrMgtSource7.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource7.Source = ((uint)(7u));
            this.xtPwrMgtSource7.TabIndex = 6;
            this.xtPwrMgtSource7.TabStop = false;
            // 
            // xtPwrMgtSource8
            // 
            this.xtPwrMgtSource8.CurrentPowerManagementType = telvato.ManagedEnums.PowerManagementType.None;
            this.xtPwrMgtSource8.Location = new System.Drawing.Point(312, 162);
            this.xtPwrMgtSource8.Name = "xtPwrMgtSource8";
            this.xtPwrMgtSource8.Sensor = telvato.ManagedEnums.SenseType.None;
            this.xtPwrMgtSource8.Size = new System.Drawing.Size(96, 120);
            this.xtPwrMgtSource8.Source = ((uint)(8u));
            this.xtPwrMgtSource8.TabIndex = 7;
            this.xtPwrMgtSource8.TabStop = false;
            // 
            // xtSenseTrigger5
            // 
            this.xtSenseTrigger5.TriggerType = telvato.ManagedEnums.SenseTriggerType.None;
            this.xtSenseTrigger5.Location = new System.Drawing.Point(9, 162);
            this.xtSenseTrigger5.Name = "xtSenseTrigger5";
            this.xtSenseTrigger5.Sense = ((uint)(5u));
            this.xtSenseTrigger5.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger5.TabIndex = 5;
            this.xtSenseTrigger5.TabStop = false;
            // 
            // xtSenseTrigger6
            // 
            this.xtSenseTrigger6.TriggerType = telvato.ManagedEnums.SenseTriggerType.None;
            this.xtSenseTrigger6.Location = new System.Drawing.Point(110, 162);
            this.xtSenseTrigger6.Name = "xtSenseTrigger6";
            this.xtSenseTrigger6.Sense = ((uint)(6u));
            this.xtSenseTrigger6.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger6.TabIndex = 4;
            this.xtSenseTrigger6.TabStop = false;
            // 
            // xtSenseTrigger7
            // 
            this.xtSenseTrigger7.TriggerType = telvato.ManagedEnums.SenseTriggerType.None;
            this.xtSenseTrigger7.Location = new System.Drawing.Point(211, 162);
            this.xtSenseTrigger7.Name = "xtSenseTrigger7";
            this.xtSenseTrigger7.Sense = ((uint)(7u));
            this.xtSenseTrigger7.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger7.TabIndex = 6;
            this.xtSenseTrigger7.TabStop = false;
            // 
            // xtSenseTrigger8
            // 
            this.xtSenseTrigger8.TriggerType = telvato.ManagedEnums.SenseTriggerType.None;
            this.xtSenseTrigger8.Location = new System.Drawing.Point(312, 162);
            this.xtSenseTrigger8.Name = "xtSenseTrigger8";
            this.xtSenseTrigger8.Sense = ((uint)(8u));
            this.xtSenseTrigger8.Size = new System.Drawing.Size(96, 120);
            this.xtSenseTrigger8.TabIndex = 7;
            this.xtSenseTrigger8.TabStop = false;
            // 
            // mnuGTLNavigate
            // 
            this.mnuGTLNavigate.Name = "mnuGTLNavigate";
            this.mnuGTLNavigate.Size = new System.Drawing.Size(177, 22);
            this.mnuGTLNavigate.Text = "Navigate";
            this.mnuGTLNavigate.Click += new System.EventHandler(this.mnuGTLNavigate_Click);
            // 
            // Mrc88
            // 
            this.Controls.Add(this.xtRs232Commands);
            this.Name = "Mrc88";
            this.Size = new System.Drawing.Size(533, 424);
            this.Load += new System.EventHandler(this.Mrc88_Load);
            this.Controls.SetChildIndex(this.pnlSenseTriggers, 0);
            this.Controls.SetChildIndex(this.pnlPowerManagement, 0);
            this.Controls.SetChildIndex(this.tabCtrl, 0);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.Controls.SetChildIndex(this.xtMrcZones, 0);
            this.Controls.SetChildIndex(this.xtRs232Commands, 0);
            this.Controls.SetChildIndex(this.iconEditor, 0);
            this.pnlPowerManagement.ResumeLayout(false);
            this.pnlSenseTriggers.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Acts only when the engine is an MRC88 engine and the selection is a GUIGTL; otherwise
        /// the click is ignored.
        /// </summary>
        private void mnuGTLNavigate_Click(object sender, EventArgs e)
        {
            CDETxnEngineMrc88 txn = this.TxnEngineMRC88;
            if (txn != null)
            {
                GUIGTL gtl = this.SelectedItem as GUIGTL;
                if (gtl != null)
                {
                    txn.NavigateToPreset(gtl, this.Tier);
                }
            }
        }

        /// <summary>
        /// While the RS232 tab is active, the selection comes from the RS232 list instead of the
        /// base control. Navigate then finds no GUIGTL unless that list returns one.
        /// </summary>
        public override GUIBase SelectedItem
        {
            get
            {
                GUIBase item = null;
                if (tabCtrl.SelectedTab == tabRs232)
                {
                    item = xtRs232Commands.SelectedRS232;
                }
                else
                {
                    item = base.SelectedItem;
                }
                return item;
            }
        }

        /// <summary>
        /// When the engine is not an MRC88 engine, the RS232 list gets no objects and no click
        /// handler, so that tab stays empty.
        /// </summary>
        private void InitializeRS232()
        {
            if(this.TxnEngineMRC88 != null)
            {
                xtRs232Commands.SetRS232Objects(this.TxnEngineMRC88.RS232Objects);
                xtRs232Commands.ItemsClickEvent += new GUICommon.ItemsClickDelegate(this.ItemsClickEventHandler);
            }
        }

        /// <summary>
        /// The item is added on Load rather than in the constructor, so the menu gains Navigate
        /// only once the control loads.
        /// </summary>
        private void Mrc88_Load(object sender, EventArgs e)
        {
            this.ctxMnuGTL.Items.AddRange(new ToolStripItem[] { mnuGTLNavigate });
        }

        /// <summary>
        /// No GTL is current when the engine is not a CDETxnEngineMrc88.
        /// </summary>
        protected override void UpdateGTLMenu()
        {
            base.UpdateGTLMenu();
            // The base update runs first. Navigate is enabled only when the current GTL navigates
            // to a preset at this Tier; with no current GTL, Enabled keeps its previous value.
            GUIGTL gtl = (this.TxnEngineMRC88 != null) ? this.TxnEngineMRC88.CurrentGTL : null;
            if(gtl != null)
            {
                this.mnuGTLNavigate.Enabled = gtl.DoesNavigateToPreset(this.Tier);
            }

        }

        #region memory count 
        /// <summary>
        /// Builds "&lt;label&gt;: &lt;count&gt; of &lt;capacity&gt;" for one memory kind; for
        /// example, MacroDataCount 12 and MacroDataMemCapacity 256 give "Misc: 12 of 256". A null
        /// memCount, or a type not in the switch, returns an empty string, which clears the label.
        /// </summary>
        private string GetMemCountString(GUIMemoryCount memCount, GUIMemoryCount.MemoryReportingType memType)
        {
            string countStr = string.Empty;
            if (memCount != null)
            {
                switch(memType)
                {
                    case GUIMemoryCount.MemoryReportingType.IconSet:
                        countStr = "Icons: " + memCount.BitmapDataCount + 
                            " of " + memCount.BitmapDataMemCapacity;
                        break;
                    case GUIMemoryCount.MemoryReportingType.Macro:
                        countStr = "Misc: " + memCount.MacroDataCount +
                            " of " + memCount.MacroDataMemCapacity;
                        break;
                    case GUIMemoryCount.MemoryReportingType.GTL:
                        countStr = "Buttons: " + memCount.GTLTableDatacount + 
                            " of " + memCount.GTLTableMemCapacity;
                        break;
                    case GUIMemoryCount.MemoryReportingType.Command:
                        countStr = "Commands: " + memCount.CmdDataCount +
                            " of " + memCount.CmdDataMemCapacity;
                        break;
                    case GUIMemoryCount.MemoryReportingType.MacroTable:
                        countStr = "Macros: " + memCount.MacroTableDatacount +
                            " of " + memCount.MacroTableMemCapacity;
                        break;
                }
            }
            return countStr;
        }

        /// <summary>
        /// sbpMemory is inherited and shows the Macro ("Misc") figure; the other four labels belong
        /// to this class. A null memCount blanks all five.
        /// </summary>
        protected override void UpdateMemoryCount(GUIMemoryCount memCount)
        {
            
            this.sbpMemory.Text = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.Macro);
            this.sbpIconSetMemCount.Text = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.IconSet);
            this.sbpMacroTableMemCount.Text = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.MacroTable);
            this.sbpGTLMemCount.Text = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.GTL);
            this.sbpCmdMemCount.Text = GetMemCountString(memCount, GUIMemoryCount.MemoryReportingType.Command);
        }
        #endregion

        /// <summary>
        /// base.Initialize runs first, presumably so inherited state exists before RS232 wiring. If
        /// statusBar is null, the labels are never shown.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.InitializeRS232();
            if (this.statusBar != null)
            {
                this.statusBar.Items.Add(this.sbpMacroTableMemCount);
                this.statusBar.Items.Add(this.sbpCmdMemCount);
                this.statusBar.Items.Add(this.sbpGTLMemCount);
                this.statusBar.Items.Add(this.sbpIconSetMemCount);
            }
        }
    }
}
