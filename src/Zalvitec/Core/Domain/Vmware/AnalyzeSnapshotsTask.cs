/*
 * Declares a serializable framework task for analyzing snapshots, passing the parent and one fixed
 * localized string to the base Task.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class AnalyzeSnapshotsTask: Zalvitec.TaskFramework.Task
    {
        public AnalyzeSnapshotsTask(IProgressable parent):base
            (parent,ixleVanCommonStrings.TaskAnalyzeSnapshots)
        {
        }
    }
}
