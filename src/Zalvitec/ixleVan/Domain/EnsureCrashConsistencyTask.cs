/*
 * A serializable framework task that only supplies its parent and the localized
 * TaskEnsureCrashConsistency name to the base Task. It declares nothing else.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for EnsureCrashConsistencyTask.
    /// </summary>
    [Serializable]
    public class EnsureCrashConsistencyTask : Zalvitec.TaskFramework.Task
    {
        public EnsureCrashConsistencyTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskEnsureCrashConsistency)
        {
        }

    }
}
