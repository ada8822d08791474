/*
 * A serializable framework task with no added behaviour, named by the localized TaskRunRestore
 * text.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RunRestoreTask : Zalvitec.TaskFramework.Task
    {
        public RunRestoreTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskRunRestore)
        {
        }
    }
}
