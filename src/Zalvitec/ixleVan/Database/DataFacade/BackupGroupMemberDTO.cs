/*
 * Carries one backup group member record: its own id, the id of the group it belongs to, a node
 * name, a connection id, a text object id and a flag. Every property follows the same rule,
 * storing the value and calling the inherited PropertyHasChanged only when it differs from the
 * stored one. The all-parameters constructor fills the fields directly, without going through the
 * setters, so a freshly built object has had no PropertyHasChanged call. With the empty
 * constructor both Guid ids are Guid.Empty, both strings are empty and the flag is false.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for BackupGroupMember database object
    /// </summary>
    [Serializable]
    public class BackupGroupMemberDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BackupGroupMemberDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public BackupGroupMemberDTO(System.Guid backupGroupMemberId, System.Guid backupGroupId, string nodeName, System.Guid inventorySourceConnectionId, string inventoryNodeVirtualizationObjectId, bool isDeleted)
        {
            // Parameter order matters here: backupGroupMemberId comes before backupGroupId and
            // both are Guids, so swapping them compiles silently and stores each id in the other's
            // field.
            _backupGroupMemberId = backupGroupMemberId;
            _backupGroupId = backupGroupId;
            _nodeName = nodeName;
            _inventorySourceConnectionId = inventorySourceConnectionId;
            _inventoryNodeVirtualizationObjectId = inventoryNodeVirtualizationObjectId;
            _isDeleted = isDeleted;
        }

        /// <summary>
        /// Encapsulated field for BackupGroupMemberId
        /// </summary>
        private System.Guid _backupGroupMemberId = System.Guid.Empty;
        public System.Guid BackupGroupMemberId
        {
            get { return _backupGroupMemberId; }
            set
            {
                // Guid comparison is by value, so assigning a newly parsed Guid equal to the
                // stored one is not a change and skips the call.
                if (_backupGroupMemberId != value)
                {
                    _backupGroupMemberId = value;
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
                if (_backupGroupId != value)
                {
                    _backupGroupId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for NodeName
        /// </summary>
        private string _nodeName = string.Empty;
        public string NodeName
        {
            get { return _nodeName; }
            set
            {
                if (_nodeName != value)
                {
                    _nodeName = value;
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
                // This Guid defaults to Guid.Empty rather than being nullable, so an unset
                // connection and one explicitly set to Guid.Empty look the same to callers.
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
                // This id is held as free text rather than a Guid, so no format is checked; any
                // string, including null, is stored, and null versus "" counts as a change.
                if (_inventoryNodeVirtualizationObjectId != value)
                {
                    _inventoryNodeVirtualizationObjectId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for IsDeleted
        /// </summary>
        private bool _isDeleted;
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Setting the same flag value again leaves the object untouched and makes no
                // PropertyHasChanged call.
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    PropertyHasChanged();
                }
            }
        }

    }
}
