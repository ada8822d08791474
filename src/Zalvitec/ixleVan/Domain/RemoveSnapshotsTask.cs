using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RemoveSnapshotsTask : Zalvitec.TaskFramework.Task
    {
        public RemoveSnapshotsTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskRemoveSnapshotsTask)
        {
        }
    }
}
