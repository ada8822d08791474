using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class DeleteExistingVMTask : Zalvitec.TaskFramework.Task
    {
        public DeleteExistingVMTask(IProgressable parent, string hostName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskDeleteExistingVM, hostName))
        {
        }
    }
}
