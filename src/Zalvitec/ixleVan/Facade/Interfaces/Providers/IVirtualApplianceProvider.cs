namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    using System;
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Repositories;

    public interface IVirtualApplianceProvider
    {
        string Save(VirtualApplianceDTO vaDTO);
        void Remove(VirtualApplianceDTO vaDTO);
        VirtualApplianceDTO RemoveVirtualAppliances(List<VirtualApplianceDTO> virtualApplianceDtos, bool deleteVM, out String error);
        VirtualApplianceDTO Save(List<VirtualApplianceDTO> virtualApplianceDtos, out String error);
        VirtualApplianceDTO GetVirtualApplianceById(Guid VAId);
        List<VirtualApplianceDTO> GetAllVirtualAppliance();
        List<Guid> GetAllActiveVirtualAppliancesByHostName(string hostName);
        List<VirtualApplianceDTO> GetAllVirtualAppliancesByHostName(string hostName);
        List<VirtualApplianceConfigDTO> GetAllVirtualApplianceConfigurations();
        VaValidationStatus ValidateVirtualAppliance(string va, String user, String password, bool checkDataDisk);
        string GetVAIPAddress(string vaUUID, string hostName);
        string GetHostType(string hostName);

        VirtualApplianceDTO GetDefaultVirtualApplianceForCluster(ClusterComputeResourceNodeDTO cluster);
        void DeployOVA(VADeploymentDTO dto);
        DeploymentStatusDTO GetDeploymentStatus(Guid id);
        void ReconfigVirtualAppliance(VADeploymentDTO dto);

        string DeployedOVAFileName { get; }
        VADeploymentDTO GetVirtualApplianceDeployment(VirtualMachineNodeDTO va);
        VirtualApplianceDTO GetVirtualApplianceByVirtualMachine(VirtualMachineNodeDTO vm);
        bool VaSupportsLargeMemory(VADeploymentDTO deploymentDto);
    }
    /// <summary>
    /// The validation status displayed from DCVA step of the Add wizard.
    /// </summary>
    /// <remarks>Reasons for refactoring: Remove dependencies of View from Provider, keep Standard naming convention.</remarks>
    public enum VaValidationStatus
    {
        /// <summary>
        /// Valid VA selected.
        /// </summary>
        Ok = 0,

        /// <summary>
        /// The url is not valid.
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// The data disk is missing.
        /// </summary>
        MissingDataDisk = -2,

        /// <summary>
        /// Current OVA version is not compatible with this version of ixleVan.
        /// </summary>
        IncompatibleVersion = -3,
        OK = Ok,
        Success = Ok,
        IncorrectVersion = IncompatibleVersion,
        NoReplicationCacheExists = MissingDataDisk,
        OperationFailed = Invalid,
        GeneralFailure = OperationFailed,
        MissingDataDisks = MissingDataDisk,
        UnsupportedApplianceVersion = IncompatibleVersion
    }
}
