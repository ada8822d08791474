/*
 * Declares a serializable task for powering on a VM, whose base text formats the name into a
 * localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskPowerOnVm: Zalvitec.TaskFramework.Task
    {
        public TaskPowerOnVm(IProgressable parent, string name)
            : base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskPowerOnVM, name))
        {
        }
    }
}
