/*
 * Declares a serializable task for refreshing a VM, whose base text formats the name into a
 * localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskRefreshVm : Zalvitec.TaskFramework.Task
    {
        public TaskRefreshVm(IProgressable parent, string name)
            : base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskRefreshVm, name))
        {
        }
    }
}
