using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RestoreDiskTask : Zalvitec.TaskFramework.Task
    {
        public RestoreDiskTask(IProgressable parent, string diskName, string virtualMachineName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskRestoreDisk, diskName, virtualMachineName))
        {
        }
    }
}
