using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RelocateVMTask : Zalvitec.TaskFramework.Task
    {
        public RelocateVMTask(IProgressable parent, string virtualMachineName, string datastoreName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskRelocateVM, virtualMachineName, datastoreName))
        {
        }
    }
}
