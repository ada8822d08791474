/*
 * Serves as the base presenter for virtual appliance screens: it supplies the appliance and
 * inventory services through service dependencies, plus two checks that derived presenters share.
 * ValidateVirtualAppliance shows a wait dialog while ValidateVa asks the appliance service to
 * validate the appliance at the configured IP address, and it maps failing statuses to
 * VirtualApplianceValidationException. CheckForExistingClusterDefaultVa resolves the configured
 * host to its cluster and throws the same exception when that cluster already has a default
 * appliance. Both checks report problems only by throwing, so a normal return means the check
 * passed.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;


namespace Zalvitec.ixleVan.Client.VirtualAppliance.Presenters
{
    /// <summary>
    /// Virtual Appliance Presenter base class
    /// </summary>
    public abstract class VAPresenterBase<TView> : GenericPresenterBase<TView>
        where TView : Zalvitec.Windows.Forms.Interfaces.IBaseView
    {
        #region Source Variables

        /// <summary>
        /// Virtual Appliance DTO
        /// </summary>
        internal VirtualApplianceDTO VaDTO { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// IVirtualApplianceProvider is the service that contains all Virtual Appliance related methods.
        /// </summary>
        [ServiceDependency]
        public IVirtualApplianceProvider VirtualApplianceService { get; set; }

        /// <summary>
        /// Inventory Service
        /// </summary>
        [ServiceDependency]
        public IInventoryProvider InventoryService { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// VAPresenterBase Constructor
        /// </summary>
        protected VAPresenterBase(WorkItem workitem):base(workitem)
        { }

        #endregion

        #region Back Source

        /// <summary>
        /// Asynchronous delegate for the validate VA method.
        /// </summary>
        /// <param name="vaConfigDto">The virtual appliance configuration DTO.</param>
        private delegate VaValidationStatus ValidateVirtualApplianceDelegate(VirtualApplianceConfigDTO vaConfigDto);

        /// <summary>
        /// Validates the virtual appliance.
        /// </summary>
        /// <param name="vaConfigDto">The virtual appliance configuration DTO.</param>
        protected void ValidateVirtualAppliance(VirtualApplianceConfigDTO vaConfigDto)
        {
            // WaitForm.Show receives the message built from the IP address, the delegate wrapping
            // ValidateVa, and the configuration as its argument; its object result is cast back to
            // VaValidationStatus, so the delegate's return type must match this cast.
            var validationStatus = (VaValidationStatus)Zalvitec.Windows.Forms.Dialogs.WaitForm.Show(
                string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualApplianceValidating, vaConfigDto.IPAdress),
                new ValidateVirtualApplianceDelegate(ValidateVa), vaConfigDto);

            // Only the three statuses below throw; any other status, success included, returns
            // normally.
            switch (validationStatus)
            {
                case VaValidationStatus.GeneralFailure:
                    // Each message embeds the appliance name with whitespace trimmed, so VAName
                    // must not be null here.
                    throw new VirtualApplianceValidationException(
                        string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualApplianceValidationFailed, vaConfigDto.VAName.Trim()));
                // Missing data disks fail validation just like a general failure, but with their
                // own message.
                case VaValidationStatus.MissingDataDisks:
                    throw new VirtualApplianceValidationException(
                        string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualApplianceValidationMissingDataDisk, vaConfigDto.VAName.Trim()));
                // An appliance version the service reports as unsupported is rejected as well.
                case VaValidationStatus.UnsupportedApplianceVersion:
                    throw new VirtualApplianceValidationException(
                        string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualApplianceValidationIncompatibleVersion, vaConfigDto.VAName.Trim()));
            }
        }

        /// <summary>
        /// Checks if a cluster already has a default VA.
        /// </summary>
        /// <param name="virtualApplianceConfigDTO">The virtual appliance configuration DTO.</param>
        protected void CheckForExistingClusterDefaultVa(VirtualApplianceConfigDTO virtualApplianceConfigDTO)
        {
            // The host is looked up by the configured host name; an unknown host skips the check
            // and lets the save continue.
            var hostNode = InventoryService.GetHostSytemNodeByHostName(virtualApplianceConfigDTO.HostName);
            
            if (hostNode != null)
            {
                // A host without a parent cluster has no cluster default to clash with, so the
                // check passes.
                var cluster = InventoryService.GetParentCluster(hostNode);
                if (cluster != null)
                {
                    var DefaultVirtualApplianceOnCluster = VirtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
                    // Any existing default appliance on the cluster blocks this one; for example,
                    // cluster A with default appliance B yields a message naming A and B.
                    if (DefaultVirtualApplianceOnCluster != null)
                    {
                        throw new VirtualApplianceValidationException(
                            string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualApplianceValidationMultipleClusterDefaultVa, cluster.Name, DefaultVirtualApplianceOnCluster.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Validate the VA.
        /// </summary>
        /// <param name="vaConfigDto">VA configuration DTO.</param>
        private VaValidationStatus ValidateVa(VirtualApplianceConfigDTO vaConfigDto)
        {
            // Validation always uses the fixed user name "root" with the configured root password
            // and IP address, and always passes false as the last argument.
            return VirtualApplianceService.ValidateVirtualAppliance(
                vaConfigDto.IPAdress, "root", vaConfigDto.RootPassword, false);
        }

        #endregion

    }
}
