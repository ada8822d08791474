namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    using System;
    using System.Linq;
    using Zalvitec.ixleVan.Facade.DTO;
    /// <summary>
    /// Linux file-level restore through a virtual appliance. Mount takes var file UUIDs and var
    /// file paths as two separate arrays, along with the repository and its password.
    /// </summary>
    public interface ILinuxFLRProvider
    {
        bool IsLicensed();
        void SetLinuxVirtualApplianceInfo(ConfigOptionsLinuxFLRDTO dto);
        /// <summary>
        /// install binaries to browse and mount 
        /// </summary>
        void InjectToolsToVirtualAppliance(ConfigOptionsLinuxFLRDTO dto);
        string GetVirtualApplianceSharePath();
        /// <summary>
        /// Mount virtual disk from selected backup
        /// </summary>
        /// <param name="varFileUuid">Array of var file Uuid</param>
        /// <param name="varFilePath">Array of var file paths</param>
        void Mount(string[] varFileUuid, string[] varFilePath, RepositoryDTO repo, string repoPassword);
        /// <summary>
        /// Unmount all selected vms
        /// </summary>
        void UnmountAll();

        VirtualApplianceDTO GetLinuxFLRVirtualAppliance();
    }
}
