using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class StampMetadataTask : Zalvitec.TaskFramework.Task
    {
        public StampMetadataTask(IProgressable parent, string repositoryName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskStampMetadata, repositoryName))
        {
        }
    }
}
