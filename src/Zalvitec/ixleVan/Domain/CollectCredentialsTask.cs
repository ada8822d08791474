using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CollectCredentialsTask : Zalvitec.TaskFramework.Task
    {
        public CollectCredentialsTask(IProgressable parent, string name)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCollectCredentials, name))
        {
        }
    }
}
