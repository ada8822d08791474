using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class UnRegisterTask : Zalvitec.TaskFramework.Task
    {
        public UnRegisterTask(IProgressable parent, string virtualMachineName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskUnRegisterVM, virtualMachineName))
        {
        }
    }
}
