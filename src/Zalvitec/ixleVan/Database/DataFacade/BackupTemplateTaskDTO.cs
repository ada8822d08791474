/*
 * Carries one backup template task record that ties a template version to a node, a repository and
 * a backup group through Guid ids, plus the node's text object id and name. Each setter stores its
 * value and calls the inherited PropertyHasChanged only when the value differs from the stored
 * one. The all-parameters constructor writes the fields directly, so it makes no
 * PropertyHasChanged call. With the empty constructor all five Guids are Guid.Empty and both
 * strings are empty.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for BackupTemplateTask database object
    /// </summary>
    [Serializable]
    public class BackupTemplateTaskDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BackupTemplateTaskDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public BackupTemplateTaskDTO(System.Guid backupTemplateTaskId, System.Guid templateVersionId, System.Guid inventorySourceConnectionId, string inventoryNodeVirtualizationObjectId, string inventoryNodeName, System.Guid repositoryId, System.Guid backupGroupId)
        {
            // Five of the seven parameters are Guids and two are strings, so positional arguments
            // in the wrong order compile and store ids in the wrong fields without any error here.
            _backupTemplateTaskId = backupTemplateTaskId;
            _templateVersionId = templateVersionId;
            _inventorySourceConnectionId = inventorySourceConnectionId;
            // Stored as given: a null argument replaces the string.Empty default, and a later set
            // to "" then counts as a change.
            _inventoryNodeVirtualizationObjectId = inventoryNodeVirtualizationObjectId;
            // The node name is kept as a plain copy of whatever text is passed in; nothing here
            // checks that it matches the object id.
            _inventoryNodeName = inventoryNodeName;
            _repositoryId = repositoryId;
            _backupGroupId = backupGroupId;
        }

        /// <summary>
        /// Encapsulated field for BackupTemplateTaskId
        /// </summary>
        private System.Guid _backupTemplateTaskId = System.Guid.Empty;
        public System.Guid BackupTemplateTaskId
        {
            get { return _backupTemplateTaskId; }
            set
            {
                // Guid comparison is by value, so reassigning an equal id makes no
                // PropertyHasChanged call.
                if (_backupTemplateTaskId != value)
                {
                    _backupTemplateTaskId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for TemplateVersionId
        /// </summary>
        private System.Guid _templateVersionId = System.Guid.Empty;
        public System.Guid TemplateVersionId
        {
            get { return _templateVersionId; }
            set
            {
                if (_templateVersionId != value)
                {
                    // None of the Guid ids is nullable, so an absent reference can only be
                    // represented as Guid.Empty.
                    _templateVersionId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for InventorySourceConnectionId
        /// </summary>
        private System.Guid _inventorySourceConnectionId = System.Guid.Empty;
        public System.Guid InventorySourceConnectionId
        {
            get { return _inventorySourceConnectionId; }
            set
            {
                if (_inventorySourceConnectionId != value)
                {
                    _inventorySourceConnectionId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for InventoryNodeVirtualizationObjectId
        /// </summary>
        private string _inventoryNodeVirtualizationObjectId = string.Empty;
        public string InventoryNodeVirtualizationObjectId
        {
            get { return _inventoryNodeVirtualizationObjectId; }
            set
            {
                if (_inventoryNodeVirtualizationObjectId != value)
                {
                    _inventoryNodeVirtualizationObjectId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for InventoryNodeName
        /// </summary>
        private string _inventoryNodeName = string.Empty;
        public string InventoryNodeName
        {
            get { return _inventoryNodeName; }
            set
            {
                if (_inventoryNodeName != value)
                {
                    _inventoryNodeName = value;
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
        /// Encapsulated field for BackupGroupId
        /// </summary>
        private System.Guid _backupGroupId = System.Guid.Empty;
        public System.Guid BackupGroupId
        {
            get { return _backupGroupId; }
            set
            {
                // Guid.Empty is also what the empty constructor leaves here, so a task built that
                // way refers to no particular group until this is set.
                if (_backupGroupId != value)
                {
                    _backupGroupId = value;
                    PropertyHasChanged();
                }
            }
        }

    }
}
