/*
 * Declares a serializable framework task with no behaviour of its own. Its constructor passes the
 * parent and the localized TaskAcquireLocks text to the base Task.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for AcquireLocksTask.
    /// </summary>
    [Serializable]
    public class AcquireLocksTask : Zalvitec.TaskFramework.Task
    {
        public AcquireLocksTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskAcquireLocks)
        {
        }
    }
}
