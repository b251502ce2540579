/*
 * Shows a macro as a list of commands, with a property grid for the selected command and a toolbar
 * for delays, but never edits the macro itself. The transaction engine reached through
 * ClientEngine pushes the command list in through its display-macro event. Each user action (drag
 * and drop, Ctrl+Up/Down, Delete, the Delay button, a repeat count) becomes one of this control's
 * events, and the host is expected to change the macro and redisplay it. Drag data is told apart
 * by payload type: a boxed decimal is a delay, a GUIMacroCommand flagged Moving is a move within
 * the list, and a GUICommand comes from elsewhere. DragOver asks the host through a ref cancel
 * flag whether a drop is allowed, and DragDrop raises the matching drop event. The toolbar and
 * grid are set up on Load, so the Delay controls reflect engine support only if ClientEngine is
 * assigned before the control loads.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using telvato;
using telvato.marshal;
using telvato.ManagedEnums;
using CalveRio;
using SelvaRa;

namespace BaseUnit
{
    /// <summary>
    /// Derived controls can override InitializeTxnEngine, InitializeToolbar, UpdateMacroMenu and
    /// BaseMacroList_OnDisplayMacro, and can use the protected Raise helpers to reuse the drag and
    /// drop event plumbing.
    /// </summary>
    public class BaseMacroList : UserControl
    {
        #region Private Consts
        /// <summary>
        /// Pixel distance on either axis from m_prevMousePos that lvMacro_MouseMove treats as a
        /// drag. For example, a move from (0,0) to (3,5) starts one because the Y distance reaches
        /// 5.
        /// </summary>
        private const int   DRAG_THRESHOLD      = 5;
        private const int	ROOT_NODE_INDEX     = 0;


        private const string ROOTTAG                = "Root";
        /// <summary>
        /// These strings are both the PropertySpec names shown in the grid and the keys matched in
        /// m_propBag_GetValue and m_propBag_SetValue, so renaming one changes the label and the
        /// lookup together. PROPERTY_COMMAND is also used as the category of every spec.
        /// </summary>
        private const string PROPERTY_BRAND         = "Brand";
        private const string PROPERTY_COMPONENT     = "Component";
        private const string PROPERTY_COMMAND       = "Command";
        private const string PROPERTY_REPEAT        = "Repeat";
        private const string PROPERTY_DATA          = "Data";
        private const string PROPERTY_HEXDATA       = "HEX data";
        private const string PROPERTY_TYPE          = "Type"; 
        private const string PROPERTY_TOGGLE        = "Toggle"; 

        #endregion

        #region Private Types
        /// <summary>
        /// Payload kind worked out by GetDragTypeFromData. evDragType_None makes DragOver refuse
        /// the drop and DragDrop do nothing.
        /// </summary>
        private enum DragType
        {
            evDragType_None                 = 0,
            evDragType_InternalMove         = 1,
            evDragType_ExternalGUICommand   = 2,
            evDragType_DelayCommand         = 3,
        }
        #endregion

        #region Events
        /// <summary>
        /// Every event is optional and is raised only when a handler is attached. With no handlers,
        /// however, no drag can start and no drop is accepted, because the cancel flags then stay
        /// true.
        /// </summary>
        public event Delegate_CommandMove						CommandMoveStartEvent;
        public event Delegate_InternalCommandMoving			    InternalCommandMoving;
        public event Delegate_ExternalCommandMoving		        ExternalCommandMoving;
        public event Delegate_ExternalCommandDropped			ExternalCommandDropEvent;
        public event Delegate_InternalCommandDropped			InternalCommandDropEvent;
        public event Delegate_DelayCommandMoving                DelayCommandMovingEvent;
        public event Delegate_DelayCommandDropped               DelayCommandDropEvent;
        /// <summary>
        /// Receives only the selected commands that CanCommandBeDeletedEvent approved, in one
        /// batch.
        /// </summary>
        public event DeleteCommandsEventDelegate                DeleteCommandsEvent;
        /// <summary>
        /// The handler decides per command by setting args.Delete. With no handler,
        /// CanCommandBeDeleted returns false and nothing can be deleted.
        /// </summary>
        public event CanCommandBeDeletedDelegate                CanCommandBeDeletedEvent;
        /// <summary>
        /// Raised only through RaiseUpdateMacroDisplayEvent, with empty EventArgs.
        /// </summary>
        public event EventHandler                               UpdateMacroDisplayEvent;


        #endregion

        #region Event Delegates

        /// <summary>
        /// cancel arrives as false, so a handler must set it to true to stop the drag from
        /// starting.
        /// </summary>
        public delegate void Delegate_CommandMove(object sender, GUIMacroCommand command, ref bool cancel);

        /// <summary>
        /// cancel arrives as true here, so a handler must set it to false to allow the drop. dest
        /// is null when the pointer is over empty list space.
        /// </summary>
        public delegate void Delegate_InternalCommandMoving(object sender, GUIMacroCommand source, GUIMacroCommand dest, ref bool cancel);

        /// <summary>
        /// Same cancel rule as the internal case: the flag starts true and the handler clears it to
        /// accept a command dragged in from outside the list.
        /// </summary>
        public delegate void Delegate_ExternalCommandMoving(object sender, GUICommand source, GUIMacroCommand dest, ref bool cancel);

        public delegate void Delegate_ExternalCommandDropped(object sender, GUICommand source, GUIMacroCommand dest);

        public delegate void Delegate_InternalCommandDropped(object sender, GUIMacroCommand source, GUIMacroCommand dest);

        /// <summary>
        /// delayValue is the boxed decimal carried by the drag, normally the value shown in
        /// tsDelay.
        /// </summary>
        public delegate void Delegate_DelayCommandMoving(object sender, GUIMacroCommand dest, decimal delayValue, ref bool cancel);

        /// <summary>
        /// dest is null when the delay lands on empty space or comes from a Delay button click
        /// rather than a drag.
        /// </summary>
        public delegate void Delegate_DelayCommandDropped(object sender, GUIMacroCommand dest, decimal delayValue);

        #endregion

        #region Public Properties
        /// <summary>
        /// Each assignment runs InitializeTxnEngine, which attaches this control's handlers to the
        /// assigned engine's TxnEngine.
        /// </summary>
        public CDEGlobalEngine ClientEngine
        {
            get { return m_clientEngine; }
            set
            {
                m_clientEngine = value;
                InitializeTxnEngine();
            }
        }

        /// <summary>
        /// Null whenever no client engine is set; callers check for that before using it.
        /// </summary>
        protected CBaseTxnEngine TxnEngine
        {
            get
            {
                if (ClientEngine == null)
                    return null;

                return ClientEngine.TxnEngine;
            }
        }
        #endregion

        #region Private Class Variables
        /// <summary>
        /// List item currently painted with highlight colors during DragOver, kept so the colors
        /// can be restored when the pointer moves to another item.
        /// </summary>
        private ListViewItem            m_prevNode      = null;
        /// <summary>
        /// Reference point for the drag threshold. It starts at the client origin.
        /// </summary>
        protected System.Drawing.Point  m_prevMousePos  = new System.Drawing.Point(0, 0);

        /// <summary>
        /// The grid's selected object. It stores no values itself: every value is fetched on demand
        /// through the GetValue callback from the selected list item.
        /// </summary>
        PropertyBag m_propBag = new PropertyBag();

        private System.ComponentModel.IContainer    components = null;

        /// <summary>
        /// Backing field for ClientEngine, cleared on Dispose.
        /// </summary>
        protected telvato.CDEGlobalEngine           m_clientEngine = null;

        #endregion

        #region Child Controls
        /// <summary>
        /// Holds the icons that DisplayMacro picks by index for each command type.
        /// </summary>
        public System.Windows.Forms.ImageList                   ilMacro;
        protected System.Windows.Forms.ContextMenuStrip         ctxMenuMacro;
        protected System.Windows.Forms.ToolStripMenuItem        tsDelete;
        protected System.Windows.Forms.ToolStripMenuItem        tsRepeat;
        protected System.Windows.Forms.ToolStripTextBox         tsRepeatTextBox;
        protected System.Windows.Forms.ToolStrip                toolstrip;
        protected System.Windows.Forms.ToolStripButton          tsBtnDelay;
        protected SelvaRa.ToolStripUpDown                tsDelay;
        private System.Windows.Forms.SplitContainer             splitContainer1;
        private System.Windows.Forms.PropertyGrid               propertyGrid;
        protected System.Windows.Forms.ListView                 lvMacro;
        private System.Windows.Forms.ColumnHeader               colCommands;
        #endregion

        #region Public Methods

        public BaseMacroList()
        {
            // Builds the child controls and wires their handlers. The engine is attached later
            // through ClientEngine, and the grid and toolbar are set up on Load.
            InitializeComponent();
        }

        /// <summary>
        /// Helper for derived classes, which decide when the host should refresh the macro display.
        /// </summary>
        protected void RaiseUpdateMacroDisplayEvent()
        {
            if (UpdateMacroDisplayEvent != null)
            {
                UpdateMacroDisplayEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Subscribes to the engine's display, test start, test end and highlight events. With no
        /// engine it does nothing. An override that skips the base call loses list refresh and
        /// run-time highlighting.
        /// </summary>
        protected virtual void InitializeTxnEngine()
        {
            if (TxnEngine != null)
            {
                
                TxnEngine.OnDisplayMacro    += new DisplayMacroHandler(BaseMacroList_OnDisplayMacro);
                TxnEngine.OnTestMacroStart  += new EventHandler(TxnEngine_TestMacroStartEvent);
                TxnEngine.OnTestMacroEnd    += new TestMacroEndHandler(TxnEngine_OnTestMacroEnd);
                TxnEngine.OnHighLightCmd    += new HighLightCmdHandler(TxnEngine_OnHighLightCmd);
            }
        }
        #endregion

        #region Private Methods

        /* =========================================================================
            Function:       InitializePropertyGrid
            Description:    
        ============================================================================ */
        private void InitializePropertyGrid()
        {
            if (m_propBag != null)
            {
                // The grid reads every row through GetValue and writes back through SetValue, so
                // the bag itself holds only the spec definitions.
                m_propBag.GetValue   += new PropertySpecEventHandler(m_propBag_GetValue);
                m_propBag.SetValue   += new PropertySpecEventHandler(m_propBag_SetValue);

                // Every spec is marked ReadOnlyAttribute.Yes except Repeat, which makes Repeat the
                // only row a user can edit in the grid.
                PropertySpec spec = new PropertySpec(PROPERTY_BRAND, typeof(string), PROPERTY_COMMAND, "Name of brand.");
                spec.Attributes = new Attribute[]{ReadOnlyAttribute.Yes};

                m_propBag.Properties.Add(spec);
                spec = new PropertySpec(PROPERTY_COMPONENT, typeof(string), PROPERTY_COMMAND, "Name of component.");
                spec.Attributes = new Attribute[]{ReadOnlyAttribute.Yes};
                m_propBag.Properties.Add(spec);
                spec = new PropertySpec(PROPERTY_COMMAND, typeof(string), PROPERTY_COMMAND, "Name of command.");
                spec.Attributes = new Attribute[]{ReadOnlyAttribute.Yes};
                m_propBag.Properties.Add(spec);
                // Repeat has no read-only attribute; an edit here reaches m_propBag_SetValue and
                // then RepeatCommand.
                spec = new PropertySpec(PROPERTY_REPEAT, typeof(string), PROPERTY_COMMAND, "Number of times to repeat command.");
                m_propBag.Properties.Add(spec);
                spec = new PropertySpec(PROPERTY_DATA, typeof(string), PROPERTY_COMMAND, "Command data.");
                spec.Attributes = new Attribute[]{ReadOnlyAttribute.Yes};
                m_propBag.Properties.Add(spec);
                spec = new PropertySpec(PROPERTY_TYPE, typeof(string), PROPERTY_COMMAND, "Type of command.");
                spec.Attributes = new Attribute[]{ReadOnlyAttribute.Yes};
                m_propBag.Properties.Add(spec);
                spec = new PropertySpec(PROPERTY_HEXDATA, typeof(string), PROPERTY_COMMAND, "Command data in HEX format.");
                spec.Attributes = new Attribute[]{ ReadOnlyAttribute.Yes };
                m_propBag.Properties.Add(spec);
                // Toggle is the only bool spec. Its value is worked out from the command's IrCount
                // in m_propBag_GetValue.
                spec = new PropertySpec(PROPERTY_TOGGLE, typeof(bool), PROPERTY_COMMAND, "Toggle Command.");
                spec.Attributes = new Attribute[]{ ReadOnlyAttribute.Yes };
                m_propBag.Properties.Add(spec);

                // Attaching the bag makes the grid query the values at once. With no selection
                // GetValue leaves each value unset.
                this.propertyGrid.SelectedObject = m_propBag;
            }
        }
        /* =========================================================================
            Function:       m_propBag_SetValue
            Description:    
        ============================================================================ */
        private void m_propBag_SetValue(object sender, PropertySpecEventArgs e)
        {
            // Repeat Command...
            if (e.Property.Name.Equals(PROPERTY_REPEAT))
            {
                // The edited text is passed unparsed to RepeatCommand together with the current
                // selection, and RepeatCommand does the parsing and validation. The other specs
                // are read-only, so in practice only Repeat edits arrive.
                RepeatCommand(GetSelectedCommand(),e.Value  as string);
            }

        }
        /* =========================================================================
            Function:       m_propBag_GetValue
            Description:    
        ============================================================================ */
        private void m_propBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            // With nothing selected, e.Value is left untouched.
            if (this.lvMacro.SelectedItems.Count > 0)
            {
                // Only the first selected item feeds the grid, even when several items are
                // selected.
                GUIMacroCommand guiMacroCommand = this.lvMacro.SelectedItems[0].Tag as GUIMacroCommand;

                Object foundValue = null;

                if (guiMacroCommand != null && guiMacroCommand.Command != null)
                {
                    // "None" is the fallback for any property name the switch does not match. When
                    // the item's command or its inner Command is null, the value stays null
                    // instead.
                    foundValue = "None";

                    switch (e.Property.Name)
                    {
                    
                    case PROPERTY_BRAND:
                        foundValue = guiMacroCommand.Command.Brand;
                        break;

                    case PROPERTY_COMPONENT:
                        foundValue = guiMacroCommand.Command.Component;
                        break;
                        
                    case PROPERTY_COMMAND:
                        foundValue = guiMacroCommand.Command.Name;
                        break;
                    
                    case PROPERTY_REPEAT:
                        foundValue = guiMacroCommand.Command.Repeat;
                        break;
                    
                    case PROPERTY_DATA:
                        // GetData gives the text form of the command payload; the HEX row below
                        // asks for the byte dump of the same data.
                        foundValue = GetData(guiMacroCommand.Command,false);
                        break;
                    
                    case PROPERTY_HEXDATA:
                        foundValue = GetData(guiMacroCommand.Command,true);
                        break;
                    
                    case PROPERTY_TYPE:
                        foundValue = guiMacroCommand.Command.CommandTypeName;
                        break;

                    case PROPERTY_TOGGLE:
                        // Reports true only when the command holds more than one IR entry: IrCount
                        // 2 gives true, 1 gives false.
                        foundValue = guiMacroCommand.Command.IrCount > 1;
                        break;
                    }
                }

                e.Value = foundValue;
            }
        }

        /* =========================================================================
            Function:       InitializeToolbar
            Description:    
        ============================================================================ */
        protected virtual void InitializeToolbar()
        {
            // Delays count as supported when no engine is attached, so the Delay button and
            // spinner show until an engine says otherwise.
            bool bSupported = true;
            if (TxnEngine != null)
                bSupported = TxnEngine.IsCommandSupported(CommandDataType.Delay);

            tsBtnDelay.Visible                  = bSupported;
            tsDelay.NumericUpDown.Visible       = bSupported;
            tsDelay.Visible                     = bSupported;

            // These settings apply even when the controls are hidden, so the spinner always starts
            // at 1 with whole-number steps.
            tsDelay.Increment = 1;
            tsDelay.NumericUpDown.Value = 1;
            // When delays are supported, the range is narrowed to whole values from 1 to 30 with
            // no decimal places, replacing the designer's fractional setup.
            if (bSupported)
            {
                tsDelay.NumericUpDown.Maximum = 30;
                tsDelay.NumericUpDown.Minimum = 1;
                tsDelay.DecimalPlaces = 0;
            }


        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the image list and context menu that InitializeComponent created
            // with it, so disposing it releases them. The engine reference is dropped as well.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                m_clientEngine = null;
            }
            base.Dispose(disposing);
        }

        /* =========================================================================
            Function:       GetData
            Description:    
        ============================================================================ */
        private string GetData(GUICommand cmd,bool hexFormat)
        {
            // Text shown in the Data and HEX data rows. Any type not matched below, Delay
            // included, gives an empty string.
            string returnString = string.Empty;

            if (cmd.Type == CommandDataType.IR)
            {
                if (hexFormat)
                {
                    // Each IR byte becomes two uppercase hex digits and a space, so the bytes
                    // 0x1A, 0x05 give "1A 05 " with a trailing space.
                    foreach (byte Ch in cmd.IR)
                        returnString += (Ch).ToString("X2") + " ";
                }
                else
                {
                    // Decodes the IR bytes as ASCII text. ASCIIEncoding replaces bytes above 0x7F
                    // with '?'.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    returnString = enc.GetString(cmd.IR);
                }
            }
            else if (cmd.Type == CommandDataType.TunerCommand || cmd.Type == CommandDataType.TunerPreset)
            {
                // Tuner commands and presets show a fixed label instead of their data, in both the
                // text and hex forms.
                returnString = "IR Library";
            }
            else if (cmd.Type == CommandDataType.SerialData ||
                     cmd.Type == CommandDataType.RsCommand ||
                     cmd.Type == CommandDataType.PortConfigRsCommand)
            {
                // Serial and RS-style commands also show a fixed label, so their bytes never
                // appear in the grid.
                returnString = "BINARY DATA";
            }
            else
            {
                returnString = string.Empty;
            }

            return returnString;
        }
        /* =========================================================================
            Function:       BaseMacroList_OnDisplayMacro
            Description:    
        ============================================================================ */
        public virtual void BaseMacroList_OnDisplayMacro(ArrayList collection)
        {
            // Engine callback, virtual so derived controls can change how a pushed macro is shown;
            // the base simply redraws the list.
            DisplayMacro(collection);
        }
        /* =========================================================================
            Function:       DisplayMacro
            Description:    
        ============================================================================ */
        public void DisplayMacro(ArrayList collection)
        {
            // The grid is detached first so it does not query values for items that are about to
            // be removed. lvMacro_SelectedIndexChanged attaches the bag again on the next
            // selection.
            this.propertyGrid.SelectedObject = null;

            // BeginUpdate and the EndUpdate at the end suppress repainting while the list is
            // rebuilt.
            lvMacro.BeginUpdate();
		    lvMacro.Items.Clear();

            if (collection != null)
            {
                // The foreach casts each element, so any element that is not a GUIMacroCommand
                // throws InvalidCastException. A null collection leaves the list empty.
                foreach (GUIMacroCommand guiMacroCommand in collection)
                {
                    // Item text comes from the command's ToString. RepeatCommand refreshes the
                    // text the same way after the display name changes.
                    ListViewItem item = lvMacro.Items.Add(guiMacroCommand.ToString());

                    GUICommand guiCommand = guiMacroCommand.Command;
                    if (guiCommand != null && item != null)
                    {
                        // Picks an ilMacro index by command type and uses it for both the normal
                        // and the state image. TunerPreset and any other unlisted type fall to
                        // index 0, and items whose Command is null keep the default image.
                        switch (guiCommand.Type)
                        {
                            case CommandDataType.SerialData:
                                item.StateImageIndex = item.ImageIndex = 3;
                                break;
                            case CommandDataType.Delay:
                                item.StateImageIndex = item.ImageIndex = 5;
                                break;
                            case CommandDataType.IR:
                                item.StateImageIndex = item.ImageIndex = 2;
                                break;
                            case CommandDataType.TunerCommand:
                                item.StateImageIndex = item.ImageIndex = 1;
                                break;
                            case CommandDataType.RsCommand:
                            case CommandDataType.PortConfigRsCommand:
                                item.StateImageIndex = item.ImageIndex = 4;
                                break;
                            default:
                                item.StateImageIndex = item.ImageIndex = 0;
                                break;
                        }
                    }

                    // The Tag link is how every other method gets the command back from an item:
                    // selection, grid values, dragging, moving and deleting all read it.
                    item.Tag = guiMacroCommand;
                }
            }


			// A width of -1 makes the column size itself to the longest item text.
			lvMacro.Columns[0].Width = -1;
			lvMacro.EndUpdate();
        }

        /* =========================================================================
            Function:       InitializeComponent
            Description:    
        ============================================================================ */
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMacroList));
            this.lvMacro = new System.Windows.Forms.ListView();
            this.colCommands = new System.Windows.Forms.ColumnHeader();
            this.ilMacro = new System.Windows.Forms.ImageList(this.components);
            this.ctxMenuMacro = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRepeat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRepeatTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolstrip = new System.Windows.Forms.ToolStrip();
            this.tsBtnDelay = new System.Windows.Forms.ToolStripButton();
            this.tsDelay = new SelvaRa.ToolStripUpDown();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.ctxMenuMacro.SuspendLayout();
            this.toolstrip.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvMacro
            // 
            this.lvMacro.AllowDrop = true;
            this.lvMacro.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCommands});
            this.lvMacro.ContextMenuStrip = this.ctxMenuMacro;
            this.lvMacro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMacro.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvMacro.Location = new System.Drawing.Point(0, 0);
            this.lvMacro.Name = "lvMacro";
            this.lvMacro.Size = new System.Drawing.Size(265, 143);
            this.lvMacro.SmallImageList = this.ilMacro;
            this.lvMacro.TabIndex = 12;
            this.lvMacro.UseCompatibleStateImageBehavior = false;
            this.lvMacro.View = System.Windows.Forms.View.Details;
            this.lvMacro.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvMacro_DragDrop);
            this.lvMacro.DragOver += new System.Windows.Forms.DragEventHandler(this.lvMacro_DragOver);
            this.lvMacro.SelectedIndexChanged += new System.EventHandler(this.lvMacro_SelectedIndexChanged);
            this.lvMacro.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvMacro_KeyDown);
            this.lvMacro.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvMacro_MouseMove);
            this.lvMacro.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvMacro_MouseDown);
            // 
            // colCommands
            // 
            this.colCommands.Text = "Macro";
            this.colCommands.Width = 200;
            // 
            // ilMacro
            // 
            this.ilMacro.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMacro.ImageStream")));
            this.ilMacro.TransparentColor = System.Drawing.Color.Magenta;
            this.ilMacro.Images.SetKeyName(0, "");
            this.ilMacro.Images.SetKeyName(1, "");
            this.ilMacro.Images.SetKeyName(2, "");
            this.ilMacro.Images.SetKeyName(3, "");
            this.ilMacro.Images.SetKeyName(4, "");
            this.ilMacro.Images.SetKeyName(5, "");
            // 
            // ctxMenuMacro
            // 
            this.ctxMenuMacro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsDelete,
            this.tsRepeat});
            this.ctxMenuMacro.Name = "ctxMenuMacro";
            this.ctxMenuMacro.Size = new System.Drawing.Size(121, 48);
            // 
            // tsDelete
            // 
            this.tsDelete.Name = "tsDelete";
            this.tsDelete.Size = new System.Drawing.Size(120, 22);
            this.tsDelete.Text = "Delete";
            this.tsDelete.Click += new System.EventHandler(this.tsDelete_Click);
            // 
            // tsRepeat
            // 
            this.tsRepeat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRepeatTextBox});
            this.tsRepeat.Name = "tsRepeat";
            this.tsRepeat.Size = new System.Drawing.Size(120, 22);
            this.tsRepeat.Text = "Repeat";
            // 
            // tsRepeatTextBox
            // 
            this.tsRepeatTextBox.Name = "tsRepeatTextBox";
            this.tsRepeatTextBox.Size = new System.Drawing.Size(100, 21);
            this.tsRepeatTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tsRepeatTextBox_KeyPress);
            // 
            // toolstrip
            // 
            this.toolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnDelay,
            this.tsDelay});
            this.toolstrip.Location = new System.Drawing.Point(0, 0);
            this.toolstrip.Name = "toolstrip";
            this.toolstrip.Size = new System.Drawing.Size(265, 25);
            this.toolstrip.TabIndex = 16;
            this.toolstrip.Text = "toolStrip1";
            // 
            // tsBtnDelay
            // 
            this.tsBtnDelay.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnDelay.Image")));
            this.tsBtnDelay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnDelay.Name = "tsBtnDelay";
            this.tsBtnDelay.Size = new System.Drawing.Size(54, 22);
            this.tsBtnDelay.Text = "Delay";
            this.tsBtnDelay.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsBtnDelay_MouseMove);
            this.tsBtnDelay.Click += new System.EventHandler(this.tsBtnDelay_Click);
            // 
            // tsDelay
            // 
            this.tsDelay.DecimalPlaces = 1;
            this.tsDelay.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.tsDelay.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.tsDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.tsDelay.Name = "tsDelay";
            this.tsDelay.Size = new System.Drawing.Size(45, 22);
            this.tsDelay.Text = "1.0";
            this.tsDelay.Wrappable = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;

            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvMacro);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer1.Size = new System.Drawing.Size(265, 322);
            this.splitContainer1.SplitterDistance = 143;
            this.splitContainer1.TabIndex = 17;
            // 
            // propertyGrid
            // 
            this.propertyGrid.CommandsBackColor = System.Drawing.SystemColors.Control;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(265, 175);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.ViewForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            // 
            // BaseMacroList
            // 
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolstrip);
            this.Name = "BaseMacroList";
            this.Size = new System.Drawing.Size(265, 347);
            this.Load += new System.EventHandler(this.BaseMacroList_Load);
            this.ctxMenuMacro.ResumeLayout(false);
            this.toolstrip.ResumeLayout(false);
            this.toolstrip.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        /* =========================================================================
            Function:       RaiseInternalCommandDropEvent
            Description:    
        ============================================================================ */
        protected void RaiseInternalCommandDropEvent(ListViewItem insertNode, GUIMacroCommand sourceCommand)
        {
            // Nothing is raised without a subscriber or a source command. A null insertNode gives
            // a null destination, meaning the drop landed on empty list space.
            if (InternalCommandDropEvent != null && sourceCommand != null)
            {
                GUIMacroCommand node = null;

                if (insertNode != null)
                {
                    node = (insertNode.Tag as GUIMacroCommand);
                }

                InternalCommandDropEvent(this, sourceCommand, node);
            }
        }
        /* =========================================================================
            Function:       RaiseDelayCommandDropEvent
            Description:    
        ============================================================================ */
        protected void RaiseDelayCommandDropEvent(ListViewItem insertNode, IDataObject data)
        {  
            if (DelayCommandDropEvent != null)
            {
                bool    bFound      = false;
                // The drop is ignored unless the data really holds a decimal. The 0.1 default from
                // GetDelayValueFromData is never sent.
                decimal delayValue  = GetDelayValueFromData(data, ref bFound);

                if (bFound == true)
                {
                    GUIMacroCommand destCommand = null;

                    if (insertNode != null)
                    {
                        destCommand = (insertNode.Tag as GUIMacroCommand);
                    }

                    DelayCommandDropEvent(this, destCommand, delayValue);
                }
            }

        }
        /* =========================================================================
            Function:       RaiseExternalCommandDropEvent
            Description:    
        ============================================================================ */
        protected void RaiseExternalCommandDropEvent(ListViewItem insertNode, IDataObject data)
        {
            if (ExternalCommandDropEvent != null && data != null)
            {
                // Takes a GUICommand payload directly, or falls back to the inner Command of a
                // GUIMacroCommand payload.
                GUICommand sourceCommand = GetCommandFromIObjectData(data);

                if (sourceCommand == null)
                {
                    GUIMacroCommand macroCmd = GetMacroCmdFromIObjectData(data);

                    if (macroCmd != null)
                    {
                        sourceCommand = macroCmd.Command;
                    }
                }

                // Raised only when one of the two lookups produced a command; a null guiCmd means
                // the drop landed on empty space.
                if (sourceCommand != null)
                {
                    GUIMacroCommand guiCmd = null;

                    if (insertNode != null)
                    {
                        guiCmd = insertNode.Tag as GUIMacroCommand;
                    }

                    ExternalCommandDropEvent(this, sourceCommand, guiCmd);
                }
            }
        }
        /* =========================================================================
            Function:       MoveUp
            Description:    
        ============================================================================ */
        private bool MoveUp()
        {
            // Result becomes SuppressKeyPress for Ctrl+Up, so the key is consumed only when a move
            // was raised.
            bool bRet = false;

            //Make sure there is something selected...
            if (lvMacro.SelectedItems.Count > 0)
            {
                ListViewItem srcNode = lvMacro.SelectedItems[0];

                // Only the first selected item moves. For example, index 3 gives a target of index
                // 2.
                int index = lvMacro.Items.IndexOf(srcNode);
                index--;
                // With the top item selected the index becomes -1, so nothing is raised and false
                // is returned.
                if (index >= 0 && index < lvMacro.Items.Count)
                {
                    ListViewItem prevItem = lvMacro.Items[index];

                    if (prevItem != null)
                    {
                        bRet = true;
                        // Raised as an internal drop: the item above is the insertion target and
                        // the selected command is the source. The host performs the reorder.
                        RaiseInternalCommandDropEvent(prevItem, srcNode.Tag as GUIMacroCommand);

                        // Selects the item at the target index, where the moved command is
                        // expected to appear.
                        lvMacro.Items[index].Selected = true;
                    }
                }
            }
            return bRet;
        }
        /* =========================================================================
            Function:       MoveDown
            Description:    
        ============================================================================ */
        private bool MoveDown()
        {
            // Mirror of MoveUp for Ctrl+Down; the bottom item cannot move, because index + 1 then
            // equals the item count.
            bool bRet = false;

            //Make sure there is something selected...
            if (lvMacro.SelectedItems.Count > 0)
            {
                ListViewItem srcNode = lvMacro.SelectedItems[0];

                int index = lvMacro.Items.IndexOf(srcNode);
                index++;
                if (index >= 0 && index < lvMacro.Items.Count)
                {
                    ListViewItem nextItem = lvMacro.Items[index];

                    if (nextItem != null)
                    {
                        // The arguments are swapped relative to MoveUp: the selected item is the
                        // drop target and the command below it is the source. The two commands
                        // swap because the lower neighbour is moved onto the selected one; for
                        // example, with index 2 selected, the command at 3 is dropped onto item 2.
                        RaiseInternalCommandDropEvent(srcNode, nextItem.Tag as GUIMacroCommand);
                        bRet = true;
                        
                        lvMacro.Items[index].Selected = true;
                    }
                }
            }
            return bRet;
        }
        /* =========================================================================
            Function:       HandleKeyPress
            Description:    
        ============================================================================ */
        public bool HandleKeyPress(KeyEventArgs e)
        {
            // The result goes into SuppressKeyPress. Plain Up and Down return false, so ordinary
            // list navigation still works.
            bool bHandled = false;
            switch (e.KeyCode)
            {
            case Keys.Up:
            	 
                // Moving needs Ctrl held; without it the key falls through to the ListView.
                if (e.Control == true)
                {
                    bHandled = MoveUp();
                }

                    break;

            case Keys.Down:

                if (e.Control == true)
                {
                    bHandled = MoveDown();
                }
                break;
            case Keys.Delete:
                // Delete asks the host to remove the selected commands through the same filter the
                // context menu uses.
                bHandled = DeleteCommand();
                break;
            // Right is listed but does nothing, so it reports unhandled.
            case Keys.Right:
                break;

            }
            return bHandled;
        }

        public GUIMacroCommand GetSelectedCommand()
        {
            // Null when nothing is selected or when the first selected item's Tag is not a
            // GUIMacroCommand.
            GUIMacroCommand srcCmd = null;
            if (lvMacro.SelectedItems.Count > 0)
            {
                srcCmd = (lvMacro.SelectedItems[0].Tag as GUIMacroCommand);
            }
            return srcCmd;
        }


        /* =========================================================================
            Function:       DeleteCommand
            Description:    
        ============================================================================ */
        protected bool DeleteCommand()
        {
            bool bret = false;

            // Without a DeleteCommandsEvent subscriber, no deletion check is made at all.
            if (DeleteCommandsEvent != null)
            {
                List<GUIMacroCommand>   cmdList = new List<GUIMacroCommand>();

                // Each selected command is checked on its own, so the event carries only the
                // approved subset. Refused commands are left out without any message.
                foreach (ListViewItem item in lvMacro.SelectedItems)
                {
                    GUIMacroCommand cmd = item.Tag as GUIMacroCommand;

                    if (cmd != null && CanCommandBeDeleted(cmd) == true)
                    {
                        cmdList.Add(cmd);
                    }
                }

                // No event is raised when no command passed the check.
                if (cmdList != null && cmdList.Count > 0)
                {
                    DeleteCommandsEvent(this, new DeleteCommandsEventArgs(cmdList));
                }
            }

            return bret;
        }
        /* =========================================================================
            Function:       CanCommandBeDeleted
            Description:    
        ============================================================================ */
        protected bool CanCommandBeDeleted(GUIMacroCommand command)
        {
            // Defaults to false, so with no handler nothing is deletable and the Delete menu item
            // stays disabled. UpdateMacroMenu can pass null here when nothing is selected.
            bool bret = false;

            if (CanCommandBeDeletedEvent != null)
            {
                CanCommandBeDeletedArgs args = new CanCommandBeDeletedArgs(command);

                CanCommandBeDeletedEvent(this, args);

                // The handler's answer is read back from the args after the call returns.
                bret = args.Delete;
            }

            return bret;
        }
        /* =========================================================================
            Function:       lvMacro_DragDrop
            Description:    
        ============================================================================ */
        protected void lvMacro_DragDrop(object sender, DragEventArgs e)
        {
            // DragEventArgs coordinates are in screen space, so they are converted to client space
            // before the hit test.
            ListViewItem node = GetItemFromPoint(sender as ListView,e.X, e.Y, true);

            // The drop kind depends only on the payload type, not on where the pointer is.
            DragType dt = GetDragTypeFromData(e.Data);

            switch (dt)
            {
            case DragType.evDragType_DelayCommand:           
              RaiseDelayCommandDropEvent(node, e.Data);
              break;
            case DragType.evDragType_ExternalGUICommand:
              RaiseExternalCommandDropEvent(node, e.Data);           
              break;
			case DragType.evDragType_InternalMove:
              // The source is read from the drag data rather than from the current selection.
              RaiseInternalCommandDropEvent(node,GetMacroCmdFromIObjectData(e.Data));           
              break;
            default:
              // Unrecognised payloads are dropped without raising anything.
              return;
            }
          }
        /* =========================================================================
            Function:       RaiseInteralCommandMovingEvent
            Description:    
        ============================================================================ */
        protected bool RaiseInteralCommandMovingEvent(ListViewItem destNode, IDataObject data)
        {
            // Starts as true, meaning refused. With no handler, or when the data holds no
            // GUIMacroCommand, the drop stays refused.
            bool bret = true;

            if (InternalCommandMoving != null)
            {
                GUIMacroCommand source = GetMacroCmdFromIObjectData(data);

                if (source != null)
                {
                    GUIMacroCommand dest = null;

                    if (destNode != null)
                    {
                        dest = (destNode.Tag as GUIMacroCommand);
                    }

                    InternalCommandMoving(this, source, dest, ref bret);
                }
            }

            return bret;
        }

        /* =========================================================================
            Function:       GetObjectFromIDataObject
            Description:    Returns the first object contained in the 
                            IDataObject. Returns null if no object can be obtained
        ============================================================================ */
        private object GetObjectFromIDataObject(IDataObject data)
        {
             // Returns the data stored under the first format the object reports, with conversion
             // allowed, or null. All three payload readers rely on this and then test the result's
             // type.
             object retObj = null;

            if (data != null)
            {
                string[] nameList        = data.GetFormats(true);

                if (nameList != null && nameList.Length > 0)
                {
                	 retObj  = data.GetData(nameList[0], true);
                }
            }

            return retObj;
        }

        /* =========================================================================
            Function:       GetDelayValueFromData
            Description:    
        ============================================================================ */
        protected decimal GetDelayValueFromData(IDataObject data, ref bool bFound)
        {
            // 0.1 is only the value returned when no delay is found; callers check bFound rather
            // than the value.
            decimal delayValue = (decimal)0.1;

            bFound = false;

            object obj = GetObjectFromIDataObject(data);                

            // Requires an exact decimal type, so an int or double payload is not read as a delay.
            // A boxed 2.5m is found and returned as 2.5.
            if (obj != null && obj.GetType() == delayValue.GetType())
            {
                bFound = true;
                delayValue = (decimal)obj;
            }

            return delayValue;
        }
        /* =========================================================================
            Function:       GetCommandFromIObjectData
            Description:    
        ============================================================================ */
        private GUICommand GetCommandFromIObjectData(IDataObject data)
        {
            GUICommand retCommand = null;

            object obj = GetObjectFromIDataObject(data);

            // Null unless the payload is a GUICommand, which is what marks a command dragged in
            // from outside the list.
            if (obj is GUICommand)
            {
                retCommand = ((GUICommand)obj);
            }

            return retCommand;
        }
        /* =========================================================================
            Function:       GetMacroCmdFromIObjectData
            Description:    
        ============================================================================ */
        private GUIMacroCommand GetMacroCmdFromIObjectData(IDataObject data)
        {
            GUIMacroCommand retCommand = null;

            object obj = GetObjectFromIDataObject(data);

            if (obj is GUIMacroCommand)
            {
                retCommand = ((GUIMacroCommand)obj);
            }

            return retCommand;
        }
        /* =========================================================================
            Function:       RaiseExternalCommandMovingEvent
            Description:    
        ============================================================================ */
        protected bool RaiseExternalCommandMovingEvent(ListViewItem destNode, IDataObject data)
        {
            // Same refusal default as the internal case: without a handler or a GUICommand
            // payload, DragOver shows no drop effect.
            bool bret = true;

            if (ExternalCommandMoving != null)
            {
                GUICommand source = GetCommandFromIObjectData(data);

                if (source != null)
                {
                    GUIMacroCommand dest = null;

                    if (destNode != null)
                    {
                        dest = (destNode.Tag as GUIMacroCommand);
                    }

                    ExternalCommandMoving(this, source, dest, ref bret);
                }
            }

            return  bret;
        }
        /* =========================================================================
            Function:       RaiseDelayCommandMovingEvent
            Description:    
        ============================================================================ */
        protected bool RaiseDelayCommandMovingEvent(ListViewItem destNode, IDataObject data)
        {
            // Refused by default. The host sees the destination and the delay value, and clears
            // the flag to accept the drop.
            bool bret = true;

            if (DelayCommandMovingEvent != null)
            {
                bool    bFound      = false;
                decimal delayValue  = GetDelayValueFromData(data, ref bFound);

                if (bFound == true)
                {
                    GUIMacroCommand dest = null;

                    if (destNode != null)
                    {
                        dest = (destNode.Tag as GUIMacroCommand);
                    }

                    DelayCommandMovingEvent(this, dest, delayValue, ref bret);
                }
            }

            return bret;
        }
        /* =========================================================================
            Function:       GetItemFromPoint
            Description:    
        ============================================================================ */
        protected ListViewItem GetItemFromPoint(ListView lv,int x, int y,bool bConverToClientCoord)
        {
            // Returns null for a null list or a point over empty space. Pass true for drag event
            // coordinates, which are in screen space, and false for mouse event coordinates, which
            // are already in client space.
            ListViewItem retItem = null;
            
            if (lv != null)
            {
                Point pt = new Point(x, y);

                // Convert from screen coords to client coords...
                if (bConverToClientCoord == true)
                {
                    pt = lv.PointToClient(pt);       
                }

                // Get the Item...
                retItem = lv.GetItemAt(pt.X, pt.Y);
            }

            return retItem;
        }

        /// <summary>
        /// A GUIMacroCommand counts as an internal move only when lvMacro_MouseMove set its Moving
        /// flag before starting the drag.
        /// </summary>
        protected bool IsDraggedItemInternalMove(IDataObject data)
        {
            bool bInternalMove = false;

            GUIMacroCommand dragItem = GetMacroCmdFromIObjectData(data);

            if (dragItem != null)
            {
                bInternalMove = dragItem.Moving;
            }

            return bInternalMove;
        }


        /// <summary>
        /// The checks run in a fixed order: a decimal is a delay first, then a GUIMacroCommand
        /// flagged Moving, then a GUICommand. Anything else is evDragType_None.
        /// </summary>
        private DragType GetDragTypeFromData(IDataObject data)
        {
            DragType dragType = DragType.evDragType_None;

            bool bFound = false;

            // Delay???
            GetDelayValueFromData(data, ref bFound);
              
            if (bFound == true)
            {
                dragType = DragType.evDragType_DelayCommand;
            }
            else if (IsDraggedItemInternalMove(data))
            {
                dragType = DragType.evDragType_InternalMove;
            }
            else if (GetCommandFromIObjectData(data) != null)
            {
                dragType = DragType.evDragType_ExternalGUICommand;
            }
            
            return dragType;
        }

        /* =========================================================================
            Function:       lvMacro_DragOver
            Description:    
        ============================================================================ */
        protected void lvMacro_DragOver(object sender, DragEventArgs e)
        {
            // By default its not drop safe
            e.Effect = DragDropEffects.None;

            // Starts as refused, so a payload of type None, which no case handles, leaves the
            // effect at None.
            bool bCancel = true;

            // Drag coordinates are screen-based, hence the conversion flag.
            ListViewItem nodeOver = GetItemFromPoint(sender as ListView,e.X, e.Y, true);

            DragType dt = GetDragTypeFromData(e.Data);

            switch (dt)
            {
            // Every case stores the host's answer in bCancel, and false lets the drop through.
            case DragType.evDragType_DelayCommand:

              // Was Delay moved over...
              bCancel = RaiseDelayCommandMovingEvent(nodeOver, e.Data);
              break;


            case DragType.evDragType_ExternalGUICommand:
              
              //Was command moved over...
              bCancel = RaiseExternalCommandMovingEvent(nodeOver, e.Data);           
              break;

			case DragType.evDragType_InternalMove:
              bCancel = RaiseInteralCommandMovingEvent(nodeOver, e.Data);           
              break;

            }

            // If this is not canceled we should highlight the 
            // item under the mouse
            if (bCancel == false)
            {
                // We are safe...
                e.Effect = e.AllowedEffect;

                // Hovering over the same item again needs no repaint.
                if(m_prevNode == nodeOver)
                    return;

                // Moving between empty spaces, with no highlighted item, also needs none.
                if(m_prevNode == null && nodeOver== null)
                    return;

                // Clear old node...
                if(m_prevNode != null)
                {
                    // Restores fixed white and black colors, not the system colors.
                    m_prevNode.BackColor = System.Drawing.Color.White;
                    m_prevNode.ForeColor = System.Drawing.Color.Black;
                }

                // The hovered item, or null over empty space, becomes the one to restore on the
                // next change.
                m_prevNode = nodeOver;

                // highlight new node
                if(m_prevNode != null)
                {
                    // Set the BackColor of the node to
                    // indicate that we dragged over it...
                    m_prevNode.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Highlight);
                    // Uses the system highlight colors, so the drop target looks like a selected
                    // item.
                    m_prevNode.ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.HighlightText);
                }
            }
        }
        /* =========================================================================
            Function:       lvMacro_MouseMove
            Description:    
        ============================================================================ */
        protected void lvMacro_MouseMove(object sender, MouseEventArgs e)
        {
            ListView lv = sender as ListView;

            // Only a left-button drag can start a move out of the list.
            if (lv != null && e.Button == MouseButtons.Left)
            {
                Point pt = new Point(e.X, e.Y);

                // Measures the distance from m_prevMousePos on each axis. For example, at (10,2)
                // from (0,0), x_move is 10, which reaches the threshold.
                int x_move = Math.Abs(pt.X - m_prevMousePos.X);
                int y_move = Math.Abs(pt.Y - m_prevMousePos.Y);

                // If the mouse moves this much we consider it a drag..
                if (x_move >= DRAG_THRESHOLD ||
                    y_move >= DRAG_THRESHOLD)
                {
                    // Try to get the node...
                    ListViewItem item = GetItemFromPoint(lv,pt.X, pt.Y, false);

                    if (item != null)
                    {
                        GUIMacroCommand gCommand = item.Tag as GUIMacroCommand;

                        if (gCommand != null)
                        {
                            bool bCancel = false;

							// With no CommandMoveStartEvent subscriber, the drag is cancelled, so
							// list items can be dragged only when a host listens.
							if (CommandMoveStartEvent != null)
							{
								CommandMoveStartEvent(this, gCommand,ref bCancel);
							}
							else
							{
								bCancel = true;
							}

							if (bCancel == false && gCommand != null)
							{
								// Setting Moving is what makes GetDragTypeFromData classify the
								// payload as an internal move. DoDragDrop then runs the drag loop
								// with only the Move effect.
								gCommand.Moving = true;
								lv.DoDragDrop(gCommand,DragDropEffects.Move);                        
							}
                        }
                    }
                }
            }            
        }
        #endregion

        #region Child Windows Event Handlers



        /// <summary>
        /// A decimal, which is the payload type GetDelayValueFromData recognises as a delay.
        /// </summary>
        private decimal CurrentDelayValue
        {
            get { return tsDelay.NumericUpDown.Value; }
        }


        /* =========================================================================
            Function:       m_bDelay_MouseMove
            Description:    
        ============================================================================ */
        private void m_bDelay_MouseMove(object sender, MouseEventArgs e)
        {
            // Starts a copy drag of the current spinner value, the same drag that
            // tsBtnDelay_MouseMove starts.
            if (e.Button == MouseButtons.Left)
            {
                tsDelay.NumericUpDown.DoDragDrop((object)CurrentDelayValue, DragDropEffects.Copy);
            }
        }


        protected void RepeatCommand(GUIMacroCommand cmd, string times)
        {
            try
            {
                // uint.Parse throws on empty, non-numeric, negative or too large text, and the
                // catch below reports it. For example, "5" gives 5 and "-1" shows the invalid
                // input message.
                uint val = uint.Parse(times);

                // The engine decides whether the command can repeat and whether the count is in
                // range. The error text states the range as 1-30.
                if (TxnEngine.RepeatCommand(cmd, val) == false)
                {
                    // User input was invalid...
                    MessageBox.Show("This command can not be repeated or the repeat time is out of range (1-30).",
                                    "Error!",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                }
                else
                {
                    // Rebuild the Command's Display Name....                    
                    TxnEngine.UpdateMacroCmdDisplayName(cmd);

                    // Update the MacroList control...
                    if (lvMacro.SelectedItems.Count > 0)
                    {
                        // Updates only the first selected item, which is the item this command was
                        // taken from.
                        lvMacro.SelectedItems[0].Text = cmd.ToString();
                    }

                    // Reassigned to itself so the grid shows the updated values, including the new
                    // Repeat count.
                    this.propertyGrid.SelectedObject = this.propertyGrid.SelectedObject;
                }

            }
            catch
            {
                // Catches every exception from the try block, including ones thrown by the engine
                // calls, and reports each of them as invalid input.
                MessageBox.Show("The input value is invalid.", "Add Repeat Command Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }



        }
        #endregion

        #region Macro Engine Event Handlers
        /* =========================================================================
            Function:       HighLightCommand
            Description:    
        ============================================================================ */
        private void HighLightCommand(int index)
        {
            // An index outside the list is ignored.
            if (lvMacro.Items != null && (index >= 0 && index < lvMacro.Items.Count))
            {
                // unhighlight current command.
                ClearHighlight();

                lvMacro.BeginUpdate();

                ListViewItem item = lvMacro.Items[index];
                if (item != null)
                {
                    // Only the background changes; the text color stays as it is.
                    item.BackColor = SystemColors.Highlight;
                }

                lvMacro.EndUpdate();

                // Update repaints the list right away instead of waiting for the next paint
                // message.
                lvMacro.Update();
            }
        }
        /* =========================================================================
            Function:       ClearHighlight
            Description:    
        ============================================================================ */
        private void ClearHighlight()
        {
            lvMacro.BeginUpdate();

            foreach (ListViewItem item in lvMacro.Items)
            {
                // Every item goes back to a white background, whatever it was before.
                item.BackColor = Color.White;
            }

            lvMacro.EndUpdate();
        }
        /* =========================================================================
            Function:       TxnEngine_TestMacroStartEvent
            Description:    
        ============================================================================ */
        private void TxnEngine_TestMacroStartEvent(object sender, EventArgs e)
        {
            // Shows the wait cursor while the engine reports that a macro test is running.
            Cursor.Current = Cursors.WaitCursor;
        }
        /* =========================================================================
            Function:       TxnEngine_OnTestMacroEnd
            Description:    
        ============================================================================ */
        private void TxnEngine_OnTestMacroEnd(TestMacroResultType result)
        {
            // Clear the highlighted macro
            ClearHighlight();

            // Set the cursor back to the default...
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            // Only the unsupported and failed results show a message; any other result ends
            // without one.
            switch (result)
            {
            case TestMacroResultType.evTestMacroResult_Unsupported:
                MessageBox.Show("This base unit does not support testing macros.",
                                "Test Macro",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                break;

            case TestMacroResultType.evTestMacroResult_Failed:
                MessageBox.Show("Failed to test macro.",
                                "Test Macro",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                break;
            }

        }
        /* =========================================================================
            Function:       TxnEngine_OnHighLightCmd
            Description:    
        ============================================================================ */
        private void TxnEngine_OnHighLightCmd(int index)
       {
            // Engine callback; the index refers to a position in the list as last displayed.
            HighLightCommand(index);
       }
        #endregion

        #region Internal Child Control Event Handlers


        // We would like to consume the KeyDown
        private void lvMacro_KeyDown(object sender, KeyEventArgs e)
        {
            // When HandleKeyPress reports the key as handled, SuppressKeyPress also marks it
            // Handled, so the ListView does not act on it as well.
            e.SuppressKeyPress = HandleKeyPress(e);
    
        }

        private void tsDelete_Click(object sender, EventArgs e)
        {
            // The menu item goes through the same approval filter as the Delete key.
            DeleteCommand();
        }
        /// <summary>
        /// Only the Return key applies the repeat count; other keys are typed into the box as
        /// usual.
        /// </summary>
        protected void RepeatCommandHandler(object sender, KeyPressEventArgs e)
        {
            ToolStripTextBox tsTextbox = sender as ToolStripTextBox;

            // Check the key....
            if (tsTextbox != null && e.KeyChar == (char)Keys.Return)
            {
                GUIMacroCommand guiCmd = GetSelectedCommand();

                // Closes the context menu that holds the Repeat item before RepeatCommand can show
                // a modal message box.
                tsTextbox.OwnerItem.Owner.Hide();

                // The raw text is passed on unparsed. The command is null if nothing is selected.
                RepeatCommand(guiCmd, tsTextbox.Text);                
            }
        }

        private void tsRepeatTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The work is kept in a protected method so derived controls can reuse it.
            RepeatCommandHandler(sender, e);
        }
      
        private void BaseMacroList_Load(object sender, EventArgs e)
        {
            // Toolbar first, then grid. Both run on every Load, and InitializePropertyGrid adds
            // its specs and callbacks each time it runs.
            InitializeToolbar();
            InitializePropertyGrid();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// For derived controls with routing combos: each non-null combo is filled with the same
        /// eight router-port entries, and null combos are skipped.
        /// </summary>
        protected void InitializeRS232Output(ToolStripComboBox primary, ToolStripComboBox secondary)
        {
            // Port 1
            if (primary != null)
            {
                primary.Items.Clear();
                // Each entry pairs a display name with a zero-based port index, so "Router Port 1"
                // is index 0.
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 1", 0, CmdRoutingOutputType.evRS232Output));
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 2", 1, CmdRoutingOutputType.evRS232Output));
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 3", 2, CmdRoutingOutputType.evRS232Output));
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 4", 3, CmdRoutingOutputType.evRS232Output));
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 5", 4, CmdRoutingOutputType.evRS232Output));
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 6", 5, CmdRoutingOutputType.evRS232Output));
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 7", 6, CmdRoutingOutputType.evRS232Output));
                primary.Items.Add(new CmdRoutingOutputItems("Router Port 8", 7, CmdRoutingOutputType.evRS232Output));
                // The first port is selected by default.
                primary.SelectedIndex = 0;
            }

            // Port 2
            if (secondary != null)
            {
                secondary.Items.Clear();
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 1", 0, CmdRoutingOutputType.evRS232Output));
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 2", 1, CmdRoutingOutputType.evRS232Output));
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 3", 2, CmdRoutingOutputType.evRS232Output));
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 4", 3, CmdRoutingOutputType.evRS232Output));
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 5", 4, CmdRoutingOutputType.evRS232Output));
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 6", 5, CmdRoutingOutputType.evRS232Output));
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 7", 6, CmdRoutingOutputType.evRS232Output));
                secondary.Items.Add(new CmdRoutingOutputItems("Router Port 8", 7, CmdRoutingOutputType.evRS232Output));
                // The secondary combo also defaults to the first port.
                secondary.SelectedIndex = 0;
            }
        }

        /* =========================================================================
            Function:       UpdateMacroMenu
            Description:    
        ============================================================================ */
        protected virtual void UpdateMacroMenu()
        {
            // Runs on right-click, before the context menu opens, to set the menu state for the
            // command under the pointer.
            GUIMacroCommand command = GetSelectedCommand();

            CommandDataType cmdType = CommandDataType.Unknown;
            if (command != null && command.Command != null)
            {
                cmdType = command.Command.Type;
            }

            // Everything is reset first, so Repeat stays disabled for IR commands.
            tsRepeat.Enabled            = false;
            tsRepeatTextBox.Visible     = false;

            // Commands of any other type, including none selected (type Unknown), get Repeat when
            // the engine supports it.
            if (cmdType != CommandDataType.IR && TxnEngine != null)
            {
                // Repeat stays disabled while no ClientEngine is set.
                tsRepeat.Enabled      = TxnEngine.IsCommandSupported(CommandDataType.Repeat);
                tsRepeatTextBox.Visible = tsRepeat.Enabled;
            }

            // Delete depends on the host's per-command answer. CanCommandBeDeleted receives null
            // when no command is selected.
            tsDelete.Enabled = CanCommandBeDeleted(command);
        }

        /* =========================================================================
            Function:       tsBtnDelay_Click
            Description:    
        ============================================================================ */
        private void tsBtnDelay_Click(object sender, EventArgs e)
        {
            // A button click inserts a delay with no destination, leaving its position to the
            // host.
            if (DelayCommandDropEvent != null)
            {
                DelayCommandDropEvent(this, null, CurrentDelayValue);
            }
        }
        #endregion

        private void tsBtnDelay_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Pressing the left button and moving over the Delay button starts a copy drag of
                // the current value, which DragOver treats as a delay.
                tsDelay.NumericUpDown.DoDragDrop((object)CurrentDelayValue, DragDropEffects.Copy);
            }
        }

        private void lvMacro_MouseDown(object sender, MouseEventArgs e)
        {
            ListView lv = sender as ListView;

            // On right-click, a single existing selection is cleared and the item under the
            // pointer is selected. With several items selected they stay selected, and the clicked
            // item is added.
            if (e.Button == MouseButtons.Right)
            {
                if (lv.SelectedItems.Count == 1)
                {
                    lv.SelectedItems[0].Selected = false;
                }
                ListViewItem item = GetItemFromPoint(lv, e.X, e.Y, false);

                if (item != null)
                {
                    item.Selected = true;
                }
                // The menu is updated even when the click hit empty space, in which case it
                // reflects the remaining selection or none.
                UpdateMacroMenu();
            }
        }

        private void lvMacro_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reattaching the bag makes the grid query values for the new selection. It also
            // restores the grid after DisplayMacro cleared it.
            this.propertyGrid.SelectedObject = m_propBag;

        }
    }
}
