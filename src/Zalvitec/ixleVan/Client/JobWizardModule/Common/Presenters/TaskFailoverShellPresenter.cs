/*
 * Hosts the failover settings page in its own shell view. InitializeView reuses or creates the
 * FailoverSettingsView smart part under its fixed name, sets it up in wizard mode and shows it in
 * the shell's workspace. Save publishes the page's transport settings as the global
 * SaveTaskFailoverOptions event and closes the shell, while Cancel closes it without publishing.
 * View must be assigned before any of these run.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
using Zalvitec.ixleVan.Client.JobModule.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    public class TaskFailoverShellPresenter
    {
        private readonly WorkItem _parentWorkItem;

        #region Services

        private IActiveJobTemplateService activeJobTemplateService;

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set { this.activeJobTemplateService = value; }
        }

        #endregion

        [InjectionConstructor]
        public TaskFailoverShellPresenter([ServiceDependency]WorkItem workItem)
        {
            _parentWorkItem = workItem;
            _parentWorkItem.Items.Add(this);
        }

        public TaskFailoverShellView View
        {
            get;
            set;
        }

        public void Cancel()
        {
            View.Close();
        }

        public void Save()
        {
            this.OnSaveData();
        }

        public void InitializeView()
        {
            // Looking the smart part up first keeps one FailoverSettingsView in the work item
            // across repeated openings.
            FailoverSettingsView failoverSettingsView = _parentWorkItem.SmartParts.Get<FailoverSettingsView>(SmartPartNames.FAILOVER_SETTINGS_VIEW);
            if (failoverSettingsView == null)
            {
                failoverSettingsView = _parentWorkItem.SmartParts.AddNew<FailoverSettingsView>(SmartPartNames.FAILOVER_SETTINGS_VIEW);
            }
            failoverSettingsView.InitializeViewAsInWizard();
            View.WorkSpace.Show(failoverSettingsView);
        }

        public void OnSaveData()
        {
            // If the settings view was never created, or nothing subscribes to the event, nothing
            // is published, but the shell still closes.
            FailoverSettingsView failoverSettingsView = _parentWorkItem.SmartParts.Get<FailoverSettingsView>(SmartPartNames.FAILOVER_SETTINGS_VIEW);
            if (failoverSettingsView != null)
            {
                if (SaveTaskFailoverConfigOptions != null)
                {
                    TransportFailoverEventArgs args = new TransportFailoverEventArgs();
                    args.TransportTypeDtos = failoverSettingsView.GetData();
                    SaveTaskFailoverConfigOptions(this, args);
                }
            }
            View.Close();
        }

        /// <summary>
        /// Global scope lets subscribers outside this work item receive the saved settings too.
        /// </summary>
        [EventPublication("SaveTaskFailoverOptions", PublicationScope.Global)]
        public event EventHandler<TransportFailoverEventArgs> SaveTaskFailoverConfigOptions;
    }
}
