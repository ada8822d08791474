namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zalvitec.ixleVan.FLR;

    /// <summary>
    /// Windows file-level restore. GetVolumes takes the uuid string returned when a virtual disk is
    /// attached. SetMountPath takes a volumeIndex alongside the chosen Volume.
    /// </summary>
    public interface IWindowsFLRProvider
    {
        /// <summary>
        /// Mount virtual disk from selected backup
        /// </summary>
        void Mount(string uuid, string env, string repo, string relativePath, Guid repoId);
        /// <summary>
        /// Set Mount directories
        /// </summary>
        void SetMountPath(Volume selectedVolume, string vmdkMountPath, int volumeIndex);

        /// <summary>
        /// Unmount all selected vms
        /// </summary>
        void UnmountAll();

        /// <summary>
        /// Get Volumes from ode3
        /// </summary>
        /// <param name="uuid">UUID string returned from virtualDiskAttached</param>
        /// <returns>List of volumes</returns>
        List<Volume> GetVolumes(string uuid);
    }
}
