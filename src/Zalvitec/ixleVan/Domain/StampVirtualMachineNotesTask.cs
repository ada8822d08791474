using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class StampVirtualMachineNotesTask : Zalvitec.TaskFramework.Task
    {
        public StampVirtualMachineNotesTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskStampVirtualMachineNotes)
        {
        }
    }
}
