/*
 * A serializable framework task that adds no behaviour. Its name is the localized TaskAnalyzeDisk
 * format string filled in with diskNumber.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for AnalyzeDiskTask.
    /// </summary>
    [Serializable]
    public class AnalyzeDiskTask : Zalvitec.TaskFramework.Task
    {
        public AnalyzeDiskTask(IProgressable parent, int diskNumber)
            : base(parent, string.Format(ixleVanCommonStrings.TaskAnalyzeDisk, diskNumber))
        {
        }
    }
}
