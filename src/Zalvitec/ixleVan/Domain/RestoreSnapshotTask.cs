/*
 * A serializable framework task with no added behaviour. It is named by formatting the localized
 * TaskRestoreSnapshot text with name first and vm second.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RestoreSnapshotTask : Zalvitec.TaskFramework.Task
    {
        public RestoreSnapshotTask(IProgressable parent, string name, string vm)
            : base(parent, string.Format(ixleVanCommonStrings.TaskRestoreSnapshot, name, vm))
        {
        }
    }
}
