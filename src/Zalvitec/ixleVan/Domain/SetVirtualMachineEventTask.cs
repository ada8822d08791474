using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class SetVirtualMachineEventTask : Zalvitec.TaskFramework.Task
    {
        public SetVirtualMachineEventTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskSetVirtualMachineEvent)
        {
        }
    }
}
