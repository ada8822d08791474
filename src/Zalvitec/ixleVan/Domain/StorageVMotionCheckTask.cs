using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class StorageVMotionCheckTask : Zalvitec.TaskFramework.Task
    {
        public StorageVMotionCheckTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskCheckForStorageVMotion)
        {
        }
    }
}
