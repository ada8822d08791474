using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CheckVaValidityTask : Zalvitec.TaskFramework.Task
    {
        public CheckVaValidityTask(IProgressable parent, string virtualApplianceName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCheckVirtualAppliance, virtualApplianceName))
        {
        }
    }
}
