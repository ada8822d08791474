using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class PowerOnTask : Zalvitec.TaskFramework.Task
    {
        public PowerOnTask(IProgressable parent, string virtualMachineName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskPowerOnVM, virtualMachineName))
        {
        }
    }
}
