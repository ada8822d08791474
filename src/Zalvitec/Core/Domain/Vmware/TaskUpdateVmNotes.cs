/*
 * Declares a serializable task for updating a VM's notes, whose base text formats the name into a
 * localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskUpdateVmNotes: Zalvitec.TaskFramework.Task
    {
        public TaskUpdateVmNotes(IProgressable parent, string name)
            : base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskUpdateVmNotes, name))
        {
        }
    }
}
