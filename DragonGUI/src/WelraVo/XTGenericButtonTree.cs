/*
 * Shows the transaction engine's generic buttons as a flat list in a tree view, with a tick icon
 * (image 1) on buttons whose GetHasCommands(1, true) is true and a blank icon (image 0) otherwise.
 * Initialize hands over the engine and subscribes to its events. The first GTL display update
 * builds the nodes, and later updates refresh them by looking up each node by its key, which is
 * the button's ToString text. Selecting a node or focusing the tree raises ItemsClickEvent with
 * the selected button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace WelraVo
{
    public partial class XTGenericButtonTree : UserControl
    {
        private telvato.CDETxnEngineMrc88m TxnEngine;

        public event GUICommon.ItemsClickDelegate ItemsClickEvent;

        public XTGenericButtonTree() { InitializeComponent();  }

        /// <summary>
        /// The tree fills the whole control, so the menu is forwarded to it to appear on
        /// right-clicks over nodes.
        /// </summary>
        public override ContextMenu ContextMenu
        {
            get { return tvButtonID.ContextMenu; }
            set { tvButtonID.ContextMenu = value; }
        }
        /// <summary>
        /// Null when no node is selected or when the node's Tag is not a generic button.
        /// </summary>
        public telvato.marshal.GUIGenericButton SelectedItem
        {
            get
            {
                telvato.marshal.GUIGenericButton button = null;
                TreeNode node = tvButtonID.SelectedNode;
                if (node != null)  button = node.Tag as telvato.marshal.GUIGenericButton;
                return button;
            }
        }

        /// <summary>
        /// Selects the node under the pointer for any mouse button, so a right-click selects before
        /// the menu opens; clicking empty space clears the selection because GetNodeAt returns
        /// null.
        /// </summary>
        private void tvButtonID_MouseDown(object sender, MouseEventArgs e)
        {
		    tvButtonID.SelectedNode = tvButtonID.GetNodeAt(e.X, e.Y);
            base.OnMouseDown(e);
        }

        public void UpdateMacroSymbol(telvato.marshal.GUIBase item)
        {
            telvato.marshal.GUIGenericButton genericButton = item as telvato.marshal.GUIGenericButton;
            if ( genericButton != null )
            {
                // Searches all levels by key, and only the first match is updated; items that are
                // not generic buttons are ignored.
                TreeNode[] tns = tvButtonID.Nodes.Find(genericButton.ToString(), true);
                if ( tns != null && tns.Length > 0 )
                {
                    tns[0].ImageIndex = genericButton.GetHasCommands(1, true) ? 1 : 0;
                    tns[0].SelectedImageIndex = tns[0].ImageIndex;
                }
            }
        }

        public void Initialize(telvato.CDETxnEngineMrc88m engine)
        {
            TxnEngine = engine;
            if (TxnEngine != null)
            {
                // Each call adds another pair of handlers, and a null engine leaves the tree
                // unfilled.
                TxnEngine.OnUpdateGTLDisplay += new telvato.UpdateGTLsDisplayHandler(TxnEngine_OnUpdateGTLDisplay);
                TxnEngine.OnDisplayMacro += new telvato.DisplayMacroHandler(TxnEngine_OnDisplayMacro);
            }
        }

        private void TxnEngine_OnDisplayMacro(ArrayList commands)
        {
            telvato.marshal.GUIGenericButton button = SelectedItem;
            // Only the selected-state image changes here; ImageIndex keeps its previous value.
            if (button != null)  tvButtonID.SelectedNode.SelectedImageIndex = button.GetHasCommands(1, true) ? 1 : 0;
        }

        private void TxnEngine_OnUpdateGTLDisplay(object sender, telvato.UpdateGTLDisplayArgs args)
        {
            List<telvato.marshal.GUIGenericButton> buttons = TxnEngine.GetGenericButtons();
            // Nodes are created only while the tree is empty, so later updates never add or remove
            // nodes and a button missing from the first list gets no node.
            if (tvButtonID.Nodes.Count == 0)
            {
                tvButtonID.SuspendLayout();
                tvButtonID.Nodes.Clear();
                foreach (telvato.marshal.GUIGenericButton button in buttons)
                {
                    // Key and text both come from ToString, which the Find lookups depend on.
                    TreeNode node = tvButtonID.Nodes.Add(button.ToString(), button.ToString());
                    node.Tag = button;
                    node.ImageIndex = button.GetHasCommands(1, true) ? 1 : 0;
                    node.SelectedImageIndex = node.ImageIndex;
                }
                tvButtonID.ResumeLayout();
            }
            else
            {
                foreach (telvato.marshal.GUIGenericButton button in buttons)
                {
                    TreeNode[] tns = tvButtonID.Nodes.Find(button.ToString(), true);
                    if (tns != null && tns.Length > 0)
                    {
                        // Rebinds Tag to the engine's current button object so SelectedItem
                        // returns it.
                        tns[0].Tag = button;
                        tns[0].ImageIndex = button.GetHasCommands(1, true) ? 1 : 0;
                        tns[0].SelectedImageIndex = tns[0].ImageIndex;
                    }
                }
            }
        }

        private void tvButtonID_GotFocus(object sender, EventArgs e) { UpdateSelectedItem(); }
        private void UpdateSelectedItem()
        {
            // Nothing is raised without subscribers, without a selection, or when the Tag is not a
            // button.
            if (ItemsClickEvent != null && tvButtonID.SelectedNode != null)
            {
                telvato.marshal.GUIGenericButton button = tvButtonID.SelectedNode.Tag as telvato.marshal.GUIGenericButton;
                if (button != null)
                {
                    List<telvato.marshal.GUIBase> items = new List<telvato.marshal.GUIBase>();
                    items.Add(SelectedItem);
                    ItemsClickEvent(this, new GUICommon.ItemClickEventArgs(items, typeof(telvato.marshal.GUIGenericButton), null));
                    tvButtonID.SelectedNode.SelectedImageIndex = button.GetHasCommands(1, true) ? 1 : 0;
                }
            }
        }
        /// <summary>
        /// Both AfterSelect and GotFocus lead here, so refocusing the tree raises the event again
        /// for the same selection.
        /// </summary>
        private void tvButtonID_AfterSelect(object sender, TreeViewEventArgs e) { UpdateSelectedItem(); }
    } 
}
