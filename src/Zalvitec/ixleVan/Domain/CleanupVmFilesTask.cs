using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CleanupVmFilesTask : Zalvitec.TaskFramework.Task
    {
        public CleanupVmFilesTask(IProgressable parent, string virtualMachineName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCleanupVmFiles, virtualMachineName))
        {
        }
    }
}
