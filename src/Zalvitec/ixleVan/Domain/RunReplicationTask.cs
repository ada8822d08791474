/*
 * A serializable framework task adding no behaviour, named by the localized TaskRunReplication
 * text.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class RunReplicationTask : Zalvitec.TaskFramework.Task
    {
        public RunReplicationTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskRunReplication)
        {
        }
    }
}
