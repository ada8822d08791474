using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class ReconfigureVMTask : Zalvitec.TaskFramework.Task
    {
        public ReconfigureVMTask(IProgressable parent, string virtualMachineName, string hostName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskReconfigureVM, virtualMachineName, hostName))
        {
        }
    }
}
