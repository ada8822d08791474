/*
 * Serves the summary page of the job wizard. It exposes the active job template, fills in a
 * missing replication source host, warns when saving would force a full backup, and answers
 * lookups on cataloging, host credentials and host type through injected providers. The
 * replication and backup helpers cast the work item to ReplWorkItemBase or BackupAdvancedWorkItem,
 * so each works only in that kind of wizard.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common.Types;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    public class SummaryPresenter : WizardPagePresenter
    {
        #region Services
        private IConfigurationOptionsProvider _configOptionsService;

        #region Properties
        [InjectionConstructor]
        public SummaryPresenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);            
        }

        internal ISummaryView View
        {
            set { _view = value; }
        }

        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            set { this._configOptionsService = value; }
        }

        [ServiceDependency]
        public IConnectionProvider ConnectionService { get; set; }

        [ServiceDependency]
        public IInventoryProvider InventoryService { get; set; }


        [ServiceDependency]
        public ILicensingProvider LicensingService { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Read from the active template service on each access, so it follows whichever template
        /// is active at the time.
        /// </summary>
        public Facade.Jobs.JobTemplateDTO jobTemplateDTO
        {
            get 
            {
                return activeJobTemplateService.ActiveJobTemplateDTO;
            }
        }

        /// <summary>
        /// An edited replication job's source host: its template is read without it (a new job's is set from its VM's host).
        /// </summary>
        public void SetReplicationSourceHostName()
        {
            ReplicationJobTemplateDTO replicationJobTemplate = jobTemplateDTO as ReplicationJobTemplateDTO;
            // Only a replication template with an empty SourceHostName is changed, and it takes
            // the name of the host of the VM selected in the wizard.
            if (replicationJobTemplate != null && string.IsNullOrEmpty(replicationJobTemplate.SourceHostName))
                replicationJobTemplate.SourceHostName = ((ReplWorkItemBase)_workItem).GetSelectedVmHost().Name;
        }

        public void SwitchToJobView()
        {            
            _workItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
        }

        /// <summary>
        /// The list is created if null, cleared, and then given exactly one message built from the
        /// cases. Returns true for any set of cases except none and ForceByCataloging alone. With
        /// ForceByCataloging alone, the message is still filled but no warning is asked for.
        /// </summary>
        public bool ShouldWarnForceBackup(ref List<string> messages)
        {
            if (messages == null)
                messages = new List<string>();
            messages.Clear();

            ForceBackupCases cases = 
                ((BackupAdvancedWorkItem)_workItem).JobService.GetForceFullBackupCases(this.jobTemplateDTO, ActiveJobTemplateService.ActiveOriginalJobTemplateDTO);

            messages.Add(DeriveWarningsFromForceBackupCases(cases));
            return (cases != 0 && cases != ForceBackupCases.ForceByCataloging);
        }

        public bool IsCatalogingEnabled()
        {
            return _configOptionsService.IsCatalogingEnabled();
        }

        private string DeriveWarningsFromForceBackupCases(ForceBackupCases cases)
        {
            // The readable list that EnumHelper gives for the cases is joined with ", " into the
            // ForcingAFullBackup text.
            List<string> strings = EnumHelper<ForceBackupCases>.GetReadableList(cases);
            return string.Format(ixleVanCommonStrings.ForcingAFullBackup, string.Join(", ", strings.ToArray()));
        }

        public bool IsHostCredentialed(Guid connectionID)
        {
            return ConnectionService.GetConnection(connectionID) != null;
        }

        public HostTypes GetHostType(string hostName)
        {
            // A node whose ProductLineId begins with EMBEDDED in any letter case, such as
            // "embedded", is ESXEMBEDDED. Other nodes, and host names with no node, default to
            // ESX.
            Facade.DTO.HostSystemNodeDTO hostType = this.InventoryService.GetHostSytemNodeByHostName(hostName);
            if (hostType != null)
            {
                if (hostType.ProductLineId.ToUpper().StartsWith("EMBEDDED"))
                    return HostTypes.ESXEMBEDDED;
                else
                    return HostTypes.ESX;
            }
            return HostTypes.ESX;
        }
    }
}
