/*
 * Presenter for the replication type page that prepares the view from the current replication
 * template. Initialize disables the view's controls for a template that has failed over and
 * enables them otherwise. In edit mode it then records the template's replication technology type
 * and target host name in public fields; for a new job both fields hold empty strings.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Presenters
{
    public class ReplTypeSelectPresenter : WizardPagePresenter
    {
        public string OriginalReplType;
        public string OriginalHostName;

        /// <summary>
        /// Gives null when the work item is not an IReplicationWorkItem, and Initialize needs it
        /// non-null.
        /// </summary>
        private IReplicationWorkItem ReplicationWorkItem
        {
            get { return _workItem as IReplicationWorkItem; }
        }
        public IReplTypeSelectView View { get; set; }

        public ReplTypeSelectPresenter(WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        internal void Initialize()
        {
            if (ReplicationWorkItem.ReplicationJobTemplate.IsFailedOver)
            {
                View.DisableControls();
            }
            else
            {
                View.EnableControls();
            }

            OriginalReplType = ReplicationWorkItem.IsInEditMode ? ReplicationWorkItem.ReplicationJobTemplate.ReplicationTechnologyType.ToString() : string.Empty;

            OriginalHostName = ReplicationWorkItem.IsInEditMode ? ReplicationWorkItem.ReplicationJobTemplate.TargetHostName : string.Empty;
        }
    }
}
