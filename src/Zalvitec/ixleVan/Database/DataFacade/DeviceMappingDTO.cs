/*
 * Carries one device mapping record: its id, a byte type code, source and target device values
 * with their display names, and an identifier string. Each stored column's setter calls the
 * inherited PropertyHasChanged only when the new value differs from the stored one.
 * TemplateVersionId is an auto-property that sits outside that pattern: it makes no change call
 * and is not set by the constructor. With the empty constructor SourceDevice and TargetDevice are
 * empty strings, while SourceDeviceName, TargetDeviceName and DeviceIdentifier are null.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for DeviceMapping database object
    /// </summary>
    [Serializable]
    public class DeviceMappingDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public DeviceMappingDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public DeviceMappingDTO(System.Guid deviceMappingId, byte deviceMappingTypeId, string sourceDevice, string sourceDeviceName, string targetDevice, string targetDeviceName, string deviceIdentifier)
        {
            // The five string parameters are easy to mix up by position, since the compiler
            // accepts any order among them and nothing here checks the values.
            _deviceMappingId = deviceMappingId;
            // A byte holds 0 to 255 and is stored without any check.
            _deviceMappingTypeId = deviceMappingTypeId;
            _sourceDevice = sourceDevice;
            // Passing null is accepted; the name fields start out null anyway, so null here
            // matches the empty constructor's state.
            _sourceDeviceName = sourceDeviceName;
            _targetDevice = targetDevice;
            _targetDeviceName = targetDeviceName;
            _deviceIdentifier = deviceIdentifier;
        }

        /// <summary>
        /// Encapsulated field for DeviceMappingId
        /// </summary>
        private System.Guid _deviceMappingId = System.Guid.Empty;
        public System.Guid DeviceMappingId
        {
            get { return _deviceMappingId; }
            set
            {
                if (_deviceMappingId != value)
                {
                    _deviceMappingId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for DeviceMappingTypeId
        /// </summary>
        private byte _deviceMappingTypeId;
        public byte DeviceMappingTypeId
        {
            get { return _deviceMappingTypeId; }
            set
            {
                if (_deviceMappingTypeId != value)
                {
                    _deviceMappingTypeId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for SourceDevice
        /// </summary>
        private string _sourceDevice = string.Empty;
        public string SourceDevice
        {
            get { return _sourceDevice; }
            set
            {
                if (_sourceDevice != value)
                {
                    _sourceDevice = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for SourceDeviceName
        /// </summary>
        private string _sourceDeviceName;
        /// <summary>
        /// Unlike SourceDevice, this field has no initializer, so it is null until set; setting it
        /// to "" is then a change.
        /// </summary>
        public string SourceDeviceName
        {
            get { return _sourceDeviceName; }
            set
            {
                if (_sourceDeviceName != value)
                {
                    _sourceDeviceName = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for TargetDevice
        /// </summary>
        private string _targetDevice = string.Empty;
        /// <summary>
        /// Defaults to an empty string, so changing it to null also counts as a change and calls
        /// PropertyHasChanged.
        /// </summary>
        public string TargetDevice
        {
            get { return _targetDevice; }
            set
            {
                if (_targetDevice != value)
                {
                    _targetDevice = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for TargetDeviceName
        /// </summary>
        private string _targetDeviceName;
        public string TargetDeviceName
        {
            get { return _targetDeviceName; }
            set
            {
                if (_targetDeviceName != value)
                {
                    _targetDeviceName = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for DeviceIdentifier
        /// </summary>
        private string _deviceIdentifier;
        public string DeviceIdentifier
        {
            get { return _deviceIdentifier; }
            set
            {
                // String comparison is by characters, so a different instance with equal text is
                // not a change.
                if (_deviceIdentifier != value)
                {
                    _deviceIdentifier = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// This auto-property has no comparison and never calls PropertyHasChanged; it stays
        /// Guid.Empty after either constructor until assigned.
        /// </summary>
        public Guid TemplateVersionId { get; set; }
    }
}
