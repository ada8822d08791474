using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CheckRepositoryFreeSpaceTask : Zalvitec.TaskFramework.Task
    {
        public CheckRepositoryFreeSpaceTask(IProgressable parent, string repositoryName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCheckRepositoryFreeSpace, repositoryName))
        {
        }
    }
}
