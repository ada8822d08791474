using System;
using System.ComponentModel;

namespace Zalvitec.Windows.Forms.Wizard
{
    /// <summary>
    /// One page of a <see cref="Wizard"/>. The wizard raises ShowFrom* when the page comes up (sender: the wizard)
    /// and CloseFrom* when the user leaves it.
    /// </summary>
    [ToolboxItem(false)]
    public class WizardPage : UserControl
    {
        public event EventHandler ShowFromNext;
        public event EventHandler ShowFromBack;
        public event PageEventHandler CloseFromNext;
        public event PageEventHandler CloseFromBack;
        public event PageEventHandler CloseFromCancel;

        [DefaultValue(false)]
        public bool IsFinishPage { get; set; }

        [DefaultValue(false)]
        public bool IsUpgradePage { get; set; }

        [DefaultValue(false)]
        public bool HideFinishButton { get; set; }

        protected internal virtual void OnShowFromNext(Wizard wizard)
        {
            if (ShowFromNext != null)
                ShowFromNext(wizard, EventArgs.Empty);
        }

        protected internal virtual void OnShowFromBack(Wizard wizard)
        {
            if (ShowFromBack != null)
                ShowFromBack(wizard, EventArgs.Empty);
        }

        protected internal virtual void OnCloseFromNext(Wizard wizard, PageEventArgs e)
        {
            if (CloseFromNext != null)
                CloseFromNext(wizard, e);
        }

        protected internal virtual void OnCloseFromBack(Wizard wizard, PageEventArgs e)
        {
            if (CloseFromBack != null)
                CloseFromBack(wizard, e);
        }

        protected internal virtual void OnCloseFromCancel(Wizard wizard, PageEventArgs e)
        {
            if (CloseFromCancel != null)
                CloseFromCancel(wizard, e);
        }

    }
}
