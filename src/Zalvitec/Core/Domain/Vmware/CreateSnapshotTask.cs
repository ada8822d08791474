/*
 * Declares a serializable task for creating a VM snapshot; its base text fills the localized
 * template with the quiesce word plus a trailing space (or an empty string) and then the VM name.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class CreateSnapshotTask: Zalvitec.TaskFramework.Task
    {
        public CreateSnapshotTask(IProgressable parent, bool quiesced, string virtualMachineName):base
            (parent, string.Format(ixleVanCommonStrings.TaskCreateSnapshot,quiesced?ixleVanCommonStrings.Quiesce+" ":string.Empty,virtualMachineName))
        {
        }
    }
}
