/*
 * Presenter for the replication wizard page where the job name and description are entered and the
 * advanced pages are launched. It keeps no template of its own: every read and write goes through
 * the active job template service, cast to a replication template. The container injects services
 * through setter properties. In edit mode the view must be set before Initialize, which loads the
 * name fields, marks the job as being created and seeds the template from the first selected
 * inventory node. AddNextWizardPages replaces and runs the advanced work item, and Dispose
 * unregisters the presenter and view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.Windows.Forms.Workspaces;



namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Presenters
{
    public class ReplModeViewPresenter : PresenterBase, IDisposable
    {
        /// <summary>
        /// The getter returns null when the active template is of another type; the setter makes
        /// the given template, or null, the active one.
        /// </summary>
        public Zalvitec.ixleVan.Facade.Jobs.ReplicationJobTemplateDTO ReplicationJobTemplate
        {
            get
            {
                return _activeJobTemplateService.ActiveJobTemplateDTO as Zalvitec.ixleVan.Facade.Jobs.ReplicationJobTemplateDTO;
            }
            set
            {
                _activeJobTemplateService.ActiveJobTemplateDTO = value;
            }
        }

        private IActiveJobTemplateService _activeJobTemplateService;

        #region IServiceDependencies

        private IConnectionProvider _connectionService;
        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            set { _connectionService = value; }
        }

        private IJobWizardInitializationService _jobWizardInitializationService;
        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            set { _jobWizardInitializationService = value; }
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            get { return _activeJobTemplateService; }
            set { _activeJobTemplateService = value; }
        }

        #endregion

        /// <summary>
        /// The constructor adds this presenter to the work item's items, and Dispose removes it
        /// again.
        /// </summary>
        internal readonly WorkItem _workItem = null;

        IReplModeView _view;
        internal IReplModeView View
        {
            set { _view = value; }
        }

        [InjectionConstructor]
        public ReplModeViewPresenter(WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
        }

        #region IDisposable Members

        private bool _disposedValue = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag turns repeat calls into no-ops. An explicit dispose removes the presenter and
        /// its view from the work item's items, while a call with disposing false only sets the
        /// flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {

                if (disposing)
                {
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }

            _disposedValue = true;
        }

        #endregion

        #region Event handlers

        internal bool InitialRun { get; set; }

        /// <summary>
        /// The steps run in this order: name and description go into the view, the action is set to
        /// Creating, and then inventory data is copied into the template. If the active template is
        /// not a replication template, the second step throws.
        /// </summary>
        internal void Initialize()
        {
            UpdateJobInfo();
            ReplicationJobTemplate.JobAction = JobActionTypes.Creating;
            UpdateTemplateWithInventoryNodeInfo();
            InitialRun = true;
        }

        internal void UpdateTemplateWithInventoryNodeInfo()
        {
            // Runs only for a new job with at least one selected inventory node, and it uses only
            // the first node; in edit mode the stored template is left untouched.
            if (!_jobWizardInitializationService.IsEditWizard && _jobWizardInitializationService.ActiveInventoryNodes != null
                && _jobWizardInitializationService.ActiveInventoryNodes.Count > 0)
            {
                var inventoryNode = _jobWizardInitializationService.ActiveInventoryNodes[0];
                // Credentials are looked up by the node's connection name, and their ID becomes
                // the template's source connection.
                var conn = _connectionService.SearchForCredentials(inventoryNode.ConnectionName);

                ReplicationJobTemplate.SourceConnectionId = conn.ID;

                // ReplicaTemplateName is used as a format string, with the node name as argument
                // {0}.
                ReplicationJobTemplate.Name = string.Format(ReplicationJobTemplate.ReplicaTemplateName, inventoryNode.Name);

                ReplicationJobTemplate.InventoryNodeVirtualizationObjectId = inventoryNode.VirtualizationObjectRefID;

                // The source VM UUID and host name are filled in only for virtual machine nodes;
                // other node types leave them as they were.
                if (inventoryNode is VirtualMachineNodeDTO)
                {
                    ReplicationJobTemplate.SourceVirtualMachineUuid = (inventoryNode as VirtualMachineNodeDTO).UUID;
                    ReplicationJobTemplate.SourceHostName = (inventoryNode as VirtualMachineNodeDTO).ParentHostSystemNodeDTO.Name;
                }

                ReplicationJobTemplate.InventoryNodeName = inventoryNode.Name;
            }
        }

        /// <summary>
        /// Reads the first active inventory node, so at least one must be selected. When no backup
        /// group is selected, the source host name comes from casting that node to
        /// VirtualMachineNodeDTO, so the node must then be a virtual machine.
        /// </summary>
        public void AddReplicationJob()
        {
            var inventoryNode = _jobWizardInitializationService.ActiveInventoryNodes[0];

            if (ReplicationJobTemplate == null)
                return;

            ReplicationJobTemplate.InventoryNodeVirtualizationObjectId = inventoryNode.VirtualizationObjectRefID;

            if (_jobWizardInitializationService.SelectedBackupGroup == null)
            {
                ReplicationJobTemplate.InventoryNodeName = inventoryNode.Name;
                ReplicationJobTemplate.SourceHostName = ReplicationJobTemplate.SourceHostName = ((VirtualMachineNodeDTO)inventoryNode).ParentHostSystemNodeDTO.Name;
            }
        }

        /// <summary>
        /// Looks up the advanced work item by its registered name and clears its smart parts;
        /// nothing happens if it is absent or is not an IWizardWorkItem.
        /// </summary>
        internal void RemovePreviousWizardPages()
        {
            IWizardWorkItem workItem = _workItem.Items.Get(Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants.WorkItemNames.REPLICATE_ADVANCED_WORK_ITEM) as IWizardWorkItem;
            if (workItem != null)
            {
                workItem.RemoveSmartParts();
            }
        }
        /// <summary>
        /// Clears any error text, disposes an existing advanced work item, registers a new one
        /// under the same name and runs it for the first selected inventory node. It stops before
        /// setup when the parent is not a JobWizardModuleWorkItem, because the selected nodes are
        /// read from that type.
        /// </summary>
        internal void AddNextWizardPages()
        {
            _view.DisplayErrorMessage(string.Empty);

            ReplAdvancedWorkItem replAdvancedWorkItem;
            if (_workItem.Items.Contains(Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants.WorkItemNames.REPLICATE_ADVANCED_WORK_ITEM))
            {
                replAdvancedWorkItem = _workItem.Items.Get(Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants.WorkItemNames.REPLICATE_ADVANCED_WORK_ITEM) as ReplAdvancedWorkItem;

                //Dipose current work item to free memory.
                if (replAdvancedWorkItem != null)
                {
                    replAdvancedWorkItem.Dispose();
                }
            }

            //Create new work item with source VM selected from inventory tree.
            replAdvancedWorkItem = _workItem.Items.AddNew<ReplAdvancedWorkItem>(Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants.WorkItemNames.REPLICATE_ADVANCED_WORK_ITEM);
            
            //Could be null if DisableWorkItems was called earlier.
            if (replAdvancedWorkItem == null || !(_workItem is JobWizardModuleWorkItem))
                return;

            // The new work item starts in create mode with an empty transport failover cache
            // before it gets the VM and runs. A selected node that is not a virtual machine leaves
            // the VM null.
            replAdvancedWorkItem.IsInEditMode = false;
            replAdvancedWorkItem.ResetTransportFailoverListCache();
            replAdvancedWorkItem.VirtualMachineNodeDTO = (_workItem as JobWizardModuleWorkItem).SelectedInventoryNodes[0] as VirtualMachineNodeDTO;
            replAdvancedWorkItem.Run();
        }

        /// <summary>
        /// Only the edit wizard copies the stored name and description into the view; for a new job
        /// the view fields are not touched here.
        /// </summary>
        private void UpdateJobInfo()
        {
            if (_jobWizardInitializationService.IsEditWizard)
            {
                _view.UpdateNameField(ReplicationJobTemplate.Name);
                _view.UpdateDescriptionField(ReplicationJobTemplate.Description);
            }
          
        }

        /// <summary>
        /// Null or empty names mark the page invalid and anything else marks it valid; shown error
        /// text is cleared in both cases.
        /// </summary>
        public void TemplateNameChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                _view.InvalidSettings();
            }
            else
            {
                _view.ValidSettings();
            }
            _view.DisplayErrorMessage(string.Empty);
        }


        public void templateDescriptionChanged(string value)
        {
            _view.DisplayErrorMessage(string.Empty);
        }

        public void UpdateTemplateName(string templateName)
        {
            ReplicationJobTemplate.Name = templateName;
        }

        public void UpdateTemplateDescription(string templateDescription)
        {
            // Only an exactly empty string is replaced by the localized default text, formatted
            // with the current time; null and whitespace are stored as given.
            ReplicationJobTemplate.Description = (templateDescription == string.Empty) ? string.Format(ixleVanCommonStrings.ReplicationJobTemplateDescription0, DateTime.Now) : templateDescription;
        }

        public void DisplayNameMaxLengthMessage(int nameMaxLength)
        {
            var message = string.Format(ixleVanCommonStrings.NameMaxLengthMessage, nameMaxLength);
            _view.DisplayErrorMessage(message);
        }

        public void DisplayDescriptionMaxLengthMessage(int descriptionMaxLength)
        {
            var message = string.Format(ixleVanCommonStrings.DescriptionMaxLengthMessage, descriptionMaxLength);
            _view.DisplayErrorMessage(message);
        }

        #endregion
    }
}
