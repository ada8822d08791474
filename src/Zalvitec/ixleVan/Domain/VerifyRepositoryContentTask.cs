using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class VerifyRepositoryContentTask : Zalvitec.TaskFramework.Task
    {
        public VerifyRepositoryContentTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.VerifyRepositoryContent)
        {
        }
    }
}
