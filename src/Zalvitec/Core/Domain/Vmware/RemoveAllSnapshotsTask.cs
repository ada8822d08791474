/*
 * Declares a serializable task for removing all of a VM's snapshots, whose base text formats the
 * VM name into a localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class RemoveAllSnapshotsTask: Zalvitec.TaskFramework.Task
    {
        public RemoveAllSnapshotsTask(IProgressable parent, string virtualMachineName) : 
            base(parent, string.Format(ixleVanCommonStrings.TaskRemoveAllSnapshots, virtualMachineName))
        {
            }
    }
}
