/*
 * Carries one catalog record for a save point, disk and partition, together with an optional
 * catalog id, message text and a flag. The six stored columns use setters that call the inherited
 * PropertyHasChanged only when the value differs; the three extra values at the end are
 * auto-properties that never make that call. The full constructor fills only the six stored fields
 * and makes no PropertyHasChanged call, leaving the extra values at their defaults.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for Catalog database object
    /// </summary>
    [Serializable]
    public class CatalogDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public CatalogDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public CatalogDTO(System.Guid savePointId, System.Guid diskVarId, int partitionIndex, System.Nullable<System.Guid> catalogId, string messages, bool isDeleted)
        {
            // BackupTime, RepositotyName and VmName are not parameters, so after this constructor
            // they stay at DateTime default, null and null until assigned.
            _savePointId = savePointId;
            _diskVarId = diskVarId;
            _partitionIndex = partitionIndex;
            _catalogId = catalogId;
            _messages = messages;
            _isDeleted = isDeleted;
        }

        /// <summary>
        /// Encapsulated field for SavePointId
        /// </summary>
        private System.Guid _savePointId = System.Guid.Empty;
        public System.Guid SavePointId
        {
            get { return _savePointId; }
            set
            {
                if (_savePointId != value)
                {
                    _savePointId = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Encapsulated field for DiskVarId
        /// </summary>
        private System.Guid _diskVarId = System.Guid.Empty;
        public System.Guid DiskVarId
        {
            get { return _diskVarId; }
            set
            {
                if (_diskVarId != value)
                {
                    _diskVarId = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Encapsulated field for PartitionIndex
        /// </summary>
        private int _partitionIndex;
        public int PartitionIndex
        {
            get { return _partitionIndex; }
            set
            {
                if (_partitionIndex != value)
                {
                    // No range check is made, so a negative index is stored unchanged.
                    _partitionIndex = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for CatalogId
        /// </summary>
        private System.Nullable<System.Guid> _catalogId;
        public System.Nullable<System.Guid> CatalogId
        {
            get { return _catalogId; }
            set
            {
                // Nullable comparison: null to Guid.Empty is a change, null to null is not.
                if (_catalogId != value)
                {
                    _catalogId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for Messages
        /// </summary>
        private string _messages;
        /// <summary>
        /// This field has no initializer, so with the empty constructor Messages is null, not an
        /// empty string, unlike the string fields in the other records.
        /// </summary>
        public string Messages
        {
            get { return _messages; }
            set
            {
                if (_messages != value)
                {
                    _messages = value;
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
                if (_isDeleted != value)
                {
                    _isDeleted = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// These auto-properties have no comparison and no PropertyHasChanged call, so assigning
        /// them, even to a new value, leaves the change call out.
        /// </summary>
        public DateTime BackupTime { get; set; }

        /// <summary>
        /// The name is spelled RepositotyName; any code that binds to it by name must use that
        /// exact spelling.
        /// </summary>
        public string RepositotyName { get; set; }

        public string VmName { get; set; }

    }
}
