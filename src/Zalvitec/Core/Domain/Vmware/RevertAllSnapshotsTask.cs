/*
 * Declares a serializable task for reverting all of a VM's snapshots, whose base text formats the
 * VM name into a localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class RevertAllSnapshotsTask : Zalvitec.TaskFramework.Task
    {
        public RevertAllSnapshotsTask(IProgressable parent, string virtualMachineName) : 
            base(parent, string.Format(ixleVanCommonStrings.TaskRevertAllSnapshots, virtualMachineName))
        {
        }
    }
}
