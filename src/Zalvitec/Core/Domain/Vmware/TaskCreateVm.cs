/*
 * Declares a serializable task for creating a VM, whose base text formats the given name into a
 * localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskCreateVm : Zalvitec.TaskFramework.Task
    {
        public TaskCreateVm(IProgressable parent, string name)
            : base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskCreateVm_coreDomain, name))
        {
        }
    }
}
