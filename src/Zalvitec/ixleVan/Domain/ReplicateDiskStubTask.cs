/*
 * A serializable framework task without added behaviour. Its name is the localized
 * TaskSetDiskCharacteristics text.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    [Serializable]
    public class ReplicateDiskStubTask : Zalvitec.TaskFramework.Task
    {
        public ReplicateDiskStubTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskSetDiskCharacteristics)
        {
        }
    }
}
