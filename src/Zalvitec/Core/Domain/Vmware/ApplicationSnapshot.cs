/*
 * Base for snapshot-producing application objects that pair an API connection with a snapshot type
 * and build the name and description text written onto a snapshot. SnapshotDescription combines
 * ApplicationName, Version, a mapping of the snapshot type, and the local machine, user and time
 * into DescriptionStringFormat, and derived classes may override the name, version and text
 * properties. The class also carries five task events and hands them, with a target IProgressable,
 * to the Progressable attach and detach helpers.
 */
using System;
using System.Reflection;
using Zalvitec.TaskFramework;

namespace Zalvitec.Core.Domain.Vmware
{
    public abstract class ApplicationSnapshot : IProgressable
    {
        #region Constructors

        /// <summary>
        /// The type is fixed at construction and read-only afterwards, while ConnectionInfo can
        /// still be replaced through its setter.
        /// </summary>
        protected ApplicationSnapshot(ApiConnection connectionInfo, Snapshot.SnapshotType type)
        {
            ConnectionInfo = connectionInfo;
            _type = type;
        }

        #endregion Constructors

        #region Properties

        public ApiConnection ConnectionInfo { get; set; }

        public virtual string ApplicationName
        {
            get { return "ixleVan"; }
        }

        public Snapshot.SnapshotType SnapshotType
        {
            get { return _type; }
        }

        private readonly Snapshot.SnapshotType _type;

        public virtual string SnapshotName
        {
            // Built from ApplicationName, so an override of that property changes the snapshot
            // name as well.
            get { return string.Format("Created by {0} (do NOT modify or delete!)", ApplicationName); }
        }

        public virtual string SnapshotDescription
        {
            get
            {
                string type, subType;
                // Maps each snapshot type to a main type and a subtype; for example
                // BackupIncremental gives "Backup" and "Incremental", and any value not listed
                // falls to "Unknown" for both.
                switch (SnapshotType)
                {
                    case Snapshot.SnapshotType.ThirdParty:
                        type = "ThirdParty";
                        subType = "Unknown";
                        break;
                    case Snapshot.SnapshotType.Zalvitec:
                        type = "Zalvitec";
                        subType = "Unknown";
                        break;
                    case Snapshot.SnapshotType.BackupFull:
                        type = "Backup";
                        subType = "Full";
                        break;
                    case Snapshot.SnapshotType.BackupDifferential:
                        type = "Backup";
                        subType = "Differential";
                        break;
                    case Snapshot.SnapshotType.BackupIncremental:
                        type = "Backup";
                        subType = "Incremental";
                        break;
                    case Snapshot.SnapshotType.ReplicationDifferential:
                        type = "Replication";
                        subType = "Differential";
                        break;
                    case Snapshot.SnapshotType.ReplicationHybrid:
                        type = "Replication";
                        subType = "Hybrid";
                        break;
                    case Snapshot.SnapshotType.Restore:
                        type = "Restore";
                        subType = "Normal";
                        break;
                    default:
                        type = "Unknown";
                        subType = "Unknown";
                        break;
                }
                // The arguments fill the seven placeholders of DescriptionStringFormat in order,
                // so the subtype lands in the "Process" field; the time is local and taken on each
                // read, so two reads can differ.
                return string.Format(DescriptionStringFormat, ApplicationName, Version, type, subType,
                                     System.DateTime.Now, System.Environment.MachineName, System.Environment.UserName);
            }
        }

        /// <summary>
        /// Public and static, so other code can use the same field layout without an instance.
        /// </summary>
        public static string DescriptionStringFormat
        {
            get { return "Application: {0}; Version: {1}; Type: {2}; Process: {3}; Time: {4}; Machine: {5}; User: {6};"; }
        }

        /// <summary>
        /// Returns the regex pattern that snaps starting with "Consolidated Helper" or "Consolidate Helper" are using.
        /// </summary>
        /// <value>The consolidated helper description pattern.</value>
        public static string ConsolidatedHelperDescriptionPattern
        {
            get { return "(^Consolidated Helper)|(^Consolidate Helper)"; }
        }

        public virtual string Version
        {
            get
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                if (asm == null)
                {
                    return string.Format("Unknown.Unknown.Unknown (build Unknown)");
                }
                return string.Format("{0}.{1}.{2} (build {3})", asm.GetName().Version.Major, asm.GetName().Version.Minor,
                                     asm.GetName().Version.Build, asm.GetName().Version.Revision);
            }
        }

        #endregion Properties

        #region IProgressable Members

        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
        public event EventHandler<TaskEventArgs> TaskCompleted;
        public event EventHandler<TaskEventArgs> TaskAborted;
        public event EventHandler<TaskFailedEventArgs> TaskFailed;
        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

        /// <summary>
        /// Explicit interface member, so callers reach it only through an IProgressable reference;
        /// each of the five events is passed with the target to its matching Progressable attach
        /// helper.
        /// </summary>
        void IProgressable.AttachHandlers(IProgressable target)
        {
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// Calls the detach helpers for the same five events, in the same order as AttachHandlers.
        /// </summary>
        void IProgressable.DetachHandlers(IProgressable target)
        {
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// Explicit auto-property with no other use in this class; it is reachable only through the
        /// interface.
        /// </summary>
        bool IProgressable.Asynchronous { get; set; }

        #endregion IProgressable Members
    }
}
