/*
 * A serializable framework task with no added behaviour, named by the localized TaskRunBackup
 * text.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RunBackupTask : Zalvitec.TaskFramework.Task
    {
        public RunBackupTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskRunBackup)
        {
        }
    }
}
