using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RevertToSnapshotTask : Zalvitec.TaskFramework.Task
    {
        public RevertToSnapshotTask(IProgressable parent, string virtualMachineName, string snapshotName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskRevertSnapshot, virtualMachineName, snapshotName))
        {
        }
    }
}
