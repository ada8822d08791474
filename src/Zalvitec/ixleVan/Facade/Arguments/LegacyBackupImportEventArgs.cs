/*
 * Reports the state of a legacy backup import task keyed by a GUID: whether it finished, was
 * scheduled or succeeded, plus the task name and a message. All values stay settable after
 * construction.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class LegacyBackupImportEventArgs : IdentifierEventArgs
    {
        public LegacyBackupImportEventArgs(Guid id,bool finished, string name, bool scheduled,bool succeeeded, string message) :base(id)
        {
            Finished = finished;
            TaskName = name;
            Scheduled = scheduled;
            Succeeded = succeeeded;
            Message = message;
        }

        public bool Finished { get; set; }

        public string TaskName { get; set; }

        public bool Scheduled { get; set; }

        public bool Succeeded { get; set; }

        public string Message { get; set; }
    }
}
