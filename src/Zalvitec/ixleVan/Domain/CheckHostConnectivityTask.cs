using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class CheckHostConnectivityTask : Zalvitec.TaskFramework.Task
    {
        public CheckHostConnectivityTask(IProgressable parent, string hostName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCheckHostConnectivity, hostName))
        {
        }
    }
}
