/*
 * Carries one backup task record: a task id, an optional connection id, a repository id, an
 * optional save point id and a repository display name. Each setter stores its value and calls the
 * inherited PropertyHasChanged only when the new value differs from the stored one. The two
 * optional ids are nullable Guids, so "no value" is kept apart from Guid.Empty. The full
 * constructor sets the first four fields directly and leaves RepositoryDisplayName at an empty
 * string.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for BackupTask database object
    /// </summary>
    [Serializable]
    public class BackupTaskDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BackupTaskDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public BackupTaskDTO(System.Guid taskId, System.Nullable<System.Guid> inventorySourceConnectionId, System.Guid repositoryId, System.Nullable<System.Guid> savePointId)
        {
            // RepositoryDisplayName is not among the parameters, so after this constructor it is
            // still "" and must be set through its property, which makes a PropertyHasChanged call
            // if the value differs.
            _taskId = taskId;
            _inventorySourceConnectionId = inventorySourceConnectionId;
            _repositoryId = repositoryId;
            _savePointId = savePointId;
        }

        /// <summary>
        /// Encapsulated field for TaskId
        /// </summary>
        private System.Guid _taskId = System.Guid.Empty;
        public System.Guid TaskId
        {
            get { return _taskId; }
            set
            {
                if (_taskId != value)
                {
                    _taskId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for InventorySourceConnectionId
        /// </summary>
        private System.Nullable<System.Guid> _inventorySourceConnectionId;
        public System.Nullable<System.Guid> InventorySourceConnectionId
        {
            get { return _inventorySourceConnectionId; }
            set
            {
                // Nullable comparison treats null and a value as different, so moving from null to
                // Guid.Empty is a change and calls PropertyHasChanged; null to null and Guid.Empty
                // to Guid.Empty are not.
                if (_inventorySourceConnectionId != value)
                {
                    _inventorySourceConnectionId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for RepositoryId
        /// </summary>
        private System.Guid _repositoryId = System.Guid.Empty;
        public System.Guid RepositoryId
        {
            get { return _repositoryId; }
            set
            {
                if (_repositoryId != value)
                {
                    _repositoryId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for SavePointId
        /// </summary>
        private System.Nullable<System.Guid> _savePointId;
        public System.Nullable<System.Guid> SavePointId
        {
            get { return _savePointId; }
            set
            {
                // Same nullable rule as InventorySourceConnectionId: clearing a set save point id
                // back to null is itself a change.
                if (_savePointId != value)
                {
                    _savePointId = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Encapsulated field for RepositoryDisplayName
        /// </summary>
        string _repositoryDisplayName = "";
        /// <summary>
        /// This field has no private modifier but is private by C# default, and it is initialised
        /// to an empty string, not null.
        /// </summary>
        public string RepositoryDisplayName
        {
            get { return _repositoryDisplayName; }
            set
            {
                if (_repositoryDisplayName != value)
                {
                    _repositoryDisplayName = value;
                    PropertyHasChanged();
                }
            }
        }
    }
}
