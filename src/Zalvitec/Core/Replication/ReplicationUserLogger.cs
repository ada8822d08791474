/*
 * Extends UserLogger so that each message, formatted message, error, warning and separator is
 * written by the base logger and then followed by a call to the notifier's
 * ReplicationUserLogUpdate. The notifier is stored without a check and called on every write.
 */
using System;

namespace Zalvitec.Core.Replication
{
    using Zalvitec.Core.Replication.Interfaces;
    using Zalvitec.Loggers;

    public class ReplicationUserLogger : UserLogger
    {
        public ReplicationUserLogger(IReplicationProgressNotifier notifier, string rootName, string folderName, string taskNameToLog, Guid taskIdToLog, Func<IUserLogger> internalLoggerCreator = null)
            : base(rootName, folderName, taskNameToLog, taskIdToLog, internalLoggerCreator)
        {
            _notifier = notifier;
        }

        /// <summary>
        /// If this is null, each override throws after the base write has already happened.
        /// </summary>
        private readonly IReplicationProgressNotifier _notifier;

        public override void WriteMessage(string msg)
        {
            // The base write comes first, so anything reacting to the update notice can already
            // read the new entry.
            base.WriteMessage(msg);
            _notifier.ReplicationUserLogUpdate();
        }

        public override void WriteMessage(string stringFormat, params object[] args)
        {
            base.WriteMessage(stringFormat, args);
            _notifier.ReplicationUserLogUpdate();
        }

        public override void WriteError(Exception ex)
        {
            base.WriteError(ex);
            _notifier.ReplicationUserLogUpdate();
        }

        public override void WriteWarning(string stringFormat, params object[] args)
        {
            base.WriteWarning(stringFormat, args);
            _notifier.ReplicationUserLogUpdate();
        }

        public override void WriteSeparator()
        {
            base.WriteSeparator();
            _notifier.ReplicationUserLogUpdate();
        }
    }
}
