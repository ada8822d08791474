/*
 * Records one task inside a backup job, extending JobTaskDTO with the inventory source connection
 * it reads from, the destination repository it writes to and the save point it produced. The
 * five-argument constructor creates a task under a parent job with its destination already fixed.
 * The Guid-only constructor rebuilds a task by identity and leaves the destination fields at their
 * defaults until they are set.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class BackupJobTaskDTO : JobTaskDTO
    {
        /// <summary>
        /// Stays null until a source connection is assigned, so readers must handle a missing
        /// connection.
        /// </summary>
        private Guid? _inventorySourceConnectionId;
        /// <summary>
        /// Starts as an empty string rather than null, so reading the name before it is set gives
        /// "".
        /// </summary>
        private string _inventorySourceName = string.Empty;
        private string _destinationRepositoryName;
        private Guid _destinationRepositoryId;
        private Guid? _savePointId;

        /// <summary>
        /// Parent job, name and status go to the base class; only the destination repository is
        /// kept here.
        /// </summary>
        public BackupJobTaskDTO(Guid parentJobID, string taskName, JobTaskStatusDTO status, Guid destinationRepositoryId, string destinationRepositoryName)
            : base(parentJobID, taskName, status)
        {
            _destinationRepositoryId = destinationRepositoryId;
            _destinationRepositoryName = destinationRepositoryName;
        }

        public BackupJobTaskDTO(Guid id)
            : base(id)
        { }

        /// <summary>
        /// Read-only alias for the inherited ID, giving the same value under a task-specific name.
        /// </summary>
        public Guid TaskId
        {
            get { return ID; }
        }

        public Guid? InventorySourceConnectionId
        {
            get
            {
                return _inventorySourceConnectionId;
            }
            set
            {
                // The inequality test only skips an assignment that would change nothing; the
                // stored value afterwards is the same either way.
                if (_inventorySourceConnectionId != value)
                    _inventorySourceConnectionId = value;
            }
        }

        public string InventorySourceName
        {
            get
            {
                return _inventorySourceName;
            }
            set
            {
                if (_inventorySourceName != value)
                    _inventorySourceName = value;
            }
        }

        public string DestinationRepositoryName
        {
            get
            {
                return _destinationRepositoryName;
            }
            set
            {
                _destinationRepositoryName = value;
            }
        }

        public Guid RepositoryId
        {
            get
            {
                return _destinationRepositoryId;
            }
            set
            {
                _destinationRepositoryId = value;
            }
        }

        public Guid? SavePointId
        {
            get
            {
                return _savePointId;
            }
            set
            {
                if (_savePointId != value)
                    _savePointId = value;
            }
        }
    }
}
