/*
 * Declares a serializable task for the host VC management check, whose base text formats the host
 * name into a localized template.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskCheckForHostVCManagement: Zalvitec.TaskFramework.Task
    {
        public TaskCheckForHostVCManagement(IProgressable parent, string hostName) :
            base(parent, string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskCheckHostMaintenceMode, hostName))
        {
        }
    }
}
