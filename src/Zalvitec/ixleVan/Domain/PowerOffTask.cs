using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class PowerOffTask : Zalvitec.TaskFramework.Task
    {
        public PowerOffTask(IProgressable parent, string virtualMachineName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskPowerOffVM, virtualMachineName))
        {
        }
    }
}
