/*
 * Declares a serializable task for reconfiguring a VM, whose base text formats the name into a
 * localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskReconfigureVm: Zalvitec.TaskFramework.Task
    {
        public TaskReconfigureVm(IProgressable parent, string name)
            : base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskReconfigureVm_coredomain, name))
        {
        }
    }
}
