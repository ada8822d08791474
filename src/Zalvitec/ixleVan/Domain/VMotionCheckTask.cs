using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class VMotionCheckTask : Zalvitec.TaskFramework.Task
    {
        public VMotionCheckTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskCheckForVMotion)
        {
        }
    }
}
