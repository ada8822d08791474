/*
 * Carries one backup group record as four properties: an id, a name and two flags. Each setter
 * compares the incoming value with its backing field and calls the inherited PropertyHasChanged
 * only when they differ, so assigning the current value again skips that call. The full
 * constructor writes the fields directly, so building an object with it makes no
 * PropertyHasChanged call at all. The empty constructor leaves the id at Guid.Empty, the name at
 * an empty string and both flags false.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for BackupGroup database object
    /// </summary>
    [Serializable]
    public class BackupGroupDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BackupGroupDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public BackupGroupDTO(System.Guid backupGroupId, string backupGroupName, bool isDeleted, bool physicalGroup)
        {
            // Fields are assigned as given, with no checks; passing null for backupGroupName
            // replaces the string.Empty default with null, and a later set back to "" then counts
            // as a change.
            _backupGroupId = backupGroupId;
            _backupGroupName = backupGroupName;
            _isDeleted = isDeleted;
            _physicalGroup = physicalGroup;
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
        /// Encapsulated field for BackupGroupName
        /// </summary>
        private string _backupGroupName = string.Empty;
        public string BackupGroupName
        {
            get { return _backupGroupName; }
            set
            {
                // String != compares characters, not references, so assigning a different string
                // instance with the same text is not treated as a change.
                if (_backupGroupName != value)
                {
                    _backupGroupName = value;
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
                // Toggling true and then false calls PropertyHasChanged twice and ends on the
                // starting value; the calls are not collapsed.
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for PhysicalGroup
        /// </summary>
        private bool _physicalGroup;
        public bool PhysicalGroup
        {
            get { return _physicalGroup; }
            set
            {
                if (_physicalGroup != value)
                {
                    _physicalGroup = value;
                    PropertyHasChanged();
                }
            }
        }

    }
}
