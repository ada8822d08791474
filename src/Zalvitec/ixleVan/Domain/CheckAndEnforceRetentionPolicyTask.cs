using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CheckAndEnforceRetentionPolicyTask : Zalvitec.TaskFramework.Task
    {
        public CheckAndEnforceRetentionPolicyTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskCheckAndEnforceRetentionPolicy)
        {
        }
    }
}
