using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// The job wizard's notification page.
    /// </summary>
    [SmartPart]
    public class NotificationView : WizardPage, INotificationView
    {
        private NotificationView_Presenter _presenter;
        private Zalvitec.Windows.Forms.Wizard.Wizard _wizardContainer;

        private readonly CheckBox _sendEmail;

        public NotificationView()
        {
            Name = "NotificationView";
            AccessibleName = ixleVanCommonStrings.JobWizardNotificationName;
            AccessibleDescription = ixleVanCommonStrings.JobWizardNotificationDescription;
            _sendEmail = new CheckBox { Dock = DockStyle.Top, Text = "Send an e-mail when the job finishes" };
            _sendEmail.CheckedChanged += delegate { _presenter.SetupNotificationList(_sendEmail.Checked); };
            Controls.Add(_sendEmail);
        }

        [CreateNew]
        public NotificationView_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected internal override void OnShowFromNext(Zalvitec.Windows.Forms.Wizard.Wizard wizard)
        {
            _wizardContainer = wizard;
            base.OnShowFromNext(wizard);
            _presenter.InitializeView();
        }

        protected internal override void OnShowFromBack(Zalvitec.Windows.Forms.Wizard.Wizard wizard)
        {
            _wizardContainer = wizard;
            base.OnShowFromBack(wizard);
        }

        protected internal override void OnCloseFromNext(Zalvitec.Windows.Forms.Wizard.Wizard wizard, PageEventArgs e)
        {

            base.OnCloseFromNext(wizard, e);
        }

        public void InvalidSettings()
        {
            if (_wizardContainer != null)
                _wizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            if (_wizardContainer != null)
                _wizardContainer.NextEnabled = true;
        }
    }
}
