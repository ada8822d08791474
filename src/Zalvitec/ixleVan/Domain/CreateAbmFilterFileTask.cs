using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CreateAbmFilterFileTask : Zalvitec.TaskFramework.Task
    {
        public CreateAbmFilterFileTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskCreateAbmFilterFile)
        {
        }
    }
}
