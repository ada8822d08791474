/*
 * Carries one disk mount record: an id, a last alive time, connection details such as port,
 * address, version, object reference and snapshot name, file names, a transport method, a temp
 * directory and optional timeout, a user name with a password byte array, a command parameter, a
 * target type code and an appliance uuid. Every property stores its value and calls the inherited
 * PropertyHasChanged only when it differs from the stored one. The all-parameters constructor
 * writes all seventeen fields directly, without change calls. Some strings default to empty and
 * others to null, and the password array is held by reference.
 */
using System;


namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for DiskMount database object
    /// </summary>
    [Serializable]
    public class DiskMountDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public DiskMountDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public DiskMountDTO(System.Guid diskMountId, System.DateTime aliveTime, string port, string address, string stubFileName, string baseFlatFileName, string connectionVersion, string moRef, string snapshotName, int transportMethod, string vixTmpDir, Nullable<int> vixTimeoutInSeconds, string username, byte[] password, string deviceCommandParameter, byte targetTypeId, string virtualApplianceUuid)
        {
            // Seventeen positional parameters, eleven of them strings, so swapping two string
            // arguments compiles and stores each value in the wrong field; named arguments at call
            // sites avoid this.
            _diskMountId = diskMountId;
            // Stored as given; no time zone or Kind conversion is applied.
            _aliveTime = aliveTime;
            _port = port;
            _address = address;
            _stubFileName = stubFileName;
            _baseFlatFileName = baseFlatFileName;
            _connectionVersion = connectionVersion;
            _moRef = moRef;
            _snapshotName = snapshotName;
            // The transport method is a plain int with no check against known values.
            _transportMethod = transportMethod;
            _vixTmpDir = vixTmpDir;
            // Null means no timeout was supplied and stays distinct from 0.
            _vixTimeoutInSeconds = vixTimeoutInSeconds;
            _username = username;
            // The caller's array is stored as is, not copied, so later changes the caller makes to
            // that array are visible through Password.
            _password = password;
            _deviceCommandParameter = deviceCommandParameter;
            _targetTypeId = targetTypeId;
            _virtualApplianceUuid = virtualApplianceUuid;
        }

        /// <summary>
        /// Encapsulated field for DiskMountId
        /// </summary>
        private System.Guid _diskMountId = System.Guid.Empty;
        public System.Guid DiskMountId
        {
            get { return _diskMountId; }
            set
            {
                if (_diskMountId != value)
                {
                    _diskMountId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for AliveTime
        /// </summary>
        private DateTime _aliveTime;
        public DateTime AliveTime
        {
            get { return _aliveTime; }
            set
            {
                // DateTime comparison looks only at ticks and ignores Kind, so the same clock
                // value in Local and Utc forms counts as equal and makes no change call.
                if (_aliveTime != value)
                {
                    _aliveTime = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for Port
        /// </summary>
        private string _port;
        /// <summary>
        /// The port is kept as text and never parsed here, so any string, including null or a
        /// non-number, is accepted.
        /// </summary>
        public string Port
        {
            get { return _port; }
            set
            {
                if (_port != value)
                {
                    _port = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for Address
        /// </summary>
        private string _address = string.Empty;
        public string Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for StubFileName
        /// </summary>
        private string _stubFileName;
        /// <summary>
        /// This field has no initializer, so after the empty constructor StubFileName is null;
        /// BaseFlatFileName and VirtualApplianceUuid behave the same way.
        /// </summary>
        public string StubFileName
        {
            get { return _stubFileName; }
            set
            {
                if (_stubFileName != value)
                {
                    _stubFileName = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for BaseFlatFileName
        /// </summary>
        private string _baseFlatFileName;
        public string BaseFlatFileName
        {
            get { return _baseFlatFileName; }
            set
            {
                if (_baseFlatFileName != value)
                {
                    _baseFlatFileName = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for ConnectionVersion
        /// </summary>
        private string _connectionVersion = string.Empty;
        public string ConnectionVersion
        {
            get { return _connectionVersion; }
            set
            {
                if (_connectionVersion != value)
                {
                    _connectionVersion = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for MoRef
        /// </summary>
        private string _moRef = string.Empty;
        public string MoRef
        {
            get { return _moRef; }
            set
            {
                if (_moRef != value)
                {
                    _moRef = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for SnapshotName
        /// </summary>
        private string _snapshotName = string.Empty;
        public string SnapshotName
        {
            get { return _snapshotName; }
            set
            {
                if (_snapshotName != value)
                {
                    _snapshotName = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for TransportMethod
        /// </summary>
        private int _transportMethod;
        public int TransportMethod
        {
            get { return _transportMethod; }
            set
            {
                // Setting 2 when 2 is stored skips the call; any different integer stores and
                // calls once.
                if (_transportMethod != value)
                {
                    _transportMethod = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for VixTmpDir
        /// </summary>
        private string _vixTmpDir = string.Empty;
        public string VixTmpDir
        {
            get { return _vixTmpDir; }
            set
            {
                if (_vixTmpDir != value)
                {
                    _vixTmpDir = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for VixTimeoutInSeconds
        /// </summary>
        private Nullable<int> _vixTimeoutInSeconds;
        public Nullable<int> VixTimeoutInSeconds
        {
            get { return _vixTimeoutInSeconds; }
            set
            {
                // null to 0 is a change and calls PropertyHasChanged; null to null is not.
                if (_vixTimeoutInSeconds != value)
                {
                    _vixTimeoutInSeconds = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for Username
        /// </summary>
        private string _username = string.Empty;
        public string Username
        {
            get { return _username; }
            set
            {
                if (_username != value)
                {
                    _username = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for Password
        /// </summary>
        private byte[] _password;
        public byte[] Password
        {
            // The getter returns the stored array itself, so a caller can change its bytes without
            // going through the setter.
            get { return _password; }
            set
            {
                // Arrays are compared by reference, not content: assigning a new array with
                // identical bytes still counts as a change, while changing bytes inside the stored
                // array makes no call.
                if (_password != value)
                {
                    _password = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for DeviceCommandParameter
        /// </summary>
        private string _deviceCommandParameter = string.Empty;
        public string DeviceCommandParameter
        {
            get { return _deviceCommandParameter; }
            set
            {
                if (_deviceCommandParameter != value)
                {
                    _deviceCommandParameter = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for TargetTypeId
        /// </summary>
        private byte _targetTypeId;
        public byte TargetTypeId
        {
            get { return _targetTypeId; }
            set
            {
                // A byte holds 0 to 255 and is stored without any check on its value.
                if (_targetTypeId != value)
                {
                    _targetTypeId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for VirtualApplianceUuid
        /// </summary>
        private string _virtualApplianceUuid;
        public string VirtualApplianceUuid
        {
            get { return _virtualApplianceUuid; }
            set
            {
                // Starts as null after the empty constructor, so setting it to "" is a change.
                if (_virtualApplianceUuid != value)
                {
                    _virtualApplianceUuid = value;
                    PropertyHasChanged();
                }
            }
        }
    }
}
