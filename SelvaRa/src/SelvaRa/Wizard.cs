/*
 * Hosts a series of WizardPage panels in a user control made of a header, a fill area and a footer
 * of buttons. The pages live in a WizardPageCollection linked back to the wizard. A page is added
 * to the inner panel only when ShowPage first shows it; ShowPage also hides the other pages and
 * then calls UpdateData. UpdateData copies the selected page's button and header settings onto the
 * shared controls and lays out the footer again. Back and Next go through Navigate, which lets
 * WizardPageChanging replace the target before ShowPage and then raises WizardPageChanged. Finish
 * and Cancel only raise their events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaRa
{
    /// <summary>
    /// A wizard: a header with the page's title and description, the inner page area holding the
    /// pages, and a footer with the Back, Next, Finish, Cancel and Help buttons.
    /// </summary>
    public class Wizard : UserControl
    {
        public enum NavigationType
        {
            Next,
            Back
        }

        public enum eWizardFormAcceptButton
        {
            FinishAndNext
        }

        public enum eWizardFormCancelButton
        {
            Cancel
        }

        /// <summary>
        /// prePage is the page just left; by the time this is raised, SelectedPage already returns
        /// the new page.
        /// </summary>
        public delegate void PageChangedEventHandler(WizardPage prePage, NavigationType type);
        /// <summary>
        /// Handlers may change nextPage by ref to skip or redirect a step. Setting it to null, or
        /// to prePage, leaves the wizard where it is.
        /// </summary>
        public delegate void PageChangingEventHandler(WizardPage prePage, ref WizardPage nextPage, NavigationType type);

        public event PageChangedEventHandler WizardPageChanged;
        public event PageChangingEventHandler WizardPageChanging;
        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler CancelButtonClick;

        private const int DefaultButtonWidth = 75;
        private const int DefaultButtonHeight = 23;

        /// <summary>
        /// The constructor calls SetParent to link this collection back to the wizard.
        /// </summary>
        private readonly WizardPageCollection m_pages = new WizardPageCollection();
        private readonly Panel m_header = new Panel();
        private readonly Label m_title = new Label();
        private readonly Label m_description = new Label();
        private readonly PictureBox m_headerImage = new PictureBox();
        private readonly Panel m_innerPage = new Panel();
        private readonly Panel m_footer = new Panel();
        private readonly Button m_back = new Button();
        private readonly Button m_next = new Button();
        private readonly Button m_finish = new Button();
        private readonly Button m_cancel = new Button();
        private readonly Button m_help = new Button();
        /// <summary>
        /// May be null, or a page removed from the collection; the SelectedPage getter replaces it
        /// with the first page in either case.
        /// </summary>
        private WizardPage m_selected;
        /// <summary>
        /// Combined with each page's own HelpButtonVisible: Help shows only when both are true.
        /// </summary>
        private bool m_helpButtonVisible = true;
        private int m_buttonHeight;
        private int m_footerHeight;
        private int m_headerHeight;

        public Wizard()
        {
            m_pages.SetParent(this);
            m_title.Font = new Font(Font, FontStyle.Bold);
            m_title.SetBounds(10, 6, 400, 18);
            m_description.SetBounds(20, 26, 400, 30);
            m_headerImage.Dock = DockStyle.Right;
            m_headerImage.SizeMode = PictureBoxSizeMode.CenterImage;
            m_header.Controls.AddRange(new Control[] { m_headerImage, m_title, m_description });
            m_header.Dock = DockStyle.Top;
            m_innerPage.Dock = DockStyle.Fill;
            m_footer.Dock = DockStyle.Bottom;
            m_back.Text = "< Back";
            m_next.Text = "Next >";
            m_finish.Text = "Finish";
            m_cancel.Text = "Cancel";
            m_help.Text = "Help";
            // Back and Next change the page; Finish and Cancel only raise events, so closing the
            // form is up to their handlers.
            m_back.Click += delegate { Navigate(NavigationType.Back); };
            m_next.Click += delegate { Navigate(NavigationType.Next); };
            m_finish.Click += delegate { Raise(FinishButtonClick); };
            m_cancel.Click += delegate { Raise(CancelButtonClick); };
            m_footer.Controls.AddRange(new Control[] { m_help, m_back, m_next, m_finish, m_cancel });
            // Every footer layout, such as a resize, places the buttons again so they stay aligned
            // to the right.
            m_footer.Layout += delegate { LayoutButtons(); };
            // Docking is applied from the last control added back to the first: the header takes
            // the top and the footer the bottom, then the inner page fills what is left.
            Controls.Add(m_innerPage);
            Controls.Add(m_footer);
            Controls.Add(m_header);
            // Zero picks the defaults: a 60-pixel header, a 46-pixel footer and 23-pixel buttons.
            // ButtonHeight runs after the buttons are in the footer, so each of them gets the
            // height.
            HeaderHeight = 0;
            FooterHeight = 0;
            ButtonHeight = 0;
        }

        #region Properties

        public WizardPageCollection WizardPages { get { return m_pages; } }
        public Panel Header { get { return m_header; } }
        public Panel InnerPage { get { return m_innerPage; } }

        /// <summary>
        /// The page shown. Until one is chosen, the first page of the collection.
        /// </summary>
        public WizardPage SelectedPage
        {
            get
            {
                // Falls back to the first page when no page is chosen or the chosen one is no
                // longer in the collection. ShowPage then changes visibility and parenting and
                // calls UpdateData, even though this is only a getter.
                if ((m_selected == null || !m_pages.Contains(m_selected)) && m_pages.Count > 0)
                {
                    ShowPage(m_pages[0]);
                }
                return m_selected;
            }
        }

        /// <summary>
        /// An index outside the pages added so far is ignored.
        /// </summary>
        public int SelectedPageIndex
        {
            // Reading this can show the first page, through SelectedPage.
            get { return m_pages.IndexOf(SelectedPage); }
            set
            {
                WizardPage page = m_pages[value];
                if (page != null)
                {
                    ShowPage(page);
                }
            }
        }

        public string BackButtonText
        {
            get { return m_back.Text; }
            set { m_back.Text = value ?? "< Back"; }
        }
        public string NextButtonText
        {
            get { return m_next.Text; }
            set { m_next.Text = value ?? "Next >"; }
        }
        public string FinishButtonText
        {
            get { return m_finish.Text; }
            set { m_finish.Text = value ?? "Finish"; }
        }
        public string CancelButtonText
        {
            get { return m_cancel.Text; }
            set { m_cancel.Text = value ?? "Cancel"; }
        }
        public string HelpButtonText
        {
            get { return m_help.Text; }
            set { m_help.Text = value ?? "Help"; }
        }

        public int BackButtonWidth
        {
            get { return m_back.Width; }
            // Zero or a negative width resets the button to 75; the other width setters below do
            // the same.
            set { m_back.Width = value > 0 ? value : DefaultButtonWidth; }
        }
        public int NextButtonWidth
        {
            get { return m_next.Width; }
            set { m_next.Width = value > 0 ? value : DefaultButtonWidth; }
        }
        public int FinishButtonWidth
        {
            get { return m_finish.Width; }
            set { m_finish.Width = value > 0 ? value : DefaultButtonWidth; }
        }
        public int CancelButtonWidth
        {
            get { return m_cancel.Width; }
            set { m_cancel.Width = value > 0 ? value : DefaultButtonWidth; }
        }
        public int HelpButtonWidth
        {
            get { return m_help.Width; }
            set { m_help.Width = value > 0 ? value : DefaultButtonWidth; }
        }

        public int BackButtonTabIndex
        {
            get { return m_back.TabIndex; }
            set { m_back.TabIndex = value; }
        }
        public int NextButtonTabIndex
        {
            get { return m_next.TabIndex; }
            set { m_next.TabIndex = value; }
        }
        public int FinishButtonTabIndex
        {
            get { return m_finish.TabIndex; }
            set { m_finish.TabIndex = value; }
        }
        public int CancelButtonTabIndex
        {
            get { return m_cancel.TabIndex; }
            set { m_cancel.TabIndex = value; }
        }
        public int HelpButtonTabIndex
        {
            get { return m_help.TabIndex; }
            set { m_help.TabIndex = value; }
        }

        public bool BackButtonTabStop
        {
            get { return m_back.TabStop; }
            set { m_back.TabStop = value; }
        }
        public bool NextButtonTabStop
        {
            get { return m_next.TabStop; }
            set { m_next.TabStop = value; }
        }
        public bool FinishButtonTabStop
        {
            get { return m_finish.TabStop; }
            set { m_finish.TabStop = value; }
        }
        public bool CancelButtonTabStop
        {
            get { return m_cancel.TabStop; }
            set { m_cancel.TabStop = value; }
        }
        public bool HelpButtonTabStop
        {
            get { return m_help.TabStop; }
            set { m_help.TabStop = value; }
        }

        public bool BackButtonCausesValidation
        {
            get { return m_back.CausesValidation; }
            set { m_back.CausesValidation = value; }
        }
        public bool NextButtonCausesValidation
        {
            get { return m_next.CausesValidation; }
            set { m_next.CausesValidation = value; }
        }
        public bool FinishButtonCausesValidation
        {
            get { return m_finish.CausesValidation; }
            set { m_finish.CausesValidation = value; }
        }
        public bool CancelButtonCausesValidation
        {
            get { return m_cancel.CausesValidation; }
            set { m_cancel.CausesValidation = value; }
        }
        public bool HelpButtonCausesValidation
        {
            get { return m_help.CausesValidation; }
            set { m_help.CausesValidation = value; }
        }

        public bool HelpButtonVisible
        {
            get { return m_helpButtonVisible; }
            // Applied at once, so the Help button changes without waiting for a page change.
            set { m_helpButtonVisible = value; UpdateData(); }
        }
        /// <summary>
        /// Shows Finish on every page, not only where the page enables it.
        /// </summary>
        public bool FinishButtonAlwaysVisible { get; set; }
        public bool PageChangeDisableButtons { get; set; }
        public bool PageChangeWaitCursor { get; set; }
        public eWizardFormAcceptButton FormAcceptButton { get; set; }
        public eWizardFormCancelButton FormCancelButton { get; set; }

        public FlatStyle ButtonFlatStyle
        {
            get { return m_back.FlatStyle; }
            set
            {
                // Sets every footer control, and all of them are buttons; the getter reports only
                // the Back button's style.
                foreach (Control button in m_footer.Controls)
                {
                    ((Button)button).FlatStyle = value;
                }
            }
        }

        /// <summary>
        /// Heights of 0 take the defaults.
        /// </summary>
        public int ButtonHeight
        {
            get { return m_buttonHeight; }
            set
            {
                // For example, 0 gives 23. The stored value is what LayoutButtons uses to centre
                // the buttons vertically.
                m_buttonHeight = value > 0 ? value : DefaultButtonHeight;
                foreach (Control button in m_footer.Controls)
                {
                    button.Height = m_buttonHeight;
                }
            }
        }

        public int FooterHeight
        {
            get { return m_footerHeight; }
            // Zero or a negative value falls back to 46 pixels.
            set { m_footerHeight = value > 0 ? value : 46; m_footer.Height = m_footerHeight; }
        }

        public int HeaderHeight
        {
            get { return m_headerHeight; }
            // Zero or a negative value falls back to 60 pixels.
            set { m_headerHeight = value > 0 ? value : 60; m_header.Height = m_headerHeight; }
        }

        public int HeaderTitleIndent
        {
            get { return m_title.Left; }
            // Zero or a negative value puts the title back at its initial left of 10.
            set { m_title.Left = value > 0 ? value : 10; }
        }
        public int HeaderDescriptionIndent
        {
            get { return m_description.Left; }
            set { m_description.Left = value > 0 ? value : 20; }
        }
        public Image HeaderImage
        {
            get { return m_headerImage.Image; }
            set { m_headerImage.Image = value; }
        }
        public Size HeaderImageSize
        {
            get { return m_headerImage.Size; }
            set { m_headerImage.Size = value; }
        }
        public bool HeaderImageVisible
        {
            get { return m_headerImage.Visible; }
            set { m_headerImage.Visible = value; }
        }

        #endregion

        /// <summary>
        /// Sets the buttons and the header from the selected page's states.
        /// </summary>
        public void UpdateData()
        {
            WizardPage page = SelectedPage;
            if (page == null)
            {
                return;
            }
            m_back.Enabled = page.BackButtonEnabled;
            m_next.Visible = page.NextButtonVisible;
            m_next.Enabled = page.NextButtonEnabled;
            // Finish shows when FinishButtonAlwaysVisible is set or when the page enables it, so
            // an always-visible Finish can still be disabled.
            m_finish.Visible = FinishButtonAlwaysVisible || page.FinishButtonEnabled;
            m_finish.Enabled = page.FinishButtonEnabled;
            m_help.Visible = m_helpButtonVisible && page.HelpButtonVisible;
            m_help.Enabled = page.HelpButtonEnabled;
            // A non-interior page hides the whole header, and the docked inner page grows to fill
            // the space.
            m_header.Visible = page.InteriorPage;
            m_title.Text = page.PageTitle;
            m_description.Text = page.PageDescription;
            // A page without an image keeps whatever the header showed before, including the
            // previous page's image.
            if (page.PageHeaderImage != null)
            {
                m_headerImage.Image = page.PageHeaderImage;
            }
            // ParentForm is null until the wizard sits on a form, so the caption is applied only
            // then.
            if (page.FormCaption != null && ParentForm != null)
            {
                ParentForm.Text = page.FormCaption;
            }
            // The visibility changes above decide which buttons take space, so positions are
            // worked out again.
            LayoutButtons();
        }

        private void ShowPage(WizardPage page)
        {
            // Set first, so the SelectedPage read inside UpdateData returns this page instead of
            // falling back again.
            m_selected = page;
            foreach (WizardPage other in m_pages)
            {
                other.Visible = other == page;
            }
            // A page is added to the inner panel on its first showing; a page that already has a
            // parent is not moved.
            if (page.Parent == null)
            {
                m_innerPage.Controls.Add(page);
            }
            // Brought to the front so it sits above any other controls in the inner panel.
            page.BringToFront();
            UpdateData();
        }

        /// <summary>
        /// Moves to the next or previous page. WizardPageChanging may choose another page; a null
        /// page leaves the wizard where it is.
        /// </summary>
        private void Navigate(NavigationType type)
        {
            WizardPage prePage = SelectedPage;
            // The target is the neighbour by index: from index 2, Next asks for index 3 and Back
            // for index 1.
            WizardPage nextPage = m_pages[m_pages.IndexOf(prePage) + (type == NavigationType.Next ? 1 : -1)];
            if (WizardPageChanging != null)
            {
                WizardPageChanging(prePage, ref nextPage, type);
            }
            if (nextPage == null || nextPage == prePage)
            {
                return;
            }
            if (PageChangeWaitCursor)
            {
                Cursor = Cursors.WaitCursor;
            }
            ShowPage(nextPage);
            if (WizardPageChanged != null)
            {
                WizardPageChanged(prePage, type);
            }
            // The cursor goes back to Default after every page change that gets this far, whether
            // or not the wait cursor was set.
            Cursor = Cursors.Default;
        }

        private void Raise(CancelEventHandler handler)
        {
            if (handler != null)
            {
                handler(this, new CancelEventArgs());
            }
        }

        private void LayoutButtons()
        {
            int x = m_footer.Width - 8;
            // For example, a 46-pixel footer with 23-pixel buttons gives y = 11.
            int y = (m_footer.Height - m_buttonHeight) / 2;
            // Placed right to left, starting 8 pixels in from the right edge, with each visible
            // button 6 pixels left of the last; hidden buttons take no space. With a 500-pixel
            // footer and 75-pixel buttons, Cancel goes at 411, Finish at 330, Next at 249 and Back
            // at 168.
            foreach (Button button in new Button[] { m_cancel, m_finish, m_next, m_back })
            {
                if (button.Visible)
                {
                    x -= button.Width + 6;
                    button.Location = new Point(x, y);
                }
            }
            // Help is always placed at the left edge, whether it is visible or not.
            m_help.Location = new Point(8, y);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Applies the first page's state once the control is created, because earlier
            // UpdateData calls may have run before any page was added.
            UpdateData();
        }
    }
}
