using System;
using System.Collections.Generic;
using System.Windows.Forms;
using telvato.marshal;
using System.Linq;

namespace SelvaRa
{
    public class ProjectOverviewTreeNode : System.Windows.Forms.TreeNode
    {
        // Members
        private GUIPage m_homePage;
        private GUIPage m_universalPage;
        private GUIGTL m_GTL;
        private GUIGTL m_source;

        #region Properties

        // The parent source that this node descends from
        public GUIGTL ParentSource
        {
            get
            {
                return m_source;
            }

            set
            {
                m_source = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Home node constructor: carries the home page, whose children it lists with the universal
        /// page's, and no GTL or source, which is what makes IsHomePage true.
        /// </summary>
        public ProjectOverviewTreeNode(GUIPage homePage, GUIPage universalPage) : base("Home")
        {
            m_homePage = homePage;
            m_universalPage = universalPage;
        }

        /// <summary>
        /// Child node constructor: source is the nearest source GTL above, or this GTL if it is a
        /// source.
        /// </summary>
        public ProjectOverviewTreeNode(string text, GUIGTL GTL, GUIGTL source) : base(text)
        {
            m_GTL = GTL;
            m_source = source;
        }

        #endregion

        #region Public Methods

        // The GTL represents the node
        public GUIGTL GTL
        {
            get
            {
                return m_GTL;
            }
        }

        // Find a tree node as defined by a GTL (GUIGTL)
        public ProjectOverviewTreeNode FindNode(GUIGTL GTL)
        {
            ProjectOverviewTreeNode foundNode = null;

            foreach (ProjectOverviewTreeNode node in Nodes)
            {
                // Compares by GUIBase.Equals so a null GTL matches only a child whose GTL is null.
                // Returns the first match or null.
                if (GUIBase.Equals(node.GTL, GTL))
                {
                    foundNode = node;
                    break;
                }
            }

            return foundNode;
        }

        // Get the page, regardless of whether the node represents a source
        // (page), or a page in said source
        public GUIPage Page
        {
            get
            {
                GUIPage page = null;

                // The home page takes precedence; a node with neither a home page nor a GTL has a
                // null page.
                if (m_homePage != null)
                {
                    page = m_homePage;
                }
                else if (m_GTL != null)
                {
                    page = m_GTL.Page;
                }

                return page;
            }
        }

        // Only the home node has a home page.
        // Other Source Objects will have GTLs with valid pages, but not
        // home pages.
        public bool IsHomePage
        {
            get
            {
                return m_homePage != null;
            }
        }
        #endregion

        #region Private methods

        // Determines the text that should be displayed for a tree node
        // based on its GTL
        private static string GetNodeText(GUIGTL GTL, bool isParentHomePage)
        {
            string text = string.Empty;

            if ((GTL != null) && (GTL.Page != null))
            {
                if (isParentHomePage)
                {
                    // GTL's should be named, but we rely on the page name here, too
                    // to accommodate source GTLs
                    text = GTL.Name + " (" + GTL.Page.ObjId.ToString() + ")";
                }
                else
                {
                    text = GTL.Page.Name + " (" + GTL.Page.ObjId.ToString() + ")";
                }
            }

            return text;
        }

        private ProjectOverviewTreeNode ParentNode
        {
            get
            {
                return Parent as ProjectOverviewTreeNode;
            }
        }

        /// <summary>
        /// Walks up the ancestors comparing pages; used so a page that contains one of its
        /// ancestors does not recurse without end.
        /// </summary>
        private bool IsPageInBranch(ProjectOverviewTreeNode parentNode, GUIPage page)
        {
            bool pageInBranch = false;

            if (parentNode != null)
            {
                if (parentNode.Page.Equals(page))
                {
                    pageInBranch = true;
                }
                else
                {
                    pageInBranch = IsPageInBranch(parentNode.ParentNode, page);
                }
            }

            return pageInBranch;
        }

        #endregion

        #region Populating/Traversal metohods
        // If a particular page is found in this node, then re-populate the node
        // This operation assumes that the parent node is always populated
        // with children.
        // 
        // The page is important for this method.  When a source object is saved,
        // it generates new GTLs, but the page remains the same.
        public void Populate(GUIPage page)
        {
            if (page != null)
            {
                // Page is not null-checked; a node with no page throws here. A match rebuilds this
                // node and stops descending into its children.
                if (Page.Equals(page) || page.Equals(m_universalPage))
                {
                    Populate();
                    return;
                }
                else
                {
                    // Iterate through children to see if the page we're looking
                    // to repopulate is in this node's children
                    foreach (ProjectOverviewTreeNode childNode in Nodes)
                    {
                        childNode.Populate(page);
                    }
                }
            }
        }

        // This method repopulates a tree node.
        // NOTE:  The GTL page of a node can be replaced/changed such as when
        // the "Save" function is called for a source object.  So it's important
        // to base the population of child nodes on the page rather than the GTL
        // (because the GTL in that case will have been deleted!)
        public void Populate()
        {
            if (Page != null)
            {
                // A page already present among the ancestors is left as a leaf, which stops cycles
                // in the page graph.
                if (!IsPageInBranch(ParentNode, Page))
                {
                    // Old children are discarded; their name-changed handlers stay subscribed to
                    // their GTLs or pages.
                    Nodes.Clear();

                    List<GUIGTL> GTLs = Page.GTLViews;
                    if (m_universalPage != null)
                        GTLs = m_universalPage.GTLViews.Concat(GTLs).ToList();

                    if ((GTLs != null) && (GTLs.Count > 0))
                    {
                        // Keep only the GTLs that have a page
                        List<GUIGTL> GTLsWithPages = new List<GUIGTL>();

                        foreach (GUIGTL GTL in GTLs)
                        {
                            // GTLs without a page are skipped, so CreateChildNode never returns
                            // null here.
                            if (GTL.Page != null)
                            {
                                GTLsWithPages.Add(GTL);
                            }
                        }

                        if ((GTLsWithPages != null) && (GTLsWithPages.Count > 0))
                        {
                            List<ProjectOverviewTreeNode> childTreeNodes = GTLsWithPages.ConvertAll<ProjectOverviewTreeNode>(CreateChildNode);
                            // Children are added to the tree before populating them, because the
                            // ancestor check and AddEvents need ParentNode set.
                            Nodes.AddRange(childTreeNodes.ToArray());

                            // Populate children
                            childTreeNodes.ForEach(
                                delegate(ProjectOverviewTreeNode node)
                                {
                                    node.Populate();
                                }
                            );

                            // Add name-changed events (needs to happen post-page assignment, obviously...)
                            childTreeNodes.ForEach(
                                delegate(ProjectOverviewTreeNode node)
                                {
                                    node.AddEvents();
                                }
                            );
                        }
                    }
                }
            }
        }

        // Add any events that need to be addressed for the node
        private void AddEvents()
        {
            // Add events for each GTL
            if (ParentNode != null)
            {
                // Home-page nodes names are based on GTL names, but source objects are based
                // on source page (source-object refresh breaks the GTL, so absolutely need to
                // this for source object update)
                if (ParentNode.IsHomePage && (GTL != null))
                {
                    // Home node children follow the GTL name; deeper nodes follow the page name,
                    // since saving a source replaces its GTLs while the page remains.
                    GTL.OnNameChanged += new EventHandler(Item_NameChangedEvent);
                }
                else if (Page != null)
                {
                    Page.OnNameChanged += new EventHandler(Item_NameChangedEvent);
                }
            }
        }

        // When a GTL or source page name is changed, update the node text.
        private void Item_NameChangedEvent(Object sender, EventArgs e)
        {
            if (ParentNode != null)
            {
                // Recomputes the text the same way CreateChildNode did, so labels stay consistent
                // after a rename.
                Text = GetNodeText(GTL, ParentNode.IsHomePage);
            }
        }

        // Create tree nodes specific to a particular GUIGTL
        private ProjectOverviewTreeNode CreateChildNode(GUIGTL GTL)
        {
            ProjectOverviewTreeNode node = null;

            if ((GTL != null) && (GTL.Page != null))
            {
                // Source is inherited from this node unless the GTL is itself a source, so each
                // node knows the source that it opens within.
                GUIGTL source = ParentSource;

                if (GTL.IsSource)
                {
                    source = GTL;
                }

                node = new ProjectOverviewTreeNode(GetNodeText(GTL, this.IsHomePage), GTL, source);
            }

            return node;
        }
        #endregion
    }
}
