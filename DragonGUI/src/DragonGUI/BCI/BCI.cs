/*
 * Lets the user browse a brand, component and command-bucket tree supplied by a BCI engine, view
 * the commands of a bucket, and add, rename, delete, copy, paste, record, test or drag those
 * commands. Brand and component nodes get a "DUMMY" child so they can be expanded, and
 * BeforeExpand swaps that child for engine data on first expansion. Selecting a bucket node opens
 * or reuses a tab tagged with that node, and selecting a tab loads the bucket's commands into the
 * list view. PaletteMode switches between a palette view, where a click hands a cloned command to
 * AddCommandToBaseUnit, and an editing view; Mode decides whether a click records or tests.
 * ClientEngine must be set before UpdateBrands can fill the tree.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using telvato;
using telvato.marshal;
using telvato.ManagedEnums;

namespace DragonGUI.BCI
{
    public partial class BCI : UserControl
    {
        /// <summary>
        /// Click behaviour for the command list; evLearn has the same value as evRecord, so the two
        /// compare equal everywhere.
        /// </summary>
        public enum ModeType
        {
            evRecord,
            evTest,
            evNone,
            evLearn = evRecord
        };

        /// <summary>
        /// Indices into the ilBci image list chosen by GetCommandImageIndex for each command row.
        /// </summary>
        private const int IMG_INDEX_IR = 0;
        private const int IMG_INDEX_RS232 = 1;
        private const int IMG_INDEX_XIR_1 = 2;
        private const int IMG_INDEX_XIR_2 = 3;
        /// <summary>
        /// A ListViewItem with ImageIndex -1 is drawn without an icon; used when a command has no
        /// recorded data.
        /// </summary>
        private const int IMG_INDEX_NOIMG = -1;                 // Display no image

        /// <summary>
        /// Mouse position saved by tvBCI_MouseDown on a bucket node; tvBCI_MouseMove measures drag
        /// distance from it, and tvBCI_MouseUp resets it to (0, 0).
        /// </summary>
        protected Point m_prevMousePos = new Point(0, 0);

        /// <summary>
        /// Starts true, so the control opens in palette view with command label editing off once
        /// PaletteMode is toggled.
        /// </summary>
        private bool m_bPalette = true;
        /// <summary>
        /// With evNone a left click in the command list neither records nor tests; only palette
        /// mode reacts.
        /// </summary>
        private ModeType m_modeType = ModeType.evNone;
        private CDEGlobalEngine m_engine = null;
        /// <summary>
        /// Passed to FrmLearnIR when a command is learned from a device.
        /// </summary>
        private BciToggleRecordType m_toggleMode = 0;
        /// <summary>
        /// When false, palette mode drops the UEI command types from the supported list, hiding
        /// those buckets.
        /// </summary>
        private bool m_bShowIRLib = true;
        private GUIRFIrList m_RFIRList = new GUIRFIrList();
        /// <summary>
        /// Network id of the RF/IR entry used for testing; CurrentRFIR looks it up in m_RFIRList on
        /// every read.
        /// </summary>
        private UInt32 m_currentRFIR = 1;
        /// <summary>
        /// Serial settings handed to Engine.TestCommand together with the current RF/IR entry.
        /// </summary>
        private GUIRs232Settings m_testRs232Settings = new GUIRs232Settings();

        public BCI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised in palette mode for each selected command on left click, carrying a cloned copy
        /// of the command.
        /// </summary>
        public event AddCommandsEventDelegate AddCommandToBaseUnit;
    
        public ModeType Mode
        {
            get
            {
                return m_modeType;
            }
            set
            {
                m_modeType = value;
            }
        }

        /// <summary>
        /// Null while ClientEngine is unset; several handlers call through it directly and rely on
        /// the client engine having been assigned first.
        /// </summary>
        public CDEBCI Engine
        {
            get
            {
                if (ClientEngine == null)
                {
                    return null;
                }
                return ClientEngine.BciEngine;
            }
        }

        public CDEGlobalEngine ClientEngine
        {
            get
            {
                return m_engine;
            }
            set
            {
                m_engine = value;
            }
        }

        /// <summary>
        /// Clears both the command rows and the read-only detail text beneath them.
        /// </summary>
        private void ClearCommandsView()
        {
            lvCommands.Items.Clear();
            txtCommand.Text = "";
        }

        public CBaseTxnEngine CurrentTxnEngine
        {
            get
            {
                if (ClientEngine == null) { return null; }
                return ClientEngine.TxnEngine;
            }
        }

        /// <summary>
        /// Changing mode changes which command types and which commands the engine returns, so the
        /// setter empties the list, closes every tab and reloads the brand tree; list label editing
        /// is allowed only outside palette mode. Assigning the current value does nothing.
        /// </summary>
        public bool PaletteMode
        {
            get
            {
                return m_bPalette;
            }
            set
            {
                if (value != m_bPalette)
                {
                    m_bPalette = value;
                    ClearCommandsView();
                    tabStrip.Tabs.Clear();
                    tabStrip.Refresh();
                    UpdateBrands();
                    lvCommands.LabelEdit = !m_bPalette;
                }
            }
        }

        public BciToggleRecordType ToggleMode
        {
            get
            {
                return m_toggleMode;
            }
            set
            {
                m_toggleMode = value;
            }
        }

        public bool ShowIRLib
        {
            get
            {
                return m_bShowIRLib;
            }
            set
            {
                m_bShowIRLib = value;
            }
        }

        public GUIRFIrList RFIRList
        {
            get { return m_RFIRList; }
        }

        /// <summary>
        /// The getter resolves the stored network id each time; the setter keeps only
        /// value.NetworkId, so it needs a non-null entry.
        /// </summary>
        public GUIRFIr CurrentRFIR
        {
            get { return m_RFIRList.GetRFIr(m_currentRFIR); }
            set { m_currentRFIR = value.NetworkId; }
        }

        public GUIRs232Settings RS232TestSettings
        {
            get
            {
                return m_testRs232Settings;
            }
            set
            {
                m_testRs232Settings = value;
            }
        }

        /// <summary>
        /// Starts a drag of a whole bucket's commands. MouseDown must have armed m_btvBciMouseDown
        /// on a bucket node, and the pointer must move at least 5 pixels on either axis from the
        /// press point: pressing at (10,10) then moving to (14,13) does nothing, moving to (15,10)
        /// starts the drag. The dragged data is the List&lt;GUIBCICommand&gt; for the selected
        /// node's brand, component, type and code group.
        /// </summary>
        private void tvBCI_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_btvBciMouseDown && e.Button == MouseButtons.Left)
            {
                BCITreeNode node = tvBCI.SelectedNode as BCITreeNode;
                if (node != null && node.BCIType == BCITreeNode.BCINodeType.evCommandType)
                {
                    string brand = node.Brand;
                    string component = node.Component;
                    GUICommandBucket cmdBucket = node.Tag as GUICommandBucket;
                    if (cmdBucket != null)
                    {
                        Point currentMousePos = new Point(e.X, e.Y);
                        int absDiffX = Math.Abs(currentMousePos.X - m_prevMousePos.X);
                        int absDiffY = Math.Abs(currentMousePos.Y - m_prevMousePos.Y);
                        // Either axis alone reaching 5 pixels is enough; the two distances are not
                        // combined.
                        if (absDiffX >= 5 || absDiffY >= 5)
                        {
                            List<GUIBCICommand> commands = Engine.GetCommands(brand, component, cmdBucket.DataType, cmdBucket.CodeGroup, false);
                            if (commands != null && commands.Count > 0)
                            {
                                // The flag is cleared before DoDragDrop, which blocks until the
                                // drop ends, so further moves during or after the drag cannot
                                // start a second drag.
                                m_btvBciMouseDown = false;
                                tvBCI.DoDragDrop(commands, DragDropEffects.Copy);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bound in Initialize to the engine's error event; shows the engine's text in a modal
        /// error box.
        /// </summary>
        void Engine_DisplayErrorMsgEvent(string msg)
        {
            MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Tab selection drives the command list: every newly selected tab reloads its bucket's
        /// commands.
        /// </summary>
        private void tabStrip_SelectedTabChanged(object sender, DevComponents.DotNetBar.TabStripTabChangedEventArgs e)
        {
            SelectCommandTab(e.NewTab);
        }

        /// <summary>
        /// Removes the strip's currently selected tab and empties the command list and detail text.
        /// </summary>
        private void tabStrip_TabItemClose(object sender, DevComponents.DotNetBar.TabStripActionEventArgs e)
        {
            DevComponents.DotNetBar.TabStrip ts = sender as DevComponents.DotNetBar.TabStrip;
            if (ts != null)
            {
                ClearCommandsView();
                ts.Tabs.Remove(ts.SelectedTab);
                ts.Refresh();
            }
        }

        /// <summary>
        /// Only subscribes to engine error messages when an engine exists; each call adds another
        /// subscription.
        /// </summary>
        public void Initialize()
        {
            if (Engine != null)
            {
                Engine.DisplayErrorMsgEvent += new CDEBCI.__Delegate_DisplayErrorMsgEvent(Engine_DisplayErrorMsgEvent);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree with the brands that have commands of the currently supported
        /// types, showing a wait cursor during the engine query.
        /// </summary>
        public void UpdateBrands()
        {
            using (new CalveRio.WaitCursor())
            {
                if (Engine != null)
                {
                    OnUpdateBrands(Engine.GetBrands(GetSupportedCommandTypes(), PaletteMode));
                }
            }
        }


        /// <summary>
        /// Returns eNULL when no tab is selected, which CanPaste then receives as the command type.
        /// </summary>
        private CommandDataType GetCurrentCommandType()
        {
            CommandDataType type = CommandDataType.eNULL;
            BCITreeBucketNode node = GetCurrentBucketNode();
            if (node != null)
            {
                type = node.Bucket.DataType;
            }
            return type;
        }

        /// <summary>
        /// Tab Tag values are the bucket nodes stored by tvBCI_AfterSelect; null when no tab is
        /// selected or the tag is of another type.
        /// </summary>
        private BCITreeBucketNode GetCurrentBucketNode()
        {
            BCITreeBucketNode node = null;
            if (tabStrip.SelectedTab != null)
            {
                node = tabStrip.SelectedTab.Tag as BCITreeBucketNode;
            }
            return node;
        }

        /// <summary>
        /// Collects the commands behind the selected rows, skipping rows that are not
        /// CommandListViewItem or have no command; yields an empty list when nothing is selected.
        /// </summary>
        private List<GUIBCICommand> GetSelectedCommands()
        {
            List<GUIBCICommand> commands = new List<GUIBCICommand>();
            if (lvCommands.SelectedItems != null && lvCommands.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lvi in lvCommands.SelectedItems)
                {
                    CommandListViewItem item = lvi as CommandListViewItem;
                    if (item != null && item.Command != null)
                    {
                        commands.Add(item.Command);
                    }
                }
            }
            return commands;
        }

        /// <summary>
        /// Tab caption, for example brand "BRAND1", component "TV" and group "2" give
        /// "BRAND1/TV/2".
        /// </summary>
        private string CommandTabName(string brand, string component, string codeGroup)
        {
            return brand + "/" + component + "/" + codeGroup;
        }

        /// <summary>
        /// A tab matches only when brand, component, command type and code group all agree; the
        /// first such tab is returned, or null.
        /// </summary>
        private DevComponents.DotNetBar.TabItem FindCommandsTab(string brand, string component, CommandDataType cmdType, UInt32 codeGroup)
        {
            DevComponents.DotNetBar.TabItem ti = null;
            foreach (DevComponents.DotNetBar.TabItem tab in tabStrip.Tabs)
            {
                BCITreeBucketNode node = tab.Tag as BCITreeBucketNode;
                if (node != null && node.Brand == brand && node.Component == component && node.CmdType == cmdType &&
                    node.CodeGroup == codeGroup)
                {
                    ti = tab;
                    break;
                }
            }
            return ti;
        }

        /// <summary>
        /// Loads the tab's bucket commands (the last argument is true outside palette mode), clears
        /// the detail text and moves the tree selection to the bucket node. Setting SelectedNode
        /// raises AfterSelect, which finds this same tab through FindCommandsTab instead of adding
        /// another.
        /// </summary>
        private void SelectCommandTab(DevComponents.DotNetBar.TabItem tab)
        {
            if (tab != null)
            {
                BCITreeBucketNode node = tab.Tag as BCITreeBucketNode;
                if (node != null && node.Bucket != null)
                {
                    List<GUIBCICommand> commands = Engine.GetCommands(node.Brand, node.Component, node.Bucket.DataType, node.Bucket.CodeGroup, !PaletteMode);
                    OnUpdateCommands(commands);
                    txtCommand.Text = String.Empty;
                    tvBCI.SelectedNode = node;
                    node.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Removes each TabItem in the list; if the selected tab is among them the list view is
        /// emptied first. lvCommands.Clear also drops columns, and txtCommand keeps its text.
        /// </summary>
        private void DeleteTabs(ArrayList list)
        {
            tabStrip.SuspendLayout();
            foreach (DevComponents.DotNetBar.TabItem tab in list)
            {
                if (tab == tabStrip.SelectedTab)
                {
                    lvCommands.Clear();
                }
                tabStrip.Tabs.Remove(tab);
            }
            tabStrip.ResumeLayout(true);
        }

        /// <summary>
        /// Commits a placeholder brand or component node created by AddBrand or AddComponent. On
        /// failure, including an invalid name or a null node type match, the placeholder is removed
        /// from the tree so nothing unsaved stays visible.
        /// </summary>
        private bool AddAfterLabelEdit(BCITreeNode node, string name)
        {
            bool success = false;

            if (node != null && IsNameValid(name))
            {
                if (node.BCIType == BCITreeNode.BCINodeType.evBrand)
                {
                    success = Engine.AddBrand(name);
                }
                else if (node.BCIType == BCITreeNode.BCINodeType.evComponent)
                {
                    // A new component gets a DUMMY child so it shows an expand glyph and
                    // BeforeExpand later fills its buckets.
                    success = Engine.AddComponent(node.Brand, name);
                    // add a dummy node so that this branch can be expanded - this is a lazy load
                    node.Nodes.Add("DUMMY", "");
                }
            }

            if (!success && node != null)
            {
                node.Remove();
            }
            return success;
        }

        /// <summary>
        /// Characters rejected in brand, component and command names by IsNameValid.
        /// </summary>
        static char[] INVALID_CHARS = new char[] { '@', '.', ',', '!', '\\' };

        /// <summary>
        /// Null or empty names fail; so does any name holding one of INVALID_CHARS, so "TV.1" fails
        /// while "TV 1" passes.
        /// </summary>
        public static bool IsNameValid(string name)
        {
            bool valid = false;
            if (name != null)
            {
                valid = name.Length != 0 && name.IndexOfAny(INVALID_CHARS) == -1;
            }
            return valid;
        }


        /// <summary>
        /// Renames a brand through the engine (new name first, old name second) and retitles every
        /// open tab under it. The tab loop runs before node.Text changes because bucket nodes
        /// derive Brand from their grandparent's text, which still holds the old name at that
        /// point.
        /// </summary>
        private bool RenameBrand(BCITreeNode node, string newName)
        {
            bool success = false;


            if (node != null && node.BCIType == BCITreeNode.BCINodeType.evBrand && IsNameValid(newName))
            {
                if (Engine.RenameBrand(newName, node.Brand))
                {
                    foreach (DevComponents.DotNetBar.TabItem tab in tabStrip.Tabs)
                    {
                        BCITreeBucketNode bucketNode = tab.Tag as BCITreeBucketNode;
                        if (bucketNode != null && bucketNode.Brand == node.Brand)
                        {
                            // Captions here use the numeric code group, whereas tvBCI_AfterSelect
                            // builds captions from the bucket node's display text.
                            tab.Text = CommandTabName(newName, bucketNode.Component, bucketNode.Bucket.CodeGroup.ToString());
                        }
                    }
                    node.Text = newName;
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Same pattern as RenameBrand for one component; tabs are matched on the old brand and
        /// component text before node.Text is replaced.
        /// </summary>
        private bool RenameComponent(BCITreeNode node, string newName)
        {
            bool success = false;

            if (node != null && node.BCIType == BCITreeNode.BCINodeType.evComponent && IsNameValid(newName))
            {
                if (Engine.RenameComponent(node.Brand, newName, node.Component))
                {
                    foreach (DevComponents.DotNetBar.TabItem tab in tabStrip.Tabs)
                    {
                        BCITreeBucketNode bucketNode = tab.Tag as BCITreeBucketNode;
                        if (bucketNode != null && bucketNode.Brand == node.Brand &&
                            bucketNode.Component == node.Component)
                        {
                            tab.Text = CommandTabName(node.Brand, newName, bucketNode.Bucket.CodeGroup.ToString());
                        }
                    }
                    node.Text = newName;
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Dispatches a committed label edit to brand or component rename. On success the open
        /// bucket's commands are fetched again, since they are keyed by the brand and component
        /// names that just changed.
        /// </summary>
        private bool RenameAfterLabelEdit(BCITreeNode node, string newName)
        {
            bool success = false;
            if (node != null)
            {
                if (node.BCIType == BCITreeNode.BCINodeType.evBrand)
                {
                    success = RenameBrand(node, newName);
                }
                else if (node.BCIType == BCITreeNode.BCINodeType.evComponent)
                {
                    success = RenameComponent(node, newName);
                }

                if (success)
                {
                    BCITreeBucketNode bucketNode = GetCurrentBucketNode();
                    if (bucketNode != null)
                    {
                        OnUpdateCommands(Engine.GetCommands(bucketNode.Brand, bucketNode.Component,
                            bucketNode.Bucket.DataType, bucketNode.Bucket.CodeGroup, !PaletteMode));
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Predicate for Array.Exists and Array.FindAll; true for both UEI_SIMPLE types.
        /// </summary>
        private static bool IsUEI(CommandDataType eType)
        {
            return eType == CommandDataType.UEI_SIMPLE || eType == CommandDataType.UEI_SIMPLE_V2;
        }

        /// <summary>
        /// Returns the command types the tree should show. Palette mode takes them from the
        /// transaction engine, or a fixed list of five when there is none, then drops UEI types if
        /// ShowIRLib is false. Editing mode uses the connected device's learnable types, and
        /// returns null when no device or engine is present.
        /// </summary>
        private CommandDataType[] GetSupportedCommandTypes()
        {
            CommandDataType[] cmdTypes = null;
            if (PaletteMode)
            {
                if (CurrentTxnEngine != null)
                {
                    cmdTypes = CurrentTxnEngine.SupportedCommandTypes;
                }
                else
                {
                    cmdTypes = new CommandDataType[] { CommandDataType.eHA_POWER, CommandDataType.eHEX_IR,
                        CommandDataType.eRS232, CommandDataType.eAdvRelay, CommandDataType.eXIR2 };
                }

                if (cmdTypes != null && cmdTypes.Length > 0 && !ShowIRLib &&
                    Array.Exists(cmdTypes, IsUEI))
                {
                    // filter out UEI commands
                    CommandDataType[] newArray = cmdTypes;
                    // The new length is the old one minus the number of UEI entries: {eHEX_IR,
                    // UEI_SIMPLE, eRS232} gives 3 - 1 = 2 and becomes {eHEX_IR, eRS232}, order
                    // kept.
                    cmdTypes = new CommandDataType[newArray.Length - Array.FindAll(newArray, IsUEI).Length];
                    int j = 0;
                    for (int i = 0; i < newArray.Length; i++)
                    {
                        if (newArray[i] != CommandDataType.UEI_SIMPLE && newArray[i] != CommandDataType.UEI_SIMPLE_V2)
                        {
                            cmdTypes[j] = newArray[i];
                            j++;
                        }
                    }
                }
            }
            else if (Engine != null && Engine.CurrentConnectedDevice != null) 
            {
                cmdTypes = Engine.CurrentConnectedDevice.SupportedCommandsForLearning;
            }
            return cmdTypes;
        }


        /// <summary>
        /// Adds a "NEW BRAND" placeholder marked evAdd and opens its label editor;
        /// tvBCI_AfterLabelEdit then either saves it through the engine or removes it. LabelEdit is
        /// turned on only for this edit and off again afterwards.
        /// </summary>
        public void AddBrand()
        {
            BCITreeNode node = new BCITreeNode("NEW BRAND");
            node.Action = BCITreeNode.ActionType.evAdd;
            tvBCI.Nodes.Add(node);
            tvBCI.SelectedNode = node;
            if (node.IsEditing == false)
            {
                tvBCI.LabelEdit = true;
                node.BeginEdit();
            }
        }

        /// <summary>
        /// Works only when a brand node is selected. The brand is expanded before the placeholder
        /// is added because expansion triggers the lazy load, which clears the brand's children
        /// while the DUMMY node is present and would otherwise wipe the new placeholder.
        /// </summary>
        public void AddComponent()
        {
            BCITreeNode node = tvBCI.SelectedNode as BCITreeNode;
            if (node != null)
            {
                if (node.BCIType == BCITreeNode.BCINodeType.evBrand)
                {
                    BCITreeNode cnode = new BCITreeNode("NEW COMPONENT", node.Brand);
                    cnode.Action = BCITreeNode.ActionType.evAdd;

                    if (!node.IsExpanded)
                    {
                        node.Expand();
                    }
                    node.Nodes.Add(cnode);

                    tvBCI.SelectedNode = cnode;

                    if (cnode.IsEditing == false)
                    {
                        tvBCI.LabelEdit = true;
                        cnode.BeginEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default, then closes the brand's tabs, removes the
        /// node and deletes the brand in the engine. The node type is checked only after the
        /// prompt, so a non-brand node still shows the question but nothing is deleted.
        /// </summary>
        private void DeleteBrand(BCITreeNode node)
        {
            if (node != null)
            {
                string msg = "Are you sure you want to delete " + node.Brand + "?";
                DialogResult result = MessageBox.Show(msg, "Delete Brand", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes && node.BCIType == BCITreeNode.BCINodeType.evBrand)
                {
                    ArrayList list = new ArrayList();
                    foreach (DevComponents.DotNetBar.TabItem tab in tabStrip.Tabs)
                    {
                        BCITreeBucketNode bucketNode = tab.Tag as BCITreeBucketNode;
                        if (bucketNode != null && bucketNode.Brand == node.Brand)
                        {
                            list.Add(tab);
                        }
                    }
                    lvCommands.SuspendLayout();

                    DeleteTabs(list);
                    lvCommands.ResumeLayout();
             
                    tvBCI.SuspendLayout();
                    tvBCI.Nodes.Remove(node);
                    tvBCI.ResumeLayout();
                    Engine.DeleteBrand(node.Brand);
                }
            }
        }


        /// <summary>
        /// Same flow as DeleteBrand for one component. Tabs are collected while the node is still
        /// attached, because Brand on a component is read from its parent; after removal the parent
        /// is gone, so the engine call takes the brand from brandNode instead.
        /// </summary>
        private void DeleteComponent(BCITreeNode node)
        {
            if (node != null)
            {
                string msg = "Are you sure you want to delete " + node.Component + "?";
                DialogResult result = MessageBox.Show(msg, "Delete Component", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes && node.BCIType == BCITreeNode.BCINodeType.evComponent)
                {
                    BCITreeNode brandNode = node.Parent as BCITreeNode;
                    if (brandNode != null)
                    {
                        ArrayList list = new ArrayList();
                        foreach (DevComponents.DotNetBar.TabItem tab in tabStrip.Tabs)
                        {
                            BCITreeBucketNode bucketNode = tab.Tag as BCITreeBucketNode;
                            if (bucketNode != null && bucketNode.Brand == node.Brand && 
                                bucketNode.Component == node.Component)
                            {
                                list.Add(tab);
                            }
                        }
                        lvCommands.SuspendLayout();
                        DeleteTabs(list);
                        lvCommands.ResumeLayout();
                        tvBCI.SuspendLayout();
                        brandNode.Nodes.Remove(node);
                        tvBCI.ResumeLayout();
                        Engine.DeleteComponent(brandNode.Brand, node.Component);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the selected node for rename so tvBCI_AfterLabelEdit routes the new text to
        /// RenameAfterLabelEdit, then opens the label editor.
        /// </summary>
        private void RenameExstingBCINode(object sender, EventArgs e)
        {
            BCITreeNode node = null;
            if (tvBCI.Nodes.Count > 0)
            {
                node = tvBCI.SelectedNode as BCITreeNode;
            }
            if (node != null)
            {
                if (sender == mnuItemRenameBrand || sender == mnuItemRenameComponent)
                {
                    node.Action = BCITreeNode.ActionType.evRename;
                    tvBCI.LabelEdit = true;
                    node.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Lazy loading: a brand asks the engine for its components, a component asks for its
        /// buckets by parent brand text and its own text. The engine is queried on every expansion,
        /// but OnUpdateComponents and OnUpdateCommandBuckets only apply the result while the DUMMY
        /// child is present. Bucket nodes have no case and load nothing.
        /// </summary>
        private void tvBCI_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            BCITreeNode node = e.Node as BCITreeNode;
            if (node != null)
            {
                switch (node.BCIType)
                {
                    case BCITreeNode.BCINodeType.evBrand:
                        OnUpdateComponents(node, Engine.GetComponents(node.Text, GetSupportedCommandTypes(), PaletteMode));
                        break;
                    case BCITreeNode.BCINodeType.evComponent:
                        OnUpdateCommandBuckets(node, Engine.GetCommandBuckets(node.Parent.Text,
                            node.Text, GetSupportedCommandTypes(), PaletteMode));
                        break;
                }
            }
        }

        /// <summary>
        /// When a bucket node is selected, reuses its tab or creates one tagged with the node;
        /// setting SelectedTab then raises SelectedTabChanged, which loads the commands through
        /// SelectCommandTab.
        /// </summary>
        private void tvBCI_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView tv = sender as TreeView;

            if (tv != null)
            {
                tv.SelectedNode.EnsureVisible();

                BCITreeBucketNode bucketNode = tv.SelectedNode as BCITreeBucketNode;
                if (bucketNode != null)
                {
                    DevComponents.DotNetBar.TabItem tab = FindCommandsTab(bucketNode.Brand, bucketNode.Component,
                        bucketNode.CmdType, bucketNode.CodeGroup);
                    if (tab == null)
                    {
                        tab = new DevComponents.DotNetBar.TabItem();
                        tab.Text = CommandTabName(bucketNode.Brand, bucketNode.Component, bucketNode.Text);
                        tab.Tag = bucketNode;
                        tabStrip.Tabs.Add(tab);
                    }
                    tabStrip.SelectedTab = tab;
                }
            }
        }

        /// <summary>
        /// One handler serves every tree menu item; the sender decides the action.
        /// </summary>
        private void ModifyBciTree_Click(object sender, EventArgs e)
        {
            if (sender == mnuItemAddBrand)
            {
                AddBrand();
            }
            else if (sender == mnuItemAddComponent)
            {
                AddComponent();
            }
            else if (sender == mnuItemDeleteBrand)
            {
                DeleteBrand(tvBCI.SelectedNode as BCITreeNode);
            }
            else if (sender == mnuItemDeleteComponent)
            {
                DeleteComponent(tvBCI.SelectedNode as BCITreeNode);
            }
            else if (sender == mnuItemRenameBrand
                || sender == mnuItemRenameComponent)
            {
                RenameExstingBCINode(sender, e);
            }
        }


        /// <summary>
        /// Replaces all root nodes with one brand node per engine name, each given a child keyed
        /// "DUMMY" so it can be expanded and is recognised as not yet loaded.
        /// </summary>
        private void OnUpdateBrands(ArrayList brands)
        {
            tvBCI.SuspendLayout();
            tvBCI.Nodes.Clear();
            
            foreach (string brand in brands)
            {
                BCITreeNode node = new BCITreeNode(brand);
                tvBCI.Nodes.Add(node);
                node.Nodes.Add("DUMMY", "");
            }
            tvBCI.ResumeLayout();
        }

        /// <summary>
        /// Runs only while the DUMMY child is present, so a brand's components load once; each
        /// component also receives a DUMMY child for the next level.
        /// </summary>
        private void OnUpdateComponents(BCITreeNode node, ArrayList components)
        {
            if (node.Nodes.ContainsKey("DUMMY"))
            {
                tvBCI.SuspendLayout();
                node.Nodes.Clear();
                foreach (string component in components)
                {
                    BCITreeNode compNode = new BCITreeNode(component, node.Brand);
                    compNode.Nodes.Add("DUMMY", "");
                    node.Nodes.Add(compNode);
                }
                tvBCI.ResumeLayout();
            }
        }

        /// <summary>
        /// Replaces the DUMMY child with one bucket node per engine bucket. RS232 and HEX buckets
        /// are labelled by type and inserted at the top; UEI buckets get a running number plus code
        /// group, others just the number. For buckets [eHA_POWER, UEI_SIMPLE group 5, eRS232] the
        /// labels are "1", "2 (5)" and "RS232", shown in the order RS232, 1, 2 (5).
        /// </summary>
        private void OnUpdateCommandBuckets(BCITreeNode node, List<GUICommandBucket> buckets)
        {
            if (node.Nodes.ContainsKey("DUMMY"))
            {
                tvBCI.SuspendLayout();
                node.Nodes.Clear();
                int i = 1;
                foreach (GUICommandBucket bucket in buckets)
                {
                    string type;
                    if (bucket.DataType == CommandDataType.eRS232)
                    {
                        type = "RS232";
                    }
                    else if (bucket.DataType == CommandDataType.eHEX_IR)
                    {
                        type = "HEX";
                    }
                    else if (bucket.DataType == CommandDataType.UEI_SIMPLE || bucket.DataType == CommandDataType.UEI_SIMPLE_V2)
                    {
                        type = i.ToString() + " (" + bucket.CodeGroup.ToString() + ")";
                        i++;
                    }
                    else
                    {
                        type = i.ToString();
                        i++;
                    }

                    BCITreeBucketNode typeNode = new BCITreeBucketNode(type, node.Brand, node.Component, bucket);
                    // The bucket is also stored in Tag because tvBCI_MouseMove reads it from there
                    // as a GUICommandBucket.
                    typeNode.Tag = bucket;

                    if (bucket.DataType == CommandDataType.eRS232 || bucket.DataType == CommandDataType.eHEX_IR)
                    {
                        // Each RS232 or HEX bucket goes to index 0, so when both exist the one
                        // listed later by the engine ends up first.
                        node.Nodes.Insert(0, typeNode);
                    }
                    else
                    {
                        node.Nodes.Add(typeNode);
                    }
                }
                tvBCI.ResumeLayout();
            }
        }

        /// <summary>
        /// Bucket nodes can never be edited. Any other edit not started as add or rename is treated
        /// as a rename, so AfterLabelEdit knows how to commit it.
        /// </summary>
        private void tvBCI_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;
            BCITreeNode node = e.Node as BCITreeNode;
            if (node != null && node.BCIType != BCITreeNode.BCINodeType.evCommandType)
            {
                e.CancelEdit = false;
                if (node.Action == BCITreeNode.ActionType.evNone)
                {
                    node.Action = BCITreeNode.ActionType.evRename;
                }
            }
        }

        /// <summary>
        /// Commits or rejects a tree label edit. The control's own text change is always cancelled
        /// and node.Text is set here only on success, so a failed rename keeps the old label. Names
        /// are upper-cased first, "tv" becomes "TV", and a null label (nothing typed) falls back to
        /// the node's current text.
        /// </summary>
        private void tvBCI_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (sender != null && e != null)
            {
                e.CancelEdit = true;
                BCITreeNode node = e.Node as BCITreeNode;
                if (node != null)
                {
                    string name;
                    if(e.Label != null)
                    {
                        name = e.Label.ToUpper();
                    }
                    else
                    {
                        name = node.Text.ToUpper();
                    }

                    // An invalid name reopens the editor and returns early, leaving Action and
                    // LabelEdit unchanged so the next commit goes through the same add or rename
                    // path.
                    if (!IsNameValid(name))
                    {
                        string msg = "The name is invalid.";
                        MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        node.BeginEdit();
                        return;
                    }

                    if (node.Action == BCITreeNode.ActionType.evRename)
                    {
                        if (RenameAfterLabelEdit(node, name))
                        {
                            node.Text = name;
                        }
                        else
                        {
                            string msg = "Failed to rename item.";
                            MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (node.Action == BCITreeNode.ActionType.evAdd)
                    {
                        // On failure AddAfterLabelEdit has already removed the placeholder node
                        // before the error box appears.
                        if (AddAfterLabelEdit(node, name))
                        {
                            node.Text = name;
                        }
                        else
                        {
                            string msg = "Failed to add new item " + name + ".";
                            MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Label editing is switched off again so the user cannot start edits without
                    // going through the menu or keyboard paths.
                    tvBCI.LabelEdit = false;
                    node.Action = BCITreeNode.ActionType.evNone;
                }
            }
        }

        /// <summary>
        /// A right click first selects the node under the cursor, so the context menu and its
        /// enabled state refer to that node. Any button release disarms the drag started in
        /// tvBCI_MouseDown.
        /// </summary>
        private void tvBCI_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point ptLocation = new Point(e.X, e.Y);
                TreeNode node = tvBCI.GetNodeAt(ptLocation);
                if (node != null)
                {
                    tvBCI.SelectedNode = node;
                }

                UpdateTreeViewCtxMenu();
            }
            m_prevMousePos.X = 0;
            m_prevMousePos.Y = 0;

            m_btvBciMouseDown = false;
        }

        /// <summary>
        /// Delete removes a brand or component after the usual confirmation; bucket nodes ignore
        /// the key.
        /// </summary>
        private void tvBCI_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                BCITreeNode node = tvBCI.SelectedNode as BCITreeNode;
                if (node != null)
                {
                    switch (node.BCIType)
                    {
                        case BCITreeNode.BCINodeType.evBrand:
                            DeleteBrand(node);
                            break;
                        case BCITreeNode.BCINodeType.evComponent:
                            DeleteComponent(node);
                            break;
                    }
                }
            }
        }

        
        /// <summary>
        /// Chooses a row icon from the command's data type, but only when command.IRExists is true;
        /// otherwise the row has no icon. UEI_SIMPLE and any type not listed, including
        /// UEI_SIMPLE_V2, use the IR icon.
        /// </summary>
        private int GetCommandImageIndex(GUIBCICommand command)
        {
            int index = IMG_INDEX_NOIMG;
            if (command.IRExists)
            {
                CommandDataType type = command.Type;
                switch (type)
                {
                    case CommandDataType.eRS232:
                        index = IMG_INDEX_RS232;
                        break;
                    case CommandDataType.eHEX_IR:
                    case CommandDataType.UEI_SIMPLE:
                        index = IMG_INDEX_IR;
                        break;
                    case CommandDataType.eHA_POWER:
                        index = IMG_INDEX_XIR_1;
                        break;
                    case CommandDataType.eAdvRelay:
                    case CommandDataType.eXIR2:
                        index = IMG_INDEX_XIR_2;
                        break;
                    default:
                        index = IMG_INDEX_IR;
                        break;
                }
            }
            return index;
        }

        /// <summary>
        /// List row that carries its command and a pending-edit marker, which
        /// lvCommands_AfterLabelEdit uses to tell a new command from a rename.
        /// </summary>
        class CommandListViewItem : ListViewItem
        {
            public CommandListViewItem(GUIBCICommand cmd)
            {
                m_cmd = cmd;
                m_action = ActionType.evNone;
                if (m_cmd != null)
                {
                    this.Text = cmd.Name;
                }
            }

            public enum ActionType { evNone, evRename, evAdd };

            private GUIBCICommand m_cmd;
            private ActionType m_action;

            public ActionType Action
            {
                get
                {
                    return m_action;
                }
                set 
                {
                    m_action = value;
                }
            }

            public GUIBCICommand Command
            {
                get
                {
                    return m_cmd;
                }
            }
        };
            
  
        /// <summary>
        /// Adds a row for the command and sets its icon after it has joined the list.
        /// </summary>
        private CommandListViewItem AddCommand(GUIBCICommand item)
        {
            CommandListViewItem lvi = new CommandListViewItem(item);
            lvCommands.Items.Add(lvi);

            lvi.ImageIndex = GetCommandImageIndex(item);

            return lvi;
        }

        /// <summary>
        /// Creates a "New Command" for the open bucket's brand, component and data type, shows it
        /// as an evAdd row and opens its label editor; the name is committed by AddCommand(string,
        /// CommandListViewItem). Does nothing without a selected tab.
        /// </summary>
        private void AddCommand()
        {
            GUIBCICommand cmd = null;
            BCITreeBucketNode node = GetCurrentBucketNode();
            if (node != null)
            {
                cmd = Engine.CreateCommand(node.Brand, node.Component, "New Command", node.Bucket.DataType, 0);
                CommandListViewItem lvi = AddCommand(cmd);
                lvi.Action = CommandListViewItem.ActionType.evAdd;
                lvi.BeginEdit();
            }
        }

        /// <summary>
        /// Stores the edited name on the command and asks the engine to add it. On success the row
        /// takes the name and leaves the add state; on failure the row is removed.
        /// </summary>
        private void AddCommand(string newName, CommandListViewItem item)
        {
            if (item != null && newName != null && newName != String.Empty)
            {
                GUIBCICommand cmd = item.Command;
                if (cmd != null)
                {
                    cmd.Name = newName;
                    bool success = Engine.AddCommand(cmd);
                    if (success)
                    {
                        item.Text = newName;
                        item.Action = CommandListViewItem.ActionType.evNone;
                    }
                    else
                    {
                        string msg = "Failed to add command. The name is invalid or has been used by another command.";
                        MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        item.Remove();
                    }
                }
            }
        }
        /// <summary>
        /// Confirms once for all selected rows, then deletes each row's command in the engine.
        /// After every successful delete the list is reloaded for that command's brand, component,
        /// type and group code.
        /// </summary>
        private void DeleteCommands(ListView.SelectedListViewItemCollection list)
        {
            if (list != null && list.Count > 0)
            {
                string msg = "This operation will delete the selected commands." + Environment.NewLine +
                             "If the command has data under a different command type (HEX-IR, RS232, etc.), only" + Environment.NewLine +
                             "the data associated with this command type will be erased." + Environment.NewLine+ Environment.NewLine +
                             "Are you sure you want to continue?";
                DialogResult result = MessageBox.Show(msg, "Delete Commands", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    foreach (CommandListViewItem item in list)
                    {
                        if (item != null && Engine.DeleteCommand(item.Command))
                        {
                            if (item.Command != null)
                            {
                                OnUpdateCommands(Engine.GetCommands(item.Command.Brand, item.Command.Component,
                                    item.Command.Type, item.Command.GroupCode, !PaletteMode));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation because, as the prompt states, the rename reaches every command
        /// type sharing this name; the row text changes only when the engine accepts it.
        /// </summary>
        private void RenameCommand(string newName, CommandListViewItem item)
        {
            if (item != null && item.Command != null && newName != null && newName != String.Empty)
            {
                string msg = "This operation will rename the command from " + item.Command.Name + " to " + newName + "." + Environment.NewLine +
                             "All of the other command types will be renamed as well." + Environment.NewLine + Environment.NewLine +
                             "Are you sure you want to continue?";
                DialogResult result = MessageBox.Show(msg, "Rename Command", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    if (Engine.RenameCommand(item.Command, newName))
                    {
                        item.Text = newName;
                    }
                    else
                    {
                        msg = "Failed to rename command. The name is invalid or has been used by another command.";
                        MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the FrmCCF dialog modally and stores its data only when the result is OK and the
        /// data is non-empty; the dialog is disposed in all cases.
        /// </summary>
        private bool RecordHEXIR(GUIBCICommand cmd)
        {
            bool success = false;
            if (cmd != null)
            {
                FrmCCF dialog = new FrmCCF();

                dialog.ShowDialog();

                if ((dialog.DialogResult == DialogResult.OK) && (dialog.DiscreteCmd != null) && (dialog.DiscreteCmd.Length > 0))
                {
                    cmd.SetIr(dialog.DiscreteCmd);
                    success = Engine.ModifyIR(cmd);
                }

                dialog.Dispose();
                dialog = null;
            }
            return success;
        }

        /// <summary>
        /// Routes recording by type: RS232 goes to the byte editor, HEX IR to the code dialog,
        /// other types to device learning when the learning device supports that type. The icon,
        /// list and detail text are refreshed afterwards whether or not recording succeeded.
        /// </summary>
        private bool RecordCommand(CommandListViewItem item)
        {
            bool success = false;
            if (item != null && item.Command != null)
            {
                if (item.Command.Type == CommandDataType.eRS232)
                {
                    success = RecordRs232Command(item.Command);
                }
                else if (item.Command.Type == CommandDataType.eHEX_IR)
                {
                    success = RecordHEXIR(item.Command);
                }
                else if (Engine.get_CanDeviceLearnCmdType(Engine.LearningDevice, item.Command.Type))
                {
                    success = RecordCommand(item.Command);
                }
                else
                {
                    string msg = "The currently selected device does not support this type of command.";
                    MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                item.ImageIndex = GetCommandImageIndex(item.Command);
                lvCommands.Refresh();
                txtCommand.Text = GetIRString(item.Command);
            }
            return success;
        }

        /// <summary>
        /// Edits the command's raw bytes in FrmRS232Editor, prefilled from the current data when
        /// present and titled with the command name; bytes are saved through the engine only on OK.
        /// </summary>
        private bool RecordRs232Command(GUIBCICommand cmd)
        {
            bool success = false;
            if (cmd != null)
            {
                FrmRS232Editor frmRS232 = new FrmRS232Editor();
                if (cmd.IR != null)
                {
                    frmRS232.Data = new List<byte>(cmd.IR);
                }
                frmRS232.Text = cmd.Name;
                if (frmRS232.ShowDialog(this) == DialogResult.OK)
                {
                    cmd.IR = frmRS232.Data.ToArray();
                    success = Engine.ModifyIR(cmd);
                }
                frmRS232.Dispose();
            }
            return success;
        }

        /// <summary>
        /// Learns the command from the device through FrmLearnIR, passing engine, toggle mode and
        /// command; the result is whatever the form reports in LearnIRSuccess.
        /// </summary>
        private bool RecordCommand(GUIBCICommand cmd)
        {
            bool success = false;
            if (cmd != null)
            {
                FrmLearnIR learnIR = new FrmLearnIR();
                learnIR.BCIEngine = Engine;
                learnIR.ToggleMode = ToggleMode;
                learnIR.Command = cmd;
                learnIR.TopLevel = true;
                learnIR.ShowDialog(this);
                success = learnIR.LearnIRSuccess;
                learnIR.Dispose();
                learnIR = null;
            }
            return success;
        }

        /// <summary>
        /// Sends the command through the engine with the RS232 test settings and the current RF/IR
        /// entry, under a wait cursor.
        /// </summary>
        private void TestCommand(CommandListViewItem item)
        {
            if (item != null)
            {
                GUIBCICommand cmd = item.Command;
                using (new CalveRio.WaitCursor())
                {
                    if (cmd != null)
                    {
                        Engine.TestCommand(cmd, RS232TestSettings, CurrentRFIR);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every row and clears the detail text; commands must not be null, since it is
        /// enumerated directly.
        /// </summary>
        private void OnUpdateCommands(List<GUIBCICommand> commands)
        {
            lvCommands.SuspendLayout();
            ClearCommandsView();
            foreach (GUIBCICommand cmd in commands)
            {
                AddCommand(cmd);
            }
            lvCommands.ResumeLayout();
        }

        /// <summary>
        /// Right click only refreshes the menu state; the ContextMenuStrip opens on its own. Left
        /// click acts on every selected row: record when Mode is evRecord outside palette mode,
        /// test when Mode is evTest, else in palette mode raise AddCommandToBaseUnit with a clone.
        /// Test therefore wins over palette in palette mode, and evNone outside palette mode does
        /// nothing.
        /// </summary>
        private void lvCommands_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                UpdateCommandsCtxMenu();
            }
            else if(e.Button == MouseButtons.Left)
            {
                foreach (CommandListViewItem item in lvCommands.SelectedItems)
                {
                    if (item != null)
                    {
                        if (Mode == ModeType.evRecord && !PaletteMode)
                        {
                            RecordCommand(item);
                        }
                        else if (Mode == ModeType.evTest)
                        {
                            TestCommand(item);
                        }
                        else if (PaletteMode)
                        {
                            if (AddCommandToBaseUnit != null)
                            {
                                List<GUICommand> commands = new List<GUICommand>();
                                if (item.Command != null)
                                {
                                    GUICommand cmd = item.Command.Clone() as GUICommand;
                                    if (cmd != null)
                                    {
                                        commands.Add(cmd);
                                    }
                                }
                                // Raised once per selected row with a list of zero or one cloned
                                // commands; the list is empty if the clone is not a GUICommand.
                                AddCommandToBaseUnit(this, new AddCommandsEventArgs(commands));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The event fires for both selection and deselection, and either way the detail box shows
        /// the affected row's data.
        /// </summary>
        private void lvCommands_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            CommandListViewItem item = e.Item as CommandListViewItem;
            if (item != null)
            {
                txtCommand.Text = GetIRString(item.Command);
            }
            else
            {
                txtCommand.Text = "";
            }
        }

        /// <summary>
        /// Builds one line per non-empty data slot, numbered from 1 by slot index, so an empty slot
        /// 0 with data in slot 1 gives only "IR 2: ...". HEX IR bytes are printed in pairs: 00 00
        /// 00 6D gives "0000 006D ". Other types get a space after every byte: 41 42 gives "41 42
        /// ".
        /// </summary>
        private string GetIRString(GUIBCICommand cmd)
        {
            string temp = String.Empty;
            if (cmd != null)
            {
                for (uint i = 0; i < cmd.IrCount; i++)
                {
                    byte[] ir = cmd.GetIr((int)i);
                    if (ir != null && ir.Length > 0)
                    {
                        if (temp.Length > 0)
                        {
                            temp += Environment.NewLine;
                        }
                        temp += "IR " + (i + 1).ToString() + ": ";
                        // Flipped before each byte, so the first byte sees false and the second
                        // true; the space therefore follows every second byte.
                        bool evenOrOdd = true; // true represents even, false odd
                        foreach (byte b in ir)
                        {
                            evenOrOdd = !evenOrOdd;
                            if (cmd.Type == CommandDataType.eHEX_IR)
                            {
                                temp += ((UInt16)b).ToString("X2");

                                if (evenOrOdd)
                                {
                                    temp += " ";
                                }
                            }
                            else
                            {
                                temp += ((UInt16)b).ToString("X2") + " ";
                            }
                        }
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Needs at least one selected row. Delete acts on the whole selection, while record, test
        /// and rename act on the first selected row only.
        /// </summary>
        private void ModifyExistingCommand_Click(object sender, EventArgs e)
        {
            CommandListViewItem item = null;
            if (lvCommands.SelectedItems.Count > 0)
            {
                item = lvCommands.SelectedItems[0] as CommandListViewItem;
            }
            if (item != null)
            {
                if (sender == mnuItemDeleteCommand)
                {
                    DeleteCommands(lvCommands.SelectedItems);
                }
                else if (sender == mnuItemRecord)
                {
                    RecordCommand(item);
                }
                else if (sender == mnuItemTest)
                {
                    TestCommand(item);
                }
                else if (sender == mnuItemRenameCommand)
                {
                    item.Action = CommandListViewItem.ActionType.evRename;
                    item.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Add needs no selected row, so it is handled here; every other command menu item goes
        /// through ModifyExistingCommand_Click.
        /// </summary>
        private void ModifyCommand_Click(object sender, EventArgs e)
        {
            if (sender == mnuItemAddCommand)
            {
                AddCommand();
            }
            else
            {
                ModifyExistingCommand_Click(sender, e);
            }
        }

        /// <summary>
        /// Edits started by the user rather than the menu are cancelled in record and test mode,
        /// and otherwise become renames. Rows already marked evAdd or evRename by the menu skip the
        /// mode check.
        /// </summary>
        private void lvCommands_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            CommandListViewItem item = lvCommands.Items[e.Item] as CommandListViewItem;
            if (item != null)
            {
                if (item.Action == CommandListViewItem.ActionType.evNone)
                {
                    if (Mode == ModeType.evRecord || Mode == ModeType.evTest)
                    {
                        e.CancelEdit = true;
                    }
                    else
                    {
                        item.Action = CommandListViewItem.ActionType.evRename;
                    }
                }
            }
        }

        private void lvCommands_KeyUp(object sender, KeyEventArgs e)
        {

            if (e.KeyData == Keys.Delete)
            {

                DeleteCommands(lvCommands.SelectedItems);

            }
        }

        /// <summary>
        /// Commits a command label edit. The list's own text change is always cancelled; AddCommand
        /// or RenameCommand set the row text themselves on success. An add with no typed label uses
        /// the row text, so "New Command" is saved as "NEW COMMAND"; an invalid name removes the
        /// new row.
        /// </summary>
        private void lvCommands_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            e.CancelEdit = true;
            CommandListViewItem item = lvCommands.Items[e.Item] as CommandListViewItem;
            if (item != null)
            {
                switch (item.Action)
                {
                    case CommandListViewItem.ActionType.evAdd:
                        {
                            string name = e.Label != null ? e.Label.ToUpper() : item.Text.ToUpper();
                            if (IsNameValid(name))
                            {
                                AddCommand(name, item);
                            }
                            else
                            {
                                string msg = "Failed to add command. The name is invalid.";
                                MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                item.Remove();
                            }
                        }
                        break;
                    case CommandListViewItem.ActionType.evRename:
                        {
                            // A null label means the edit ended without new text, so a rename does
                            // nothing.
                            if (e.Label != null)
                            {
                                string name = e.Label.ToUpper();

                                // Case-insensitive, so renaming "POWER" to "power" is treated as
                                // no change and no prompt appears.
                                if (string.Compare(item.Text, name, true) != 0)
                                {
                                    if (IsNameValid(name))
                                    {
                                        RenameCommand(name, item);
                                    }
                                    else
                                    {
                                        string msg = "Failed to rename command. The name is invalid.";
                                        MessageBox.Show(msg, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }
                        break;
                }
                // Resets the marker so the next user-started edit is seen as a fresh rename.
                item.Action = CommandListViewItem.ActionType.evNone;
            }
        }

        /// <summary>
        /// Disables every command menu item, then enables them by mode. Palette mode allows only
        /// Test, and only with a selection. Editing mode always allows Add, needs a selection for
        /// the rest, and enables Paste when the engine has commands to paste for the open bucket's
        /// type.
        /// </summary>
        private void UpdateCommandsCtxMenu()
        {
            mnuItemAddCommand.Enabled = false;
            mnuItemRenameCommand.Enabled = false;
            mnuItemDeleteCommand.Enabled = false;
            mnuItemRecord.Enabled = false;
            mnuItemTest.Enabled = false;
            mnuItemCopyCmds.Enabled = false;
            mnuItemPasteCmds.Enabled = false;

            CommandListViewItem item = null;
            if (lvCommands.SelectedItems.Count > 0)
            {
                item = lvCommands.SelectedItems[0] as CommandListViewItem;
            }
            if (PaletteMode)
            {
                if (item != null)
                {
                    mnuItemTest.Enabled = true;
                }
            }
            else
            {
                mnuItemAddCommand.Enabled = true;

                if (item != null)
                {
                    mnuItemCopyCmds.Enabled = true;
                    mnuItemRenameCommand.Enabled = true;
                    mnuItemDeleteCommand.Enabled = true;
                    mnuItemRecord.Enabled = true;
                    mnuItemTest.Enabled = true;
                }

                if (Engine != null)
                {
                    mnuItemPasteCmds.Enabled = Engine.CanPaste(BCIPasteSourceType.eCommands, GetCurrentCommandType());
                }
            }
        }

        /// <summary>
        /// Disables every tree menu item and enables none in palette mode. In editing mode Add
        /// Brand is always on; a brand node adds rename, delete, add component and paste when a
        /// brand or component is on the engine clipboard; a component node adds rename, delete and
        /// copy. Bucket nodes leave only Add Brand.
        /// </summary>
        private void UpdateTreeViewCtxMenu()
        {
            BCITreeNode node = tvBCI.SelectedNode as BCITreeNode;
            mnuItemAddBrand.Enabled = false;
            mnuItemRenameBrand.Enabled = false;
            mnuItemDeleteBrand.Enabled = false;
            mnuItemAddComponent.Enabled = false;
            mnuItemRenameComponent.Enabled = false;
            mnuItemDeleteComponent.Enabled = false;
            mnuItemCopyBCI.Enabled = false;
            mnuItemPasteBCI.Enabled = false;

            if (!PaletteMode)
            {
                mnuItemAddBrand.Enabled = true;
                if (node != null)
                {
                    if (node.BCIType == BCITreeNode.BCINodeType.evBrand)
                    {
                        mnuItemRenameBrand.Enabled = true;
                        mnuItemDeleteBrand.Enabled = true;
                        mnuItemAddComponent.Enabled = true;
                        if (Engine != null)
                        {
                            mnuItemPasteBCI.Enabled = Engine.CanPaste(BCIPasteSourceType.eBrand, CommandDataType.eNULL) ||
                                                      Engine.CanPaste(BCIPasteSourceType.eComponent, CommandDataType.eNULL);
                        }
                    }
                    else if (node.BCIType == BCITreeNode.BCINodeType.evComponent)
                    {
                        mnuItemRenameComponent.Enabled = true;
                        mnuItemDeleteComponent.Enabled = true;
                        mnuItemCopyBCI.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Armed by a single left press on a bucket node and cleared on mouse up or when a drag
        /// starts.
        /// </summary>
        private bool m_btvBciMouseDown = false;

        /// <summary>
        /// Only single left clicks on a bucket node arm a drag; the press position becomes the
        /// origin for the 5-pixel threshold in tvBCI_MouseMove.
        /// </summary>
        private void tvBCI_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                BCITreeNode node = tvBCI.GetNodeAt(e.X,e.Y) as BCITreeNode;
                if (node != null && node.BCIType == BCITreeNode.BCINodeType.evCommandType)
                {
                    m_prevMousePos.X = e.X;
                    m_prevMousePos.Y = e.Y;
                    m_btvBciMouseDown = true;
                }
            }
        }

        /// <summary>
        /// Copies a whole component to the engine clipboard; other node types are ignored.
        /// </summary>
        private void mnuItemCopyBCI_Click(object sender, EventArgs e)
        {
            BCITreeNode node = tvBCI.SelectedNode as BCITreeNode;
            if (node != null && Engine != null)
            {
                if (node.BCIType == BCITreeNode.BCINodeType.evComponent)
                {
                    Engine.Copy(node.Brand,node.Component);
                }
            }
        }

        /// <summary>
        /// On a brand node, a copied component is pasted first, with empty brand and component
        /// arguments; only when none is available is a copied brand pasted into this brand. After a
        /// brand paste the node is reset to a collapsed DUMMY child, so the next expansion reloads
        /// its components from the engine.
        /// </summary>
        private void mnuItemPasteBCI_Click(object sender, EventArgs e)
        {
            BCITreeNode node = tvBCI.SelectedNode as BCITreeNode;
            if (node != null && Engine != null)
            {
                if (node.BCIType == BCITreeNode.BCINodeType.evBrand)
                {
                    if (Engine.CanPaste(BCIPasteSourceType.eComponent, CommandDataType.eNULL))
                    {
                        Engine.Paste(BCIPasteSourceType.eComponent, "", "", CommandDataType.eNULL);
                    }
                    else if (Engine.CanPaste(BCIPasteSourceType.eBrand, CommandDataType.eNULL))
                    {
                        Engine.Paste(BCIPasteSourceType.eBrand, node.Brand, "", CommandDataType.eNULL);
                        node.Nodes.Clear();
                        node.Nodes.Add("DUMMY","");
                        node.Collapse();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected rows' commands to the engine clipboard; an empty selection passes an
        /// empty list.
        /// </summary>
        private void mnuItemCopy_Click(object sender, EventArgs e)
        {
            if (Engine != null)
            {
                Engine.Copy(GetSelectedCommands());
            }
        }

        /// <summary>
        /// Pastes copied commands into the open bucket's brand, component and data type, and
        /// reloads the list only when the engine reports success.
        /// </summary>
        private void mnuItemPaste_Click(object sender, EventArgs e)
        {
            if (Engine != null)
            {
                BCITreeBucketNode node = GetCurrentBucketNode();
                if (node != null && node.Bucket != null)
                {
                   if (Engine.Paste(BCIPasteSourceType.eCommands, node.Brand, node.Component,node.Bucket.DataType))
                   {
                       OnUpdateCommands(Engine.GetCommands(node.Brand, node.Component, node.Bucket.DataType, node.Bucket.CodeGroup, !PaletteMode));
                   }
                }
            }
        }

        /// <summary>
        /// Tree node whose role is fixed by its constructor. Brand and Component are not stored;
        /// they are read from the Text of the node and its ancestors, so they are only meaningful
        /// while the node is attached, and fall back to the literals "Brand" and "Component"
        /// otherwise.
        /// </summary>
        class BCITreeNode : TreeNode
        {
            public enum BCINodeType { evNone, evBrand, evComponent, evCommandType, evCommand };
            public enum ActionType { evNone, evAdd, evRename, evDelete};
            
            protected BCINodeType m_eBCIType;
            protected ActionType m_action;

            public BCINodeType BCIType
            {
                get
                {
                    return m_eBCIType;
                }
                set
                {
                    m_eBCIType = value;
                }
            }

            /// <summary>
            /// A brand node returns its own text, a component its parent's, a bucket its
            /// grandparent's; a detached component, for example, returns "Brand".
            /// </summary>
            public string Brand
            {
                get
                {
                    string brand = "Brand";
                    if (BCIType == BCINodeType.evBrand)
                    {
                        brand = this.Text;
                    }
                    else if (BCIType == BCINodeType.evComponent)
                    {
                        if (this.Parent != null)
                        {
                            brand = this.Parent.Text;
                        }
                    }
                    else if (BCIType == BCINodeType.evCommandType)
                    {
                        if (this.Parent != null && this.Parent.Parent != null)
                        {
                            brand = this.Parent.Parent.Text;
                        }
                    }
                    return brand;
                }
            }

            /// <summary>
            /// A bucket node reads its parent's text without checking that the parent exists.
            /// </summary>
            public string Component
            {
                get
                {
                    string component = "Component";
                    if (BCIType == BCINodeType.evComponent)
                    {
                        component = Text;
                    }
                    else if (BCIType == BCINodeType.evCommandType)
                    {
                        component = Parent.Text;
                    }
                    return component;
                }
            }

            public ActionType Action
            {
                get
                {
                    return m_action;
                }
                set
                {
                    m_action = value;
                }
            }

            /// <summary>
            /// Creates a brand node with the given text and no pending action.
            /// </summary>
            public BCITreeNode(string brand)
            {
                this.Text = brand;
                m_eBCIType = BCINodeType.evBrand;
                m_action = ActionType.evNone;
            }

            /// <summary>
            /// Creates a component node; the brand argument is not kept, since Brand is read from
            /// the parent node once attached.
            /// </summary>
            public BCITreeNode(string component, string brand)
            {
                this.Text = component;
                m_eBCIType = BCINodeType.evComponent;
                m_action = ActionType.evNone;
            }
        };

        /// <summary>
        /// Bucket node that keeps the GUICommandBucket it represents; CmdType and CodeGroup are
        /// read from that bucket, and the node is matched against open tabs by them.
        /// </summary>
        class BCITreeBucketNode : BCITreeNode
        {
            private GUICommandBucket m_bucket = null;

            public GUICommandBucket Bucket
            {
                get
                {
                    return m_bucket;
                }
            }

            public CommandDataType CmdType
            {
                get
                {
                    return m_bucket.DataType;
                }
            }

            public UInt32 CodeGroup
            {
                get
                {
                    return m_bucket.CodeGroup;
                }
            }

            /// <summary>
            /// The base constructor sets the component name as text, which is then replaced by the
            /// display label and the node type switched to evCommandType.
            /// </summary>
            public BCITreeBucketNode(string text, string brand, string component, GUICommandBucket bucket)
                : base(component, brand)
            {
                Text = text;
                m_eBCIType = BCINodeType.evCommandType;
                m_bucket = bucket;
            }
        };
    }
}
