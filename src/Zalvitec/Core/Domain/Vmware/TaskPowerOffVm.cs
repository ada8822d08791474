/*
 * Declares a serializable task for powering off a VM, whose base text formats the name into a
 * localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskPowerOffVm: Zalvitec.TaskFramework.Task
    {
        public TaskPowerOffVm(IProgressable parent, string name)
            : base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskPowerOffVM, name))
        {
        }
    }
}
