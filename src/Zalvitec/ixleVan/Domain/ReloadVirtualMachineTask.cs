/*
 * A serializable framework task with no members beyond its constructor. The constructor passes the
 * parent and the localized TaskReloadVirtualMachine text to the base Task.
 */
using Zalvitec.TaskFramework;
using System;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for ReloadVirtualMachineTask.
    /// </summary>
    [Serializable]
    public class ReloadVirtualMachineTask : Zalvitec.TaskFramework.Task
    {
        public ReloadVirtualMachineTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskReloadVirtualMachine)
        {
        }
    }
}
