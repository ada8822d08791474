/*
 * Declares a serializable task for removing a VM snapshot, whose base text formats the VM name
 * into a localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class RemoveSnapshotTask : Zalvitec.TaskFramework.Task
    {
        public RemoveSnapshotTask(IProgressable parent, string virtualMachineName) : 
            base(parent, string.Format(ixleVanCommonStrings.TaskRemoveSnapshot, virtualMachineName))
        {
            }
    }
}
