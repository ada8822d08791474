namespace Zalvitec.Core.Domain.Vmware
{
    using System;

    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.TaskFramework;

    /// <summary>
    /// The format arguments go in the order name, current version, new version. Each translation's
    /// placeholders 0 to 2 must keep that order, or the labels swap.
    /// </summary>
    [Serializable]
    public class TaskUpgradeVmHardwareVersion : Zalvitec.TaskFramework.Task
    {
        /// <summary>
        /// The constructor for the task that uprades the vm-s hardware version.
        /// </summary>
        /// <param name="parent">The parent</param>
        /// <param name="name">The name of the VM</param>
        /// <param name="currentVersion">The current hardware version</param>
        /// <param name="newVersion">The new hw versions</param>
        public TaskUpgradeVmHardwareVersion(IProgressable parent, string name, string currentVersion, string newVersion)
            : base(parent, string.Format(ixleVanCommonStrings.TaskUpgradeVmHardwareVersion_coredomain, name, currentVersion, newVersion))
        {
        }
    }
}
