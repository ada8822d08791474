using System;

namespace Zalvitec.Windows.Forms.Wizard
{
    /// <summary>
    /// Raised when a page closes: <see cref="Page"/> is the page the wizard goes to next; a handler may set another
    /// page, or null (or <see cref="Cancel"/>) to stay where it is.
    /// </summary>
    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page, int pageIndex)
        {
            Page = page;
            PageIndex = pageIndex;
        }

        public WizardPage Page { get; set; }

        public int PageIndex { get; private set; }

        public bool Cancel { get; set; }
    }

    public delegate void PageEventHandler(object sender, PageEventArgs e);
}
