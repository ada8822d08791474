/*
 * Drives the virtual appliance properties view in two contexts. Under the deployment configuration
 * controller, it reads a deployment DTO and an edit mode from the input arguments. Under the
 * properties controller, it reads the list of selected configurations. The VM node and the
 * appliance DTO are looked up lazily from the deployment and cached in fields. Saving validates
 * each configuration and hands the appliances to the service, showing any error text. The
 * cluster-default option is enabled only when the VM or host belongs to a cluster.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
// <summary>
// Virtual appliance properties presenter.
// </summary>
namespace Zalvitec.ixleVan.Client.VirtualAppliance.Presenters
{
    using System.Linq;
    using System;
    using System.Windows.Forms;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;
	
    internal class VAPropertiesPresenter : VAPresenterBase<IVAProperties>
    {
        /// <summary>
        /// Filled from the properties controller in InitializeView; stays null on the deployment
        /// configuration path.
        /// </summary>
        private List<VirtualApplianceConfigDTO> _vaConfigDtoList;
        
        private VirtualMachineNodeDTO _vaDTO;
        public VirtualMachineNodeDTO VirtualMachineNodeDTO
        {
            get
            {
                // Looked up by the deployment's VM UUID on the first get and cached. It stays null
                // while no deployment is set, and a null lookup is retried on the next get.
                _vaDTO =_vaDTO ?? (_vaDeploymentDTO != null ? 
                    InventoryService.GetVirtualMachineByUuid(_vaDeploymentDTO.VirtualMachineUUID) : null);

                return _vaDTO;
            }

            set
            {
                // Setting a node pushes its IP and name to the view (null clears them), enables
                // cluster default only if a parent cluster is found, and revalidates the view.
                _vaDTO = value;
                View.IPAddress = value == null ? null : value.GuestIpAddress;
                View.VAName = value == null ? string.Empty : value.Name;
                //Enable Cluster default only if a selected VM is a member of a cluster
                View.EnableClusterDefault(InventoryService.GetParentCluster(value) != null);
                View.ValidateVA();
            }
        }

        public VAPropertiesPresenter(WorkItem workitem) : base(workitem)
        {
        }


        private VADeploymentDTO _vaDeploymentDTO;
        
        public VADeploymentDTO VADeploymentDTO
        {
            get
            {
                return _vaDeploymentDTO;
            }
            set
            {
                // Replacing the deployment does not clear the cached VM node or appliance, so
                // values already loaded are kept.
                _vaDeploymentDTO = value;
            }
        }
        
        private VirtualApplianceDTO _va;
        public VirtualApplianceDTO VaDTO
        {
            get
            {
                // Loaded by the deployment's ID on the first get and cached the same way as the VM
                // node.
                _va = _va ?? (_vaDeploymentDTO != null
                                  ? VirtualApplianceService.GetVirtualApplianceById(_vaDeploymentDTO.ID)
                                  : null);

                return _va;

            }
            set { _va = value; }
        }

        public override void Initialize()
        {
            // The base class must initialize first, because InitializeView reads WorkItem and
            // InputArgs.
            base.Initialize();
            InitializeView();
        }


        public override void Initialize(GenericWorkitemInputArgs args)
        {
            base.Initialize(args);
            InitializeView();
        }

        internal ValidationResults Validate(ValidatorBase validator)
        {
            if (validator == null)
            {
                // A missing validator counts as valid, returning empty results.
                return new ValidationResults();
            }
            return validator.Validate();
        }

        internal bool Validate()
        {        
            // Reads the field rather than the property, so no lookup is triggered; the result is
            // true only when a VM node is cached and powered on.
            if (_vaDTO == null)
            {
                return false;
            }
            return _vaDTO.PowerState.Equals(PowerStateTypes.PoweredOn);
        }

        /// <summary>
        /// Hides the base Cancel with a method that does nothing.
        /// </summary>
        internal new void Cancel()
        {
        }

        internal void Save(List<VirtualApplianceConfigDTO> configDtos)
        {
            // Every configuration goes through ValidateVirtualAppliance before anything is saved.
            configDtos.ForEach(ValidateVirtualAppliance);

            // The cluster-default check runs only when exactly one configuration is saved and it
            // is flagged as cluster default.
            if (configDtos.Count == 1 && configDtos[0].ClusterDefault)
            {
                CheckForExistingClusterDefaultVa(configDtos[0]);
            }

            var vaList = configDtos.Select(e => e.VirtualApplianceDTO).ToList();

            if (vaList.Count > 0)
            {
                string errorDesc;
                // The service returns the failed appliance or null; on failure its error text is
                // shown.
                var failed = VirtualApplianceService.Save(vaList, out errorDesc);

                if (failed != null)
                {
                    MessageBox.Show(
                        errorDesc.Trim(),
                        ixleVanCommonStrings.Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        internal void InitializeView()
        {
            // Both edit and deployment modes apply the edit layout; they differ only in how the
            // view is set up from the deployment DTO.
            if (WorkItem as ControlledWorkItem<VADConfigurationWorkItemController> != null)
            {
                if (InputArgs != null)
                {
                    var inputargs = (AddEditInputArgs<VADeploymentDTO>) InputArgs;
                    VADeploymentDTO = inputargs.DTO;
                    var mode = inputargs.Mode;

                    if (mode == AddEditMode.Edit)
                    {
                        View.UpdateControlLayoutForEditVA();
                        View.SetupViewForVAConfiguration(VADeploymentDTO);
                    }
                    else
                    {
                        View.UpdateControlLayoutForEditVA();
                        View.SetupViewForDeploymentWizard(VADeploymentDTO);
                    }
                }
            }
            else
            {
                if (WorkItem as ControlledWorkItem<VAPropertiesWorkItemController> != null)
                {
                    _vaConfigDtoList = ((ControlledWorkItem<VAPropertiesWorkItemController>)WorkItem).Controller.ConfigDtos;
                }

                // Dialog buttons appear only when the properties controller asks for them; under
                // any other work item they stay hidden.
                View.InitializeView(_vaConfigDtoList, WorkItem as ControlledWorkItem<VAPropertiesWorkItemController> != null ? ((ControlledWorkItem<VAPropertiesWorkItemController>)WorkItem).Controller.ShowDialogButtons : false);
                var enableCluster = false;
                // Cluster default is enabled only for a single selected configuration whose host
                // exists and has a parent cluster; multiple or no selections leave it disabled.
                if (_vaConfigDtoList != null && _vaConfigDtoList.Count == 1)
                {
                    var host = InventoryService.GetHostSytemNodeByHostName(_vaConfigDtoList[0].HostName);
                    if (host != null)
                    {
                        var cluster = InventoryService.GetParentCluster(host);
                        if (cluster != null)
                        {
                            enableCluster = true;
                        }
                    }
                }

                View.EnableClusterDefault(enableCluster);
            }
        }

        /// <summary>
        /// Returns false when the host has no cluster. It returns true when the host is not found
        /// or the cluster has no default appliance. Otherwise it returns true only if the cluster's
        /// default appliance is this deployment's VM; for example, a default appliance with a
        /// different UUID gives false.
        /// </summary>
        internal bool CanEditClusterDefaultVA(string hostName)
        {
            var host = InventoryService.GetHostSytemNodeByHostName(hostName);

            if (host != null)
            {
                var cluster = InventoryService.GetParentCluster(host);

                if (cluster != null)
                {
                    var clusterDefaultVA = VirtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
                    if (clusterDefaultVA != null)
                    {
                        return clusterDefaultVA.VirtualApplianceUUID == _vaDeploymentDTO.VirtualMachineUUID;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        
    }

    /// <summary>
    /// Carries either a wrapped exception or a message, depending on which constructor is used; the
    /// other value stays null.
    /// </summary>
    class VirtualApplianceValidationException : Exception
    {
        private readonly Exception _exception;

        public Exception Exception
		{
            get { return _exception; }
        }

        private readonly string _msg;

        /// <summary>
        /// Declared without override, so it hides Exception.Message; code holding the object as a
        /// plain Exception sees the base message instead of _msg.
        /// </summary>
        public string Message
        {
            get
            {
                return _msg;
            }
        }

        public VirtualApplianceValidationException(Exception e)
        {
		 _exception = e;
        }

        public VirtualApplianceValidationException(string msg)
        {
            _msg = msg;
        }
    }
}
