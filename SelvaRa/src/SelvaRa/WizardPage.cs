using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaRa
{
    /// <summary>
    /// One page of a Wizard. The wizard reads the button states of the selected page.
    /// </summary>
    public class WizardPage : Panel
    {
        private bool m_backButtonEnabled = true;
        private bool m_nextButtonEnabled = true;
        private bool m_nextButtonVisible = true;
        private bool m_interiorPage = true;

        public bool BackButtonEnabled { get { return m_backButtonEnabled; } set { m_backButtonEnabled = value; } }
        public bool NextButtonEnabled { get { return m_nextButtonEnabled; } set { m_nextButtonEnabled = value; } }
        public bool NextButtonVisible { get { return m_nextButtonVisible; } set { m_nextButtonVisible = value; } }
        public bool FinishButtonEnabled { get; set; }
        public bool HelpButtonEnabled { get; set; }
        public bool HelpButtonVisible { get; set; }
        /// <summary>
        /// An interior page shows the wizard's header with its title and description.
        /// </summary>
        public bool InteriorPage { get { return m_interiorPage; } set { m_interiorPage = value; } }
        public bool AntiAlias { get; set; }
        public bool ShowFocusRectangle { get; set; }
        public bool TextDockConstrained { get; set; }
        public bool ThemeAware { get; set; }
        public Color CanvasColor { get; set; }
        public Rectangle ClientTextRectangle { get; set; }
        public DialogResult DialogResult { get; set; }
        /// <summary>
        /// Caption given to the form while the page is shown; null keeps the form's own.
        /// </summary>
        public string FormCaption { get; set; }
        public string PageTitle { get; set; }
        public string PageDescription { get; set; }
        public Image PageHeaderImage { get; set; }
    }
}
