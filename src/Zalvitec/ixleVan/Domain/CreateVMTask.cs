using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CreateVMTask : Zalvitec.TaskFramework.Task
    {
        public CreateVMTask(IProgressable parent, string virtualMachineName, string hostName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCreateVM, virtualMachineName, hostName))
        {
        }
    }
}
