using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RetrieveVMConfigTask : Zalvitec.TaskFramework.Task
    {
        public RetrieveVMConfigTask(IProgressable parent, string virtualMachineName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskRetrievingVMConfig, virtualMachineName))
        {
        }
    }
}
