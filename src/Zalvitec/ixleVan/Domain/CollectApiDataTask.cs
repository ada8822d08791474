using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CollectApiDataTask : Zalvitec.TaskFramework.Task
    {
        public CollectApiDataTask(IProgressable parent, string name)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCollectApiData, name))
        {
        }
    }
}
