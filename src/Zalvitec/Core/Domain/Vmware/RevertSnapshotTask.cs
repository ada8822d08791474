/*
 * Declares a serializable task for reverting a VM snapshot, whose base text formats the VM name
 * into a localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class RevertSnapshotTask: Zalvitec.TaskFramework.Task
    {
        public RevertSnapshotTask(IProgressable parent, string virtualMachineName) : 
            base(parent, string.Format(ixleVanCommonStrings.TaskRevertSnapshot, virtualMachineName))
        {
        }
    }
}
