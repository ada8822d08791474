/*
 * A serializable framework task with no added behaviour. It is named by formatting the localized
 * TaskCalculateDiskSignature text with the disk, bus and unit numbers, in that order.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for CalculateSignatureTask.
    /// </summary>
    [Serializable]
    public class CalculateSignatureTask : Zalvitec.TaskFramework.Task
    {
        public CalculateSignatureTask(IProgressable parent, int diskNumber, int busNumber, int unitNumber)
            : base(parent, string.Format(ixleVanCommonStrings.TaskCalculateDiskSignature, diskNumber, busNumber, unitNumber))
        {
        }
    }
}
