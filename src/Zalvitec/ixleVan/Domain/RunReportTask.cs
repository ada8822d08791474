/*
 * A serializable framework task with no added behaviour, named by the localized TaskRunReport
 * text.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RunReportTask : Zalvitec.TaskFramework.Task
    {
        public RunReportTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskRunReport)
        {
        }
    }
}
