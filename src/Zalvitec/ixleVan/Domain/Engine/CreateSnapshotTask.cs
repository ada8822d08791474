using System;
using Zalvitec.TaskFramework;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Progress of creating the volume snapshot set on a physical machine.
    /// </summary>
    [Serializable]
    public class CreateSnapshotTask : Zalvitec.TaskFramework.Task
    {
        public CreateSnapshotTask(IProgressable parent)
            : base(parent, "Creating the volume snapshots")
        {
        }

        public void FailedWithMessage(string message)
        {
            Failed(new Exception(message));
        }

        public void FailedWithException(Exception exception)
        {
            Failed(exception);
        }
    }
}
