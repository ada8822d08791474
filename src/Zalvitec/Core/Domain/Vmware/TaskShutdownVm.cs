/*
 * Declares a serializable task for shutting down a VM, whose base text formats the name into a
 * localized template.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    using System;

    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.TaskFramework;

    [Serializable]
    public class TaskShutdownVm: Zalvitec.TaskFramework.Task
    {
        public TaskShutdownVm(IProgressable parent, string name)
            : base(parent, string.Format(ixleVanCommonStrings.TaskShutdownVM, name))
        {
        }
    }
}
