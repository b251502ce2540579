using System;
using System.Collections.Generic;
using System.ComponentModel;
using telvato.marshal;
using telvato.ManagedEnums;

namespace SelvaRa
{
    public class ProjectOverview : System.Windows.Forms.UserControl
    {
        private BaseUnit.BaseUnitCtrl m_baseUnitCtrl;

        // Variables associated with the drag functionality
        private System.Drawing.Rectangle m_dragBoxFromMouseDown = System.Drawing.Rectangle.Empty;
        /// <summary>
        /// Node under the last left press; null means no drag may start. Cleared on every mouse
        /// down and up.
        /// </summary>
        private ProjectOverviewTreeNode m_draggingNode;

        // Navigation-related members
        private Stack<ProjectOverviewTreeNode> m_navigationStack = new Stack<ProjectOverviewTreeNode>();
        /// <summary>
        /// Set false only when a back navigation has just popped the target node, so the next
        /// selection change does not push the node being left.
        /// </summary>
        private bool m_pushNodeAfterSelection = true;

        public ProjectOverview()
        {
            InitializeComponent();
        }

        // When loading the control, subscribe to events
        private void ProjectOverview_Load(object sender, EventArgs e)
        {
            // Without a BaseUnitCtrl no events are hooked and the tree stays empty, so the
            // property must be set before the control loads.
            if (BaseUnitCtrl != null)
            {
                BaseUnitCtrl.RefreshPageEvent += new BaseUnit.BaseUnitCtrl.PageEventDelegate(BaseUnitCtrl_RefreshPageEvent);
                BaseUnitCtrl.PageChangedEvent += new BaseUnit.BaseUnitCtrl.PageEventDelegate(BaseUnitCtrl_PageChangedEvent);
                IntializeTreeView();
            }
        }

        // Properties

        // A means by which a BaseUnitCtrl can be passed into this control.
        // This assumes that said ctrl is added to the same parent container.
        public BaseUnit.BaseUnitCtrl BaseUnitCtrl
        {
            get
            {
                return m_baseUnitCtrl;
            }

            set
            {
                m_baseUnitCtrl = value;
            }
        }

        // The currently-selected tree node
        private ProjectOverviewTreeNode SelectedNode
        {
            get
            {
                return tvSources.SelectedNode as ProjectOverviewTreeNode;
            }

            set
            {
                tvSources.SelectedNode = value;
            }
        }

        // The home node for the project overview
        public ProjectOverviewTreeNode HomeNode
        {
            get
            {
                ProjectOverviewTreeNode homeNode = null;

                // Null until the tree view is initialized; the home node is always the first root
                // node.
                if (tvSources.Nodes.Count > 0)
                {
                    homeNode = tvSources.Nodes[0] as ProjectOverviewTreeNode;
                }

                return homeNode;
            }
        }

        // End Properties

        // When the base unit ctrl is refreshed, update the tree view
        private void BaseUnitCtrl_RefreshPageEvent(object sender, BaseUnit.BaseUnitCtrl.PageEventArgs args)
        {
            if (args != null)
            {
                tvSources.BeginUpdate();
                // Only the branch whose page matches the refreshed page is rebuilt. HomeNode is
                // not null-checked here, so this relies on the tree having been initialized.
                HomeNode.Populate(args.ParentPage);

                if (SelectedNode != null)
                {
                    SelectedNode.ExpandAll();
                }

                tvSources.EndUpdate();
            }
        }

        // When the base unit ctrl navigates to a different page, reflect that in the tree view
        private void BaseUnitCtrl_PageChangedEvent(object sender, BaseUnit.BaseUnitCtrl.PageEventArgs args)
        {
            ProjectOverviewTreeNode foundNode = null;
            // Read before the null check on args, so a null args throws here.
            GUIGTL GTL = args.ParentGTL;

            if ((HomeNode != null) && (SelectedNode != null))
            {
                if (GTL != null)
                {
                    // If we're navigating backwards in a page, do the following logic:
                    if ((GTL.NavigationType == NavigationType.NAVIGATION_TYPE_BACK) && (m_navigationStack.Count > 0))
                    {
                        // Back navigation is matched against the last node pushed; if the page
                        // differs, the normal search below is used and the stack is left as is.
                        ProjectOverviewTreeNode nodeToCheck = m_navigationStack.Peek();

                        // If the node we just navigated back to is the top of the stack, then move to it and pop it off the stack
                        if ((nodeToCheck != null) && nodeToCheck.Page.Equals(args.ParentPage))
                        {
                            foundNode = m_navigationStack.Pop();

                            // We don't want the "BeforeItemSelected" event to push the parent onto the stack, as that would interfere
                            // with the current traversal/nav functionality
                            m_pushNodeAfterSelection = false;
                        }
                    }

                    // If we haven't already found the node, find it the slow way
                    if (foundNode == null)
                    {
                        // Search the children of the current node first, then the home node's
                        // children. FindNode looks only one level deep, so deeper pages are not
                        // found from here.
                        if ((foundNode = SelectedNode.FindNode(GTL)) == null)
                        {
                            foundNode = HomeNode.FindNode(GTL);
                        }
                    }
                }
                else
                {
                    // If there is no GTL, then the page is presumed to be a home page
                    // of a source.
                    if (HomeNode.Page.Equals(args.ParentPage))
                    {
                        foundNode = HomeNode;
                    }
                }
            }

            // If we found a node, and it isn't already selected, select it
            if ((foundNode != null) && (foundNode != SelectedNode))
            {
                SelectedNode = foundNode;
            }
        }

        // This method initializes the tree view with pages.  Really, this method only
        // needs to be called once per instance of the class, though it can be easily repeated.
        private void IntializeTreeView()
        {
            tvSources.BeginUpdate();
            // Clearing first lets this method run again without leaving a duplicate home node.
            tvSources.Nodes.Clear();

            // Add the home node, for the home page with the universal page's GTLs. The
            // "Populate" method needs to be called to fill in the HomeNode.
            ProjectOverviewTreeNode homeNode = new ProjectOverviewTreeNode(BaseUnitCtrl.ClientEngine.TxnEngine.HomePage, BaseUnitCtrl.UniversalPage);
            tvSources.Nodes.Add(homeNode);
            homeNode.Populate();

            // Select the home node and expand all of its children
            SelectedNode = homeNode;
            homeNode.ExpandAll();

            tvSources.EndUpdate();
        }

        private void tvSources_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_draggingNode = null;

            // Look for the left button alone
            if ((e != null) && (e.Button == System.Windows.Forms.MouseButtons.Left) && (e.Clicks == 1))
            {
                ProjectOverviewTreeNode nodeAtPoint = tvSources.GetNodeAt(e.X, e.Y) as ProjectOverviewTreeNode;

                // Start a drag only if the node at the click point, isn't
                // the home node, and contains a valid page
                if ((nodeAtPoint != null) && (nodeAtPoint != HomeNode) && (nodeAtPoint.Page != null))
                {
                    m_draggingNode = nodeAtPoint;

                    // Setup a rectangle around the mouse cursor that allows for a drag operation
                    System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
                    // Box of DragSize centered on the press point; for a 4x4 drag size and a press
                    // at (100, 50) it spans (98, 48) to (102, 52). The drag starts only once the
                    // cursor leaves it.
                    m_dragBoxFromMouseDown = new System.Drawing.Rectangle(new System.Drawing.Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                }
            }
        }

        private void tvSources_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((m_draggingNode != null) &&
                (e.Button == System.Windows.Forms.MouseButtons.Left) &&
                (!m_dragBoxFromMouseDown.IsEmpty) &&
                (!m_dragBoxFromMouseDown.Contains(e.X, e.Y)))
            {
                // Start a drag drop operation, which continues only if the MouseUp event occurs
                this.tvSources.DoDragDrop(m_draggingNode.Page, System.Windows.Forms.DragDropEffects.Copy);
            }
        }

        // Handle MouseUp events
        private void tvSources_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_draggingNode = null;
            // Resetting the box to empty blocks MouseMove from starting a drag after release.
            m_dragBoxFromMouseDown = System.Drawing.Rectangle.Empty;

            // Get the node at the mouse position
            ProjectOverviewTreeNode nodeAtPoint = tvSources.GetNodeAt(e.X, e.Y) as ProjectOverviewTreeNode;

            if (nodeAtPoint != null)
            {
                // Any button selects the node under the cursor, which fires BeforeSelect and
                // AfterSelect and may open that page.
                SelectedNode = nodeAtPoint;

                // Support for edit via right mouse click
                if ((nodeAtPoint != HomeNode) && (e.Button == System.Windows.Forms.MouseButtons.Right))
                {
                    // Label editing is on only while a right-click edit runs and is switched off
                    // again in AfterLabelEdit.
                    tvSources.LabelEdit = true;
                    nodeAtPoint.BeginEdit();
                }
            }
        }

        // When editing completed, update the node/page name
        private void tvSources_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            // The typed text is never applied directly; the rename goes to the page and GTL, whose
            // name-changed events rebuild the node text with its id suffix.
            e.CancelEdit = true;

            tvSources.LabelEdit = false;

            // An empty or canceled label (null) leaves the names unchanged.
            if ((e != null) && (e.Label != null) && (e.Label.Length > 0))
            {
                ProjectOverviewTreeNode treeNode = e.Node as ProjectOverviewTreeNode;

                if (treeNode != null)
                {
                    treeNode.Page.Name = e.Label;

                    if (treeNode.GTL != null)
                    {
                        treeNode.GTL.Name = e.Label;
                    }
                }
            }
        }

        // Handle recording the backwards-traversal sequence
        private void tvSources_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // If no node is selected, pushing it onto the stack is silly.
            if ((e != null) && SelectedNode != null)
            {
                if (m_pushNodeAfterSelection)
                {
                    m_navigationStack.Push(SelectedNode);
                }

                // The suppression flag covers one selection only; it is reset even when nothing
                // was pushed.
                m_pushNodeAfterSelection = true;
            }
        }

        private void tvSources_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if ((e != null) && (e.Node != null) && (BaseUnitCtrl != null))
            {
                ProjectOverviewTreeNode node = e.Node as ProjectOverviewTreeNode;

                if (node != null)
                {
                    // Only the home node has a home page, so this branch runs for the root alone.
                    bool isHomePage = node.IsHomePage;

                    // If the node represents an Admin Page... (home page) ...
                    if (isHomePage)
                    {
                        // Verify that we're not opening the same page...
                        if (!node.Page.Equals(BaseUnitCtrl.CurrentPage))
                        {
                            // Opening only a different page keeps selections that came from the
                            // editor's own navigation from reopening the page.
                            BaseUnitCtrl.GotoHomePage();
                        }
                    }
                    else
                    {
                        // If we're opening a different page than the one currently open...
                        if (!GUIPage.Equals(node.Page, BaseUnitCtrl.CurrentPage) ||
                            !GUISource.Equals(node.ParentSource, BaseUnitCtrl.CurrentSource))
                        {
                            // Select the page
                            BaseUnitCtrl.SelectGTL(node.ParentSource, node.GTL, null, false, true);
                        }
                    }
                }
            }
        }

        // Owner draw the tree-view to support backcolor changes for selection items
        private void tvSources_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
        {
            // Unselected nodes keep default drawing; only the selected node is painted with
            // highlight colors so it stands out even when the tree lacks focus.
            e.DrawDefault = true;

            // Check if the node is selected
            // TreeNodeStates is a [Flags] enum, so usage must be treated carefully...
            if ((e.State & System.Windows.Forms.TreeNodeStates.Selected) != 0)
            {
                e.DrawDefault = false;

                // Draw the background, get the text and see how big it is
                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Highlight);
                e.Graphics.FillRectangle(brush, e.Node.Bounds);

                // For some reason, if the NodeFont is null, the TreeView.Font is used instead...
                System.Drawing.Font font;

                if (e.Node.NodeFont == null)
                {
                    font = e.Node.TreeView.Font;
                }
                else
                {
                    font = e.Node.NodeFont;
                }

                System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.HighlightText);
                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                format.Alignment = System.Drawing.StringAlignment.Center;
                format.LineAlignment = System.Drawing.StringAlignment.Center;
                // The node bounds are widened by 2 pixels on each side so the centered text is not
                // clipped.
                e.Graphics.DrawString(e.Node.Text, font, textBrush, System.Drawing.Rectangle.Inflate(e.Node.Bounds, 2, 0), format);
            }
        }

        // Don't let a user modify labels on the home node
        private void tvSources_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            // Guards against label edits on the home node started by any path, not only the
            // right-click path.
            e.CancelEdit = (e.Node == HomeNode);
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Drops the reference to the editor control; the page event handlers subscribed at
                // load are not removed here.
                m_baseUnitCtrl = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvSources = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // tvSources
            // 
            this.tvSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvSources.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvSources.HideSelection = false;
            this.tvSources.LabelEdit = false;
            this.tvSources.Location = new System.Drawing.Point(0, 0);
            this.tvSources.Name = "tvSources";
            this.tvSources.Size = new System.Drawing.Size(150, 239);
            this.tvSources.TabIndex = 0;
            this.tvSources.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvSources_DrawNode);
            this.tvSources.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvSources_AfterLabelEdit);
            this.tvSources.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSources_AfterSelect);
            this.tvSources.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvSources_MouseUp);
            this.tvSources.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvSources_MouseMove);
            this.tvSources.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvSources_BeforeLabelEdit);
            this.tvSources.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvSources_MouseDown);
            this.tvSources.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvSources_BeforeSelect);
            // 
            // ProjectOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvSources);
            this.Name = "ProjectOverview";
            this.Size = new System.Drawing.Size(150, 239);
            this.Load += new System.EventHandler(this.ProjectOverview_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView tvSources;
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
