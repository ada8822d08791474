using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CheckMountedDisksTask : Zalvitec.TaskFramework.Task
    {
        public CheckMountedDisksTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskCheckMountedDisks)
        {
        }
    }
}
