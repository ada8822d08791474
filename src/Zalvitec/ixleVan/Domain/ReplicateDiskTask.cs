/*
 * A serializable framework task with no behaviour of its own. It is named by formatting the
 * localized TaskReplicateDisk text with the disk, bus and unit numbers, in that order.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for ReplicateDiskTask.
    /// </summary>
    [Serializable]
    public class ReplicateDiskTask : Zalvitec.TaskFramework.Task
    {
        public ReplicateDiskTask(IProgressable parent, int diskNumber, int busNumber, int unitNumber)
            : base(parent, string.Format(ixleVanCommonStrings.TaskReplicateDisk, diskNumber, busNumber, unitNumber))
        {
        }
    }
}
