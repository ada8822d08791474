using System;

namespace VIX.Enums
{
	#region Enumerations

	public enum VIX_CAPTURESCREENFORMAT
	{
		PNG = 1,
		PNG_NOCOMPRESS = 2,
	}

	public enum VIX_CLONETYPE
	{
		FULL = 0,
		LINKED = 1,
	}

	/// <summary>
	/// Error codes. Values derived from old vmerrcodes.h.
	/// </summary>
	public enum VIX_E
	{
		VIX_OK = 0,
		PROPERTY_TYPE_MISMATCH = 6005,
		NO_DISPLAY_SERVER = 3043,
		NEED_KEY = 30,
		LICENSE = 32,
		INVALID_UTF8_STRING = 27,
		AUTHENTICATION_FAIL = 35,
		DUPLICATE_NAME = 41,

		/* General errors: 1-999 (Excluding reserved values above). */
		FAIL = 1,
		OUT_OF_MEMORY = 2,
		INVALID_ARG = 3,
		FILE_NOT_FOUND = 4,
		OBJECT_IS_BUSY = 5,
		NOT_SUPPORTED = 6,
		FILE_ERROR = 7,
		DISK_FULL = 8,
		INCORRECT_FILE_TYPE = 9,
		CANCELLED = 10,
		FILE_READ_ONLY = 11,
		FILE_ALREADY_EXISTS = 12,
		FILE_ACCESS_ERROR = 13,
		REQUIRES_LARGE_FILES = 14,
		FILE_ALREADY_LOCKED = 15,
		VMDB = 16,
		NOT_SUPPORTED_ON_REMOTE_OBJECT = 20,
		FILE_TOO_BIG = 21,
		FILE_NAME_INVALID = 22,
		ALREADY_EXISTS = 23,
		BUFFER_TOOSMALL = 24,
		OBJECT_NOT_FOUND = 25,
		HOST_NOT_CONNECTED = 26,
		UNFINISHED_JOB = 29,

		/* Handle Errors: 1000-1999 */
		INVALID_HANDLE = 1000,
		NOT_SUPPORTED_ON_HANDLE_TYPE = 1001,
		TOO_MANY_HANDLES = 1002,

		/* XML errors: 2000-2999 */
		NOT_FOUND = 2000,
		TYPE_MISMATCH = 2001,
		INVALID_XML = 2002,

		/* VM Control Errors: 3000-3999 */
		TIMEOUT_WAITING_FOR_TOOLS = 3000,
		UNRECOGNIZED_COMMAND = 3001,
		OP_NOT_SUPPORTED_ON_GUEST = 3003,  // The requested operation is not supported by vmware tools.
		PROGRAM_NOT_STARTED = 3004,
		CANNOT_START_READ_ONLY_VM = 3005,
		VM_NOT_RUNNING = 3006,
		VM_NOT_RECORDING = 3044,
		VM_NOT_REPLAYING = 3045,
		VM_IS_RUNNING = 3007,
		CANNOT_CONNECT_TO_VM = 3008,
		POWEROP_SCRIPTS_NOT_AVAILABLE = 3009,  // Tools scripts not available. Indicates that the integrity of the tools installation may be compromised.
		NO_GUEST_OS_INSTALLED = 3010,
		VM_INSUFFICIENT_HOST_MEMORY = 3011,  // The host doesn't have sufficient memory to run this virtual machine.
		SUSPEND_ERROR = 3012,                // An error occurred while suspending the virtual machine.
		VM_NOT_ENOUGH_CPUS = 3013,         // The host doesn't have sufficient CPUs to run this virtual machine. 
		HOST_USER_PERMISSIONS = 3014,
		GUEST_USER_PERMISSIONS = 3015,
		GUEST_OPERATIONS_PROHIBITED = 3017,
		ANON_GUEST_OPERATIONS_PROHIBITED = 3018,
		ROOT_GUEST_OPERATIONS_PROHIBITED = 3019,
		MISSING_ANON_GUEST_ACCOUNT = 3023,  // The configuration of this virtual machine is missing the required Guest Operations user.
		CANNOT_AUTHENTICATE_WITH_GUEST = 3024,
		UNRECOGNIZED_COMMAND_IN_GUEST = 3025,
		CONSOLE_GUEST_OPERATIONS_PROHIBITED = 3026,
		MUST_BE_CONSOLE_USER = 3027,
		VMX_MSG_DIALOG_AND_NO_UI = 3028,
		NOT_ALLOWED_DURING_VM_RECORDING = 3029,
		NOT_ALLOWED_DURING_VM_REPLAY = 3030,
		OPERATION_ALREADY_IN_PROGRESS = 31,
		OPERATION_NOT_ALLOWED_FOR_LOGIN_TYPE = 3031,
		LOGIN_TYPE_NOT_SUPPORTED = 3032,
		EMPTY_PASSWORD_NOT_ALLOWED_IN_GUEST = 3033,
		INTERACTIVE_SESSION_NOT_PRESENT = 3034,
		INTERACTIVE_SESSION_USER_MISMATCH = 3035,
		UNABLE_TO_REPLAY_VM = 3039,

		/* VM tools install errors */
		TOOLS_INSTALL_ALREADY_UP_TO_DATE = 21010,
		TOOLS_INSTALL_AUTO_NOT_SUPPORTED = 21006,
		TOOLS_INSTALL_CANCELLED = 21004,
		TOOLS_INSTALL_DEVICE_NOT_CONNECTED = 21003,
		TOOLS_INSTALL_ERROR = 21009,
		TOOLS_INSTALL_GUEST_NOT_READY = 21007,
		TOOLS_INSTALL_IMAGE_INACCESIBLE = 21001,
		TOOLS_INSTALL_IN_PROGRESS = 21011,
		TOOLS_INSTALL_INIT_FAILED = 21005,
		TOOLS_INSTALL_NO_DEVICE = 21002,
		TOOLS_INSTALL_NO_IMAGE = 21000,
		TOOLS_INSTALL_SIG_CHECK_FAILED = 21008,

		/* Vix-specific error codes (never presented to users) */
		TOOLS_NOT_RUNNING = 3016,

		/* VM Management errors: 4000-4999 */
		VM_NOT_FOUND = 4000,
		NOT_SUPPORTED_FOR_VM_VERSION = 4001,
		CANNOT_READ_VM_CONFIG = 4002,
		TEMPLATE_VM = 4003,
		VM_ALREADY_LOADED = 4004,

		/* VM Management errors for ESX/VC specific namespace: 4005-4999 */
		VM_ALREADY_UP_TO_DATE = 4006,

		/* Property Management Errors: 6000-6999 */
		UNRECOGNIZED_PROPERTY = 6000,
		INVALID_PROPERTY_VALUE = 6001,
		READ_ONLY_PROPERTY = 6002,
		MISSING_REQUIRED_PROPERTY = 6003,
		INVALID_SERIALIZED_DATA = 6004,

		/* Message errors: 8000-8999 */
		BAD_VM_INDEX = 8000,

		/* Messaging Interface errors : 10000-10999 */
		INVALID_MESSAGE_HEADER = 10000,
		INVALID_MESSAGE_BODY = 10001,

		/* Snapshot error codes.  See also MAX_SNAPSHOT_ERROR in the C API. */
		SNAPSHOT_MIN_FREE_SPACE = 13020, // VERY LOW DISK SPACE condition (shared with vmcontrol disk code). 
		SNAPSHOT_MAXSNAPSHOTS = 13019,   // Reached the max snapshots limit. 
		SNAPSHOT_HIERARHCY_TOODEEP = 13021, // The snapshot DAG is already too deep. 
		SNAPSHOT_INVAL = 13000,
		SNAPSHOT_DUMPER = 13001,
		SNAPSHOT_DISKLIB = 13002,
		SNAPSHOT_NOTFOUND = 13003,
		SNAPSHOT_EXISTS = 13004,
		SNAPSHOT_VERSION = 13005,
		SNAPSHOT_NOPERM = 13006,
		SNAPSHOT_CONFIG = 13007,
		SNAPSHOT_NOCHANGE = 13008,
		SNAPSHOT_CHECKPOINT = 13009,
		SNAPSHOT_LOCKED = 13010,
		SNAPSHOT_INCONSISTENT = 13011,
		SNAPSHOT_NAMETOOLONG = 13012,
		SNAPSHOT_VIXFILE = 13013,
		SNAPSHOT_DISKLOCKED = 13014,
		SNAPSHOT_DUPLICATEDDISK = 13015,
		SNAPSHOT_INDEPENDENTDISK = 13016,
		SNAPSHOT_NONUNIQUE_NAME = 13017,  // Snapshot name has been taken by some other snapshot. 
		SNAPSHOT_MEMORY_ON_INDEPENDENT_DISK = 13018,

		/***** Host operation error codes: 14000-14999 *****/

		/* Connection related errors: 14000-14099 */
		HOST_CONNECTION_LOST = 36,

		/* Disk related error: 14100-14199 */
		HOST_DISK_INVALID_VALUE = 14003,
		HOST_DISK_SECTORSIZE = 14004,

		/* Host file I/O related error : 14200-14299 */
		HOST_FILE_ERROR_EOF = 14005,

		/* NBD related host errors : 14300-14399 */
		HOST_NETBLKDEV_HANDSHAKE = 14006,
		HOST_SOCKET_CREATION_ERROR = 14007,
		HOST_SERVER_NOT_FOUND = 14008,
		HOST_NETWORK_CONN_REFUSED = 14009,
		HOST_TCP_SOCKET_ERROR = 14010,
		HOST_TCP_CONN_LOST = 14011,
		HOST_NBD_HASHFILE_VOLUME = 14012,
		HOST_NBD_HASHFILE_INIT = 14013,

		/***** Disklib error codes: 16000-16999 *****/

		/* General error codes */
		DISK_INVAL = 16000,  // generic error
		DISK_NOINIT = 16001,  // DiskLib was not initialized
		DISK_NOIO = 16002,  // The disk does not support IO
		DISK_PARTIALCHAIN = 16003,  // The chain of disks was not present during an open
		DISK_NEEDSREPAIR = 16006,  // The disk needs to be repaired
		DISK_OUTOFRANGE = 16007,  // offset or length is greater than the disk
		DISK_CID_MISMATCH = 16008,  // specified CID does not match parent cid
		DISK_CANTSHRINK = 16009,  // the disk can't be shrunk
		DISK_PARTMISMATCH = 16010,  // the partition info doesn't match
		DISK_UNSUPPORTEDDISKVERSION = 16011, // (V)MFS driver major version is too low
		DISK_OPENPARENT = 16012,  // failed to open parent leaf node
		DISK_NOTSUPPORTED = 16013,  // operation does not work on this object
		DISK_NEEDKEY = 16014,  // specified file is encrypted
		DISK_NOKEYOVERRIDE = 16015,  // specified file already encrypted by key already in dictionary
		DISK_NOTENCRYPTED = 16016,  // specified file is not encrypted
		DISK_NOKEY = 16017,  // used to specify NULL in DiskLibCrypto_EncryptDescriptor when no key overriding is desired
		DISK_INVALIDPARTITIONTABLE = 16018,  // logical disk - invalid partition table
		DISK_NOTNORMAL = 16019,  // not applicable to special disks
		DISK_NOTENCDESC = 16020,  // not a valid disk encryption descriptor
		DISK_NEEDVMFS = 16022,  // special disk requires vmfs to operate
		DISK_RAWTOOBIG = 16024,  // physical disk too big for non-vmfs environment
		DISK_TOOMANYOPENFILES = 16027,  // the file open limit has been exceeded
		DISK_TOOMANYREDO = 16028,  // undoable disk - redo log limit reached
		DISK_RAWTOOSMALL = 16029,  // physical disk too small
		DISK_INVALIDCHAIN = 16030,  // failed to open parent due to incorrect pRDONLY / SHAREDWITH flags

		/* errors in key management */
		DISK_KEY_NOTFOUND = 16052,  // the key was not found
		DISK_SUBSYSTEM_INIT_FAIL = 16053,  // the subsytem failed to intialize
		DISK_INVALID_CONNECTION = 16054,  // the connection was invalid

		/* errors also defined in open-source disklib */
		DISK_ENCODING = 16061,  // Invalid Encoding
		DISK_CANTREPAIR = 16062,  // disk isn't repairable and restoring consistency is impossible
		DISK_INVALIDDISK = 16063,  // invalid disk
		DISK_NOLICENSE = 16064,  // Raw disks are a non-free ESX Server feature
		DISK_UNSUPPORTEDDEVIDE = 16066, // parent-disk and child-disk differ in more than 2 of { adapterType, geometry }

		/***** Crypto error codes, crypto uses range 17000-17999 *****/
		CRYPTO_UNKNOWN_ALGORITHM = 17000,  // unknown crypto algorithm
		CRYPTO_BAD_BUFFER_SIZE = 17001,  // mismatched buffer size
		CRYPTO_INVALID_OPERATION = 17002,  // unsupported crypto operation
		CRYPTO_RANDOM_DEVICE = 17003,  // unable to access random device
		CRYPTO_NEED_PASSWORD = 17004,  // no password set error
		CRYPTO_BAD_PASSWORD = 17005,  // bad password error
		CRYPTO_NOT_IN_DICTIONARY = 17006,  // crypto item is not in the dictionary
		CRYPTO_NO_CRYPTO = 17007,  // crypto not enabled
		CRYPTO_ERROR = 17008,  // unclassified error
		CRYPTO_BAD_FORMAT = 17009,  // unclassified authentication error
		CRYPTO_LOCKED = 17010,  // crypto operation already in progress
		CRYPTO_EMPTY = 17011,  // Dictionary is in bruteforce mode and is empty
		CRYPTO_KEYSAFE_LOCATOR = 17012,  // Invalid KeySafe locator

		/***** Host related errors, 18000-18999 *****/
		CANNOT_CONNECT_TO_HOST = 18000,
		NOT_FOR_REMOTE_HOST = 18001,
		INVALID_HOSTNAME_SPECIFICATION = 18002,

		/***** Screen capture/display related errors, 19000-19999 *****/
		SCREEN_CAPTURE_ERROR = 19000,
		SCREEN_CAPTURE_BAD_FORMAT = 19001,
		SCREEN_CAPTURE_COMPRESSION_FAIL = 19002,
		SCREEN_CAPTURE_LARGE_DATA = 19003,

		/***** Guest related errors, 20000-20999 *****/
		GUEST_VOLUMES_NOT_FROZEN = 20000,
		NOT_A_FILE = 20001,
		NOT_A_DIRECTORY = 20002,
		NO_SUCH_PROCESS = 20003,
		FILE_NAME_TOO_LONG = 20004,

		/***** Diskmount error codes: 24000-24999 *****/
		MNTAPI_ALREADY_OPENED = 24308,  // VixMntapi_OpenDisks should be Close before next Open
		MNTAPI_CANT_MAKE_VAR_DIR = 24016,  // Cannot create variable state directory
		MNTAPI_CANT_READ_PARTS = 24007,  // Error reading the disk partitions
		MNTAPI_CODECONVERSION = 24312,  // Code conversion failed
		MNTAPI_CREATE_PARTITIONTABLE_ERROR = 24320,  // There was an error creating the partition table
		MNTAPI_DAEMON = 24019,  // Error (re)starting the mount daemon
		MNTAPI_DICT = 24013,  // Crypto dictionary maintenance failed
		MNTAPI_DICT_LOCKED = 24014,  // Crypto dictionary is already locked by another process
		MNTAPI_DISK_CANT_OPEN = 24006,  // Cannot open the virtual disk
		MNTAPI_DISK_IS_MOUNTED = 24004,  // The virtual disk is already mount
		MNTAPI_DISK_NOT_FOUND = 24002,  // The virtual disk is not found : The VM has not run yet or virtual disk file name is wrong.
		MNTAPI_DISK_NOT_MOUNTED = 24003,  // The virtual disk is not mounted
		MNTAPI_DISK_NOT_SAFE = 24005,  // The virtual disk is not safe to mount
		MNTAPI_DRIVE_LETTER_ALREADY_ASSIGNED = 24303,  // The drive letter is already assigned
		MNTAPI_DRIVE_LETTER_IN_USE = 24302,  // The drive letter is already in use
		MNTAPI_FORMAT_FAILURE = 24306,  // There was a failure in formatting
		MNTAPI_GETFILE_ERROR = 24317,  // There was an error reading a file from disk
		MNTAPI_INCOMPATIBLE_VERSION = 24300,  // The mount API DLL is not compatible with this version of the mount service
		MNTAPI_INTERNAL = 24020,  // Unexpected internal error
		MNTAPI_ITEM_NOT_FOUND = 24309,  // The requested object (disk or mount point) was not found
		MNTAPI_LOOP_FAILED = 24018,  // Error setting up the loopback device
		MNTAPI_MOUNTPT_IN_USE = 24001,  // The mount point is already use
		MNTAPI_MOUNTPT_NOT_FOUND = 24000,  // The mount point is not found
		MNTAPI_NO_CONNECTION_DETAILS = 24022,  // no modestring or hostname specified
		MNTAPI_NO_DRIVER = 24307,  // Windows : The device driver for mounting virtual disks is not installed
		MNTAPI_NO_MOUNTABLE_PARTITIONS = 24010,  // There are no partitions on the disk that are mountable
		MNTAPI_NO_ROOT = 24017,  // Not running as root
		MNTAPI_OPEN_FAILURE = 24321,  // There was a failure opening the file
		MNTAPI_OPEN_HANDLES = 24015,  // There are remaining open handles on the disk
		MNTAPI_OS_ERROR = 24301,  // Windows : Operating system error occurred
		MNTAPI_PARTITION_NOT_FOUND = 24315,  // The specified partition is not found
		MNTAPI_PARTITION_RANGE = 24011,  // Invalid partition number
		MNTAPI_PERM = 24012,  // The user does not have permission to mount virtual disks
		MNTAPI_PUTFILE_ERROR = 24316,  // There was an error writing a file to disk
		MNTAPI_REG_NOT_OPENED = 24318,  // The registry hive was not successfully opened
		MNTAPI_REGDELKEY_ERROR = 24319,  // Unable to delete the specified registry key
		MNTAPI_REGWRITE_ERROR = 24313,  // Unable to write to the window registry
		MNTAPI_SYSTEM = 24021,  // System call error
		MNTAPI_UMOUNT = 24009,  // The virtual disk cannot be unmounted
		MNTAPI_UMOUNT_APP_NOT_FOUND = 24008,  // The application to unmount the disk is not found
		MNTAPI_UNSUPPORTED_FT_VOLUME = 24314,  // The volume type is not supported : Stripe set or Spanned volume, Striped or RAID-5 volume , Mirrored volume
		MNTAPI_UNSUPPORTED_BOOT_LOADER = 24310,  // Unsupported boot loader
		MNTAPI_UNSUPPORTED_OS = 24311,  // Unsupported OS
		MNTAPI_VOLUME_ALREADY_MOUNTED = 24305,  // The volume is already mounted
		MNTAPI_VOLUME_NOT_MOUNTED = 24304,  // volume has not been mounted
		MNTAPI_VOLUME_NOT_WRITABLE = 24322,  // Cannot open OS volume for write access because it has been locked

		/***** Network Operation error codes (http and https errors are converted by VIX): 30000-30999 *****/
		NET_HTTP_COULDNT_CONNECT = 30007,  // Couldn't connect to host
		NET_HTTP_COULDNT_RESOLVE_HOST = 30006,  // Couldn't resolve host
		NET_HTTP_COULDNT_RESOLVE_PROXY = 30005,  // Couldn't resolve proxy
		NET_HTTP_GENERIC = 30202,
		NET_HTTP_HTTP_RETURNED_ERROR = 30022,  // HTTP server returned error (response code >= 400)
		NET_HTTP_OPERATION_TIMEDOUT = 30028,  // Network operation timedout
		NET_HTTP_SSL_CONNECT_ERROR = 30035,  // Error occurred during SSL handshake.
		NET_HTTP_SSL_SECURITY = 30201,  // SSL Security error
		NET_HTTP_TOO_MANY_REDIRECTS = 30047,  // Too many HTTP redirects
		NET_HTTP_TRANSFER = 30200,  // Transfer failed
		NET_HTTP_UNSUPPORTED_PROTOCOL = 30001,  // Unsupported requested protocol
		NET_HTTP_URL_MALFORMAT = 30003,  // Malformed URL

		/***** Wrapper errors: 22000-22999 *****/
		WRAPPER_WORKSTATION_NOT_INSTALLED = 22001,
		WRAPPER_VERSION_NOT_FOUND = 22002,
		WRAPPER_SERVICEPROVIDER_NOT_FOUND = 22003,
		WRAPPER_RUNTIME_NOT_INSTALLED = 22005,
		WRAPPER_PLAYER_NOT_INSTALLED = 22004,
		WRAPPER_MULTIPLE_SERVICEPROVIDERS = 22006,
	}

	public enum VIX_EVENTTYPE
	{
		JOB_COMPLETED = 2, 
		JOB_PROGRESS = 3,

		// Would be 1 or 8, but events 0 and 1 were used to signal done callbacks for handles.
		FIND_ITEM = 8, 

		[Obsolete("Deprecated - Use VIX_EVENTTYPE_JOB_COMPLETED instead.")]
		CALLBACK_SIGNALLED = 2 
	}

	/// <summary>
	/// File Attributes
	/// </summary>
	public enum VIX_FILE_ATTRIBUTES
	{
		DIRECTORY = 1,
		SYMLINK = 2
	}

	public enum VIX_FIND
	{
		RUNNING_VMS = 1,  // get the list VMs in all the accessible host. request to user or local host 
		REGISTERED_VMS = 4 // Get the list of VMs on the host. The VMs need not be running or accessible. As a user, we could request the global list of VMs 
	}

	/// <summary>
	/// VixHandleType is the type of values that are being passed to and from the
	/// VixObject_* functions in vix.dll.
	/// </summary>
	public enum VIX_HANDLETYPE
	{
		NONE = 0,		
		HOST = 2,		
		VM = 3,
		NETWORK = 5,
		// XML document, typically the meta-data for a VM.
		METADATA_CONTAINER = 11,
		// Handles to *_* functions.
		JOB = 6,            
		// The handle for a named snapshot in a VM.
		SNAPSHOT = 7,
		// A collection of name/value pairs, e.g. the results of job.GetProperties().
		PROPERY_LIST = 9
	}

	/// <summary>
	/// Options for installing vm tools.
	/// </summary>
	[Flags]
	public enum VIX_INSTALLTOOLS
	{
		MOUNT_TOOLS_INSTALLER = 0,

		// Automatically upgrade the Tools after a VM upgrade if the virtual machine is properly configured.
		AUTO_UPGRADE = 1,
		
		// Don't wait to return until the tools are installed.
		RETURN_IMMEDIATELY = 2
	}

	/// <summary>
	/// Bit flags for the possible power states.
	/// </summary>
	[Flags]
	public enum VIX_POWERSTATE
	{
		POWERING_OFF = 0x0001,
		POWERED_OFF = 0x0002,
		POWERING_ON = 0x0004,
		POWERED_ON = 0x0008,
		SUSPENDING = 0x0010,
		SUSPENDED = 0x0020,
		TOOLS_RUNNING = 0x0040,
		RESETTING = 0x0080,
		BLOCKED_ON_MSG = 0x0100,
		PAUSED = 0x0200,
		UNKNOWN_BIT = 0x0400,
		RESUMING = 0x0800,
	}

	/// <summary>
	/// Predefined property IDs
	/// </summary>
	public enum VIX_PROPERTY
	{
		/* Generic properties. */
		NONE = 0,	
		// Returns a path to the shared folder directory on the host.
		// Can be used to access shared files instead of enable folder sharing.
		GUEST_SHAREDFOLDERS_SHARES_PATH = 4525,
		META_DATA_CONTAINER = 2,

		/* Host Properties */
		HOST_HOSTTYPE = 50,
		HOST_API_VERSION = 51,

		/* VM Properties */
		VM_NAME = 108,
		VM_ENCRYPTION_PASSWORD = 7001,
		VM_GUESTOS = 109,
		VM_NUM_VCPUS = 101,
		VM_VMX_PATHNAME = 103,
		VM_VMTEAM_PATHNAME = 105,
		VM_MEMORY_SIZE = 106,
		VM_READ_ONLY = 107,
		VM_IN_VMTEAM = 128,
		VM_POWER_STATE = 129,
		VM_TOOLS_STATE = 152,
		VM_IS_RUNNING = 196,
		VM_SUPPORTED_FEATURES = 197,
		VM_IS_RECORDING = 236,
		VM_IS_REPLAYING = 237,

		/* Job Result properties */
		JOB_RESULT_EXTRA_ERROR_INFO = 3084,
		JOB_RESULT_ERROR_CODE = 3000,
		JOB_RESULT_VM_IN_GROUP = 3001,
		JOB_RESULT_USER_MESSAGE = 3002,
		JOB_RESULT_EXIT_CODE = 3004,
		JOB_RESULT_COMMAND_OUTPUT = 3005,
		JOB_RESULT_HANDLE = 3010,
		JOB_RESULT_GUEST_OBJECT_EXISTS = 3011,
		JOB_RESULT_GUEST_PROGRAM_ELAPSED_TIME = 3017,
		JOB_RESULT_GUEST_PROGRAM_EXIT_CODE = 3018,
		JOB_RESULT_ITEM_NAME = 3035,
		JOB_RESULT_FOUND_ITEM_DESCRIPTION = 3036,
		JOB_RESULT_SHARED_FOLDER_COUNT = 3046,
		JOB_RESULT_SHARED_FOLDER_HOST = 3048,
		JOB_RESULT_SHARED_FOLDER_FLAGS = 3049,
		JOB_RESULT_PROCESS_ID = 3051,
		JOB_RESULT_PROCESS_OWNER = 3052,
		JOB_RESULT_PROCESS_COMMAND = 3053,
		JOB_RESULT_FILE_FLAGS = 3054,
		JOB_RESULT_PROCESS_START_TIME = 3055,
		JOB_RESULT_VM_VARIABLE_STRING = 3056,
		JOB_RESULT_PROCESS_BEING_DEBUGGED = 3057,
		JOB_RESULT_SCREEN_IMAGE_SIZE = 3058,
		JOB_RESULT_SCREEN_IMAGE_DATA = 3059,
		JOB_RESULT_FILE_SIZE = 3061,
		JOB_RESULT_FILE_MOD_TIME = 3062,

		/* File Find Item Result Properties */
		FOUND_ITEM_LOCATION = 4010,

		/* Snapshot Properties */
		SNAPSHOT_DISPLAYNAME = 4200,
		SNAPSHOT_DESCRIPTION = 4201,
		SNAPSHOT_POWERSTATE = 4205,
		SNAPSHOT_IS_REPLAYABLE = 4207,
	}

	public enum VIX_PROPERTYTYPE
	{
		ANY = 0,
		INTEGER = 1,
		STRING = 2,
		BOOL = 3,
		HANDLE = 4,
		INT64 = 5,
		BLOB = 6
	}

	/// <summary>
	/// Options for guest-related VMControl interface routines.
	/// </summary>
	[Flags]
	public enum VIX_RUNPROGRAM
	{
		/// <summary>
		/// Options for guest-related VMControl interface routines.
		/// </summary>
		RETURN_IMMEDIATELY = 0x0001,

		/// <summary>
		/// If the program starts a GUI then activate (bring to the foreground) its window. 
		/// </summary>
		ACTIVATE_WINDOW = 0x0002,
	}

	/// <summary>
	/// The product names for the types of services. The product names
	/// that are set have no implications on how the API for a type
	/// of product behaves. It is just an extra check to make sure that
	/// the caller to the API is using the correct code.
	/// </summary>
	public enum VIX_SERVICEPROVIDER
	{
		DEFAULT = 1,
		VMWARE_SERVER = 2,
		VMWARE_WORKSTATION = 3,
		VMWARE_VI_SERVER = 10,
		VMWARE_PLAYER = 4,
		VIX_SERVICEPROVIDER_VMWARE_VI_SERVER = VMWARE_VI_SERVER
	}
		
	public enum VIX_SNAPSHOT
	{
		// Removes a snapshot but keeps the child snapshots and data intact. 
		// Otherwise, a snapshot and its child snapshots are removed.
		REMOVE_CHILDREN	= 0x0001,

		/// <summary>
		/// Memory state must be saved when creating a snapshot.  Invalid if used when snapshotting
		/// poweredoff/suspended VMs.
		/// </summary>
		INCLUDE_MEMORY = 0x0002,
	}

	/// <summary>
	/// Describes the state of the VM tools installed in a VM.
	/// </summary>
	public enum VIX_TOOLSSTATE
	{
		UNKNOWN = 0x0001,
		RUNNING = 0x0002,
		NOT_INSTALLED = 0x0004,
	}

	/// <summary>
	/// Different options for creating and opening VMs
	/// </summary>
	public enum VIX_VM
	{
		// These options are specified when opening the VM.
		GUEST_VARIABLE = 0x0001, // Use guest variable to pass config options fixup 
		CONFIG_RUNTIME_ONLY = 0x0002, // Ignore .vmx file. Useful with guest variable:fixup
	}

	public enum VIX_VMPOWEROP
	{
		NORMAL = 0,
		FROM_GUEST = 0x0004,
		SUPPRESS_SNAPSHOT_POWERON = 0x0080, // Don't run the snapshot's VMX file if running a snapshot.
		LAUNCH_GUI = 0x0200, // Launch the VM with UI. 
		START_VM_PAUSED = 0x1000,
	}


	[Flags]
	public enum VIX_VM_SUPPORT
	{
		SHARED_FOLDERS = 0x0001,  // If this flag is on shared folders are supported. 
		MULTIPLE_SNAPSHOTS = 0x0002, // If this flag is on multiple snapshots are supported. 
		TOOLS_INSTALL = 0x0004,   // TRUE if the tools can be installed. 
		HARDWARE_UPGRADE = 0x0008, // True if upgrade vm is supported. 
	}

	#endregion
}
