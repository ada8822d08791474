/*
 * Declares a serializable task for disabling a VM's networks, whose base text formats the name
 * into a localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;


namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskDisableVmNetworks: Zalvitec.TaskFramework.Task
    {
        public TaskDisableVmNetworks(IProgressable parent, string name)
            : base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskDisableVmNetworks, name))
        {
        }
    }
}
