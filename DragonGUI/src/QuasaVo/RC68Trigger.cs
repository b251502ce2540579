/*
 * A control that sets the RC68 keypad canvas beside a tree listing each key by its RealCode, so a
 * key can be picked for macro editing. Initialize takes a remote RC68 engine from the client
 * engine, and the inherited engine setup fills RC68List from it. UpdateMacroSymbols rebuilds the
 * tree, then marks each key with the tick icon on its node and the HasMacro flag on its canvas
 * graphic when it has commands at the current Tier. Selection runs both ways: picking a canvas
 * graphic selects the matching tree node, and picking a tree node raises the items-click event.
 * Both paths store the key in m_selected, which SelectedItem returns and which each tree rebuild
 * selects again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using GUICommon;
using telvato.marshal;
using MinoVel;


namespace QuasaVo
{
    #region RC68 Canvas Class
    public class RC68Trigger : Rc68
    {
        /// <summary>
        /// Owns imageList1, so disposing it also frees the tree's icons.
        /// </summary>
        private IContainer components;
        //  Tree for selecting RC68 Key for macro editing
        private TreeView tvExpansion;

        //  Image list
        private ImageList imageList1;
        //  Which RC68 key has been selected for macro editing?
        private GUIRC68 m_selected;

        /// <summary>
        /// Overriden to clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the user interface components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RC68Trigger));
            this.tvExpansion = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // canvas
            // 
            this.m_canvas.Location = new System.Drawing.Point(-54, 3);
            this.m_canvas.Size = new System.Drawing.Size(178, 226);

            // 
            // tvExpansion
            // 
            this.tvExpansion.FullRowSelect = true;
            this.tvExpansion.HideSelection = false;
            this.tvExpansion.ImageIndex = 0;
            this.tvExpansion.ImageList = this.imageList1;
            this.tvExpansion.Location = new System.Drawing.Point(187, 3);
            this.tvExpansion.Name = "tvExpansion";
            this.tvExpansion.SelectedImageIndex = 0;
            this.tvExpansion.ShowLines = false;
            this.tvExpansion.ShowRootLines = false;
            this.tvExpansion.Size = new System.Drawing.Size(80, 226);
            this.tvExpansion.TabIndex = 6;
            this.tvExpansion.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvExpansion_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "blank.bmp");
            this.imageList1.Images.SetKeyName(1, "tick16.bmp");
            // 
            // RC68Trigger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tvExpansion);
            this.Name = "RC68Trigger";
            this.Size = new System.Drawing.Size(272, 237);
            this.Load += new System.EventHandler(this.RC68Trigger_Load);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.Controls.SetChildIndex(this.tvExpansion, 0);
            this.ResumeLayout(false);

        }

        #region Public Properties

        /// <summary>
        /// Gets the currently selected RC68.
        /// </summary>
        public override GUIBase SelectedItem { get { return m_selected; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RC68Trigger() { InitializeComponent(); }

        #endregion

        #region Public Methods

        /// <summary>
        /// Does not call Rc68.Initialize, so the engine is the remote one rather than the
        /// project's. The engine is set up first because InitializeTxnEngine is what fills
        /// RC68List; with no ClientEngine, m_txnEngine is left as it was.
        /// </summary>
        public override void Initialize()
        {
            if (ClientEngine != null)
                m_txnEngine = ClientEngine.CreateRc68RemoteEngine();

            InitializeTxnEngine();
            InitializeCanvas();
            InitializePostPrjLoad();
        }

        /// <summary>
        /// Updates the symbols on display based on whether or not the buttons have associated macro commands or not.
        /// </summary>
        public void UpdateMacroSymbols()
        {
            // Runs first so every key has a tree node for UpdateMacroSymbol to find.
            UpdateTriggerList();

            if (RC68List != null)
            {
                foreach (KeyValuePair<UInt32, GUIBase> kvp in RC68List)
                {
                    // Passes false so the canvas is invalidated once below rather than once per
                    // key.
                    UpdateMacroSymbol(kvp.Value as GUIRC68, false);
                }

                Canvas.Invalidate();
            }
        }

        /// <summary>
        /// Updates the macro display with the current macro..
        /// </summary>
        public override void UpdateMacroDisplay(telvato.CBaseTxnEngine txnEngine)
        {
            if (txnEngine != null)
                txnEngine.RefreshMacroDisplay(SelectedItem, Tier);
        }

        /// <summary>
        /// Updates the given button symbol based on whether or not the button has macro or not associated with it.
        /// </summary>
        public override void UpdateMacroSymbol(GUIBase item)
        {
            UpdateMacroSymbol(item, true);
        }

        /// <summary>
        /// Updates the given button symbol based on whether or not the button has macro or not associated with it.
        /// </summary>
        public void UpdateMacroSymbol(GUIBase item, bool invalidateCanvas)
        {
            GUIRC68 RC68 = item as GUIRC68;

            if (RC68 != null)
            {
                // True when the key has commands at the current Tier: image index 1 (tick16) then,
                // else 0 (blank), with the selected image kept the same.
                bool value = RC68.GetHasCommands(Tier, true);

                TreeNode[] nodes = tvExpansion.Nodes.Find(item.Key.ToString(), false);
                if (nodes.Length > 0)
                {
                    nodes[0].ImageIndex = value == true ? 1 : 0;
                    nodes[0].SelectedImageIndex = nodes[0].ImageIndex;
                }

                // The graphic is matched by RealCode, and its HasMacro flag follows the same
                // value.
                Graphic graphic = FindGraphic(RC68);
                if (graphic != null)
                    graphic.set_Behavior(MinoVel.Graphic.GraphicBehaviorFlags.HasMacro, value);

                if (invalidateCanvas == true)
                    Canvas.Invalidate(true);
            }
        }

        private Graphic FindGraphic(GUIRC68 RC68)
        {
            Graphic rc68Graphic = null;

            if (RC68 != null)
            {
                // Linear scan; the first graphic whose tagged key equals RealCode wins, and null
                // is returned when none matches.
                foreach (Graphic graffy in Canvas.GraphicCollection)
                {
                    GUIGTL item = graffy.Tag as GUIGTL;
                    if (item != null && item.Key == RC68.RealCode)
                    {
                        rc68Graphic = graffy;
                        break;
                    }
                }
            }

            return rc68Graphic;
        }

        /// <summary>
        /// Selects the given rc68.
        /// </summary>
        /// <param name="rc68">The rc68.</param>
        public void SelectRc68(GUIRC68 RC68)
        {
            // Does nothing without a remote engine. A null RC68, or one with no graphic, leaves
            // item null, so the selection is only cleared.
            if (TxnEngineRC68Remote != null)
            {
                TxnEngineRC68Remote.ClearCurrentSelection();

                GUIGTL item = null;

                if (RC68 != null)
                {
                    Graphic graffy = FindGraphic(RC68);
                    if (graffy != null)
                        item = graffy.Tag as GUIGTL;
                }

                UpdateCanvasSelection(null, item, null, false);
                UpdateGraphicStateOnCanvas(true);
            }
        }

        /// <summary>
        /// Selects a graphic node and raises corresponding events.
        /// </summary>
        /// <param name="item">current selected item.</param>
        public override void SelectGTL(GUIGTL parentItem, GUIGTL item, System.Windows.Forms.MouseEventArgs mouseArgs, bool bSelectMultiple, bool bNavigate)
        {
            // Stored before the base call so SelectedItem already returns this key while
            // Rc68.SelectGTL raises its click event.
            if ((item != null) && (RC68List != null) && RC68List.ContainsKey(item.Key))
                m_selected = RC68List[item.Key] as GUIRC68;

            if (item != null)
            {
                // Setting SelectedNode raises AfterSelect when the node changes, which also sets
                // m_selected from the node's tag and raises the items-click event.
                TreeNode[] nodes = tvExpansion.Nodes.Find(item.Key.ToString(), false);
                if (nodes.Length > 0)
                    tvExpansion.SelectedNode = nodes[0];
            }

            base.SelectGTL(parentItem, item, mouseArgs, bSelectMultiple, bNavigate);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// base.OnResize is not called, so no base resize handling or Resize event runs; the layout
        /// is set once in RC68Trigger_Load.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
        }

        #endregion

        #region Private Methods

        private void UpdateTriggerList()
        {
            // Rebuilt from scratch each time, so keys taken out of the list also drop off the
            // tree. Clearing selects the nodes after the selected one in turn, so the rebuild
            // raises no selection, and the selected key's node is selected again at the end.
            tvExpansion.AfterSelect -= new TreeViewEventHandler(this.tvExpansion_AfterSelect);
            tvExpansion.Nodes.Clear();
            tvExpansion.SuspendLayout();

            if (RC68List != null)
            {
                foreach (KeyValuePair<UInt32, GUIBase> kvp in RC68List)
                {
                    GUIRC68 RC68 = kvp.Value as GUIRC68;
                    if (RC68 != null)
                    {
                        // Key and text are both the RealCode, and the Tag holds the GUIRC68 that
                        // AfterSelect reads back. Entries that are not GUIRC68 get no node.
                        TreeNode node = tvExpansion.Nodes.Add(RC68.RealCode.ToString(), RC68.RealCode.ToString());
                        node.Tag = kvp.Value;
                    }
                }
            }

            tvExpansion.ResumeLayout();
            // Selects each node that matches, so the last match stays selected.
            if (m_selected != null)
                foreach (TreeNode node in tvExpansion.Nodes.Find(m_selected.RealCode.ToString(), false))
                    tvExpansion.SelectedNode = node;
            tvExpansion.AfterSelect += new TreeViewEventHandler(this.tvExpansion_AfterSelect);
        }

        /// <summary>
        /// Called when the control is first loaded.
        /// </summary>
        private void RC68Trigger_Load(object sender, System.EventArgs e)
        {
            // Uses the canvas width from before its client size is reset below; with the designer
            // sizes, 178 + 80 + 5 = 263.
            this.Width = Canvas.Width + tvExpansion.Width + 5;

            Canvas.ClientSize = Canvas.OriginalSize;
            // Moves the canvas to the left edge, below the bars.
            Canvas.Location = new System.Drawing.Point(0, BarHeights);

            Point location;
            Point oldLocation = Canvas.Location;
            // Places the tree 5 pixels to the right of the canvas, at the same top. For example, a
            // canvas at X 0 and 178 wide puts the tree at X 183.
            location = new Point(oldLocation.X + Canvas.Width + 5, Canvas.Location.Y);
            tvExpansion.Location = location;
            tvExpansion.Height = Canvas.Height;
        }

        private void tvExpansion_AfterSelect(object sender, TreeViewEventArgs e)
        {
            GUIRC68 button = tvExpansion.SelectedNode.Tag as GUIRC68;
            if (button != null)
            {
                m_selected = button;
                RaiseItemsClickEvent(button, null);
                // Refreshes this node's selected icon from the key's current command state at
                // Tier.
                tvExpansion.SelectedNode.SelectedImageIndex = (button.GetHasCommands(Tier, true) == true) ? 1 : 0;
            }
        }

        #endregion
    }
    #endregion
}
