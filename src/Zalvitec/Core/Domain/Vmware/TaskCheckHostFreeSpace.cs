/*
 * Declares a serializable task for checking host free space, whose base text is the caller's
 * string, passed unchanged.
 */
using System;
using Zalvitec.TaskFramework;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public class TaskCheckHostFreeSpace: Zalvitec.TaskFramework.Task
    {
        public TaskCheckHostFreeSpace(IProgressable parent, string taskName) :
            base(parent, taskName)
        {
        }
    }
}
