/*
 * A serializable framework task with no added behaviour. It is named by formatting the localized
 * TaskDeliverSignature text with virtualMachineName.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class DeliverTask : Zalvitec.TaskFramework.Task
    {
        public DeliverTask(IProgressable parent, string virtualMachineName)
            : base(parent, string.Format(ixleVanCommonStrings.TaskDeliverSignature, virtualMachineName))
        {
        }
    }
}
