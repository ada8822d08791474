using System;

namespace PAConstants
{   
    /// <summary>
    /// Physical Appliance Message Definitions.
    /// 
    /// Below is a list of messages definitions that are supported 
    /// by the Physical Appliance.
    /// </summary>
    public static class PhysicalApplianceMessageDefs  {

        #region PARAMS

        /// <summary>
        /// Transaction GUID.  This is a unique value that is 
        /// returned when a connection is established with 
        /// the physical appliance registration service.  This 
        /// value is reused for all subsequent communication 
        /// with the Physical Appliance.
        /// </summary>
        public const string TRANSACTION_GUID_PARAM = "transactionGuid";

        /// <summary>
        /// Message Type.
        /// 
        /// There are request messages, which originate from 
        /// this side, and there are message sent from the 
        /// Physical Appliance back to us.  This key is used 
        /// to store both the request type and response types.
        /// </summary>
        public const string MESSAGE_TYPE_PARAM  = "messageType";

        /// <summary>
        /// End of Message Value.
        /// 
        /// All messages leaving either side must have this in 
        /// the message.  This is how we know the message is 
        /// completely formed and ready to process.
        /// </summary>
        public const string JSON_MSG_END_DELIMITER      = "JSON_MSG_END";

        /// <summary>
        /// Agent Service Name Parameter.
        /// </summary>
        public const string SERVICE_NAME_PARAM = "serviceName";

        /// <summary>
        /// Agent Service Path.
        /// 
        /// This is the full executable path to the agent 
        /// service binary file.
        /// </summary>
        public const string SERVICE_PATH_PARAM = "servicePath";

        /// <summary>
        /// Agent Logging Level.
        /// 
        /// Logging levels are enumerated and litterally 
        /// identify the level of logging we request from 
        /// the Physical Appliance.
        /// </summary>
        public const string LOG_LVL_PARAM       = "logLevel";

        /// <summary>
        /// Agent's listen port.  This coudl be used 
        /// to change the Physical Appliance's listening 
        /// port.
        /// </summary>
        public const string LISTEN_PORT = "listenPort";

        /// <summary>
        /// Eager thread wait time.
        /// 
        /// This value indicates how long to wait between 
        /// polling loops.
        /// </summary>
        public const string WAIT_TIME           = "waitTime";

        /// <summary>
        /// System number lock timeout.
        /// </summary>
        public const string LOCK_TIMEOUT_PARAM  = "lockTimeout";

        /// <summary>
        /// Indicates if the lock should be forcibly released.
        /// </summary>
        public const string FORCE_UNLOCK_PARAM  = "forceUnlock";

        /// <summary>
        /// Volume Name command line argument.
        /// </summary>
        public const string VOLUME_NAME_PARAM   = "volumeName";

        /// <summary>
        /// List of volumes.  This is usefull for operations where 
        /// the PA is asked to work on live VSS volumes.
        /// </summary>
        public const string VOLUME_LIST_PARAM   = "volumeList";

        /// <summary>
        /// VSS Transaction Timeout.
        /// </summary>
        public const string VSS_TRANS_TIMEOUT_PARAM = "vssTransactionTimeout";

        /// <summary>
        /// VSS logs truncation request.
        /// </summary>
        public const string VSS_LOG_TRUNC_PARAM     = "vssTruncateLogs";

        /// <summary>
        /// Indicates whether this snapshot has writers or not.
        /// </summary>
        public const string VSS_WITH_WRITERS_PARAM  = "vssSnapWithWriters";

        /// <summary>
        /// VSS backup information status.
        /// </summary>
        public const string VSS_BACKUP_STATUS_PARAM = "vssBackupStatus";

        /// <summary>
        /// Command line request.
        /// </summary>
        public const string COMMAND_LINE_PARAM  = "commandLine";

        /// <summary>
        /// Working directory requested.
        /// </summary>
        public const string COMMAND_DIR_PARAM   = "commandPath";

        /// <summary>
        /// Environment variables requested.
        /// </summary>
        public const string COMMAND_ENV_PARAM   = "envVars";

        /// <summary>
        /// Environment key variable naming convention.
        /// </summary>
        public const string COMMAND_ENV_KEY     = "envKey";
        /// <summary>
        /// Environment value variable naming convention.
        /// </summary>
        public const string COMMAND_ENV_VALUE   = "envVal";

        /// <summary>
        /// Output from command requested.
        /// </summary>
        public const string COMMAND_OUT_PARAM   = "outputRequested";

        /// <summary>
        /// Comand line status socket opened for this command.
        /// </summary>
        public const string COMMAND_PORT_PARAM  = "statusPort";

        /// <summary>
        /// Command line running on the Physical 
        /// Appliance's stdin requesting it.
        /// </summary>
        public const string COMMAND_STDIN_PARAM = "stdinCommand";

        /// <summary>
        /// Error codes on exceptions or operation failures.
        /// </summary>
        public const string ERROR_CODE_PARAM    = "errCode";

        /// <summary>
        /// Error string returned on exceptions or operation failures.
        /// </summary>
        public const string ERROR_STR_PARAM     = "errString";

        /// <summary>
        /// Indicates Vzagent install path.
        /// </summary>
        public const string INSTALL_PATH_PARAM          = "installPath";

        /// <summary>
        /// Agent uninstall path.
        /// </summary>
        public const string UNINSTALL_PATH_PARAM        = "uninstallPath";

        /// <summary>
        /// Agent version.
        /// </summary>
        public const string VERSION_PARAM               = "version";

        /// <summary>
        /// Parameter to identify the disk list being returned in 
        /// the response to a request for disks on the PA.
        /// </summary>
        public const string DISK_LIST_PARAM             = "diskList";

        /// <summary>
        /// Disk Information.
        /// 
        /// Disk name.
        /// </summary>
        public const string DISK_NAME_PARAM             = "diskName";

        /// <summary>
        /// Disk Size in Bytes.
        /// </summary>
        public const string DISK_SIZE_PARAM             = "diskSize";

        /// <summary>
        /// Disk Signature.
        /// </summary>
        public const string DISK_SIGNATURE_PARAM        = "diskSignature";

        /// <summary>
        /// Partition type requested.
        /// </summary>
        public const string DISK_PART_TYPE_PARAM        = "diskPartitionType";

        /// <summary>
        /// Flag to indicate if this disk is offline.
        /// </summary>
        public const string DISK_ISOFFLINE_PARAM        = "diskOffline";

        /// <summary>
        /// Disk Product ID returned from the Device.
        /// </summary>
        public const string DISK_PRODUCT_ID_PARAM       = "diskProductId";

        /// <summary>
        /// Disk Vendor ID.
        /// </summary>
        public const string DISK_VENDOR_ID_PARAM        = "diskVendorId";

        /// <summary>
        /// Disk Bus Type.
        /// </summary>
        public const string DISK_BUS_TYPE_PARAM         = "diskBusType";

        /// <summary>
        /// Volume Information.
        /// </summary>
        public const string VOLUME_INFO_PARAM           = "volumeInfo";

        /// <summary>
        /// Volume's Mounted Names.
        /// </summary>
        public const string VOLUME_MOUNTS_PARAM         = "volumeMountNames";

        /// <summary>
        /// Number of extents.
        /// </summary>
        public const string NUM_EXTENTS_PARAM           = "numOfExtents";
        /// <summary>
        /// Extent keys. The string values are the names read on the wire, so changing one breaks
        /// messages that use the old text. The value is "extentList" even though the constant's
        /// name says label.
        /// </summary>
        public const string EXTENT_LABEL_PARAM          = "extentList";
        /// <summary>
        /// Disk number of one extent. It sits alongside DISK_OFFSET_PARAM and EXTENT_SIZE_PARAM
        /// inside each extent entry.
        /// </summary>
        public const string DISK_NUMBER_PARAM           = "diskNumber";
        /// <summary>
        /// Offset on the disk where the extent starts. DISK_SIZE_PARAM is documented in bytes; this
        /// key's unit is not stated here.
        /// </summary>
        public const string DISK_OFFSET_PARAM           = "diskOffset";
        /// <summary>
        /// Length of one extent. Each extent in the list is described by disk number, offset and
        /// size.
        /// </summary>
        public const string EXTENT_SIZE_PARAM           = "extentSize";

        /// <summary>
        /// MAC address request.
        /// </summary>
        public const string ETH_ADDRESS_PARAM           = "ethAddress";
        /// <summary>
        /// Requested Temporary Path.
        /// </summary>
        public const string TMP_PATH_PARAM              = "tmpPath";

        /// <summary>
        /// Windows Location Requested.
        /// </summary>
        public const string WIN_PATH_PARAM              = "winPath";

        /// <summary>
        /// Environment path variable's value.
        /// </summary>
        public const string ENV_PATH_PARAM              = "envPath";

        /// <summary>
        /// Number of volumne spanned by the backup task.  
        /// This directly refers to the number of pairs and 
        /// information contained in VSS_VOL_PAIR_PARAM.
        /// </summary>
        public const string VSS_NUM_VOLS_PARAM          = "vssNumVols";

        /// <summary>
        /// VSS snapshot ID returned from the request to 
        /// create the shadow copy and snapshot.
        /// </summary>
        public const string VSS_SNAP_ID_PARAM           = "vssSnapSetId";

        /// <summary>
        /// List of names as known to the system passed and 
        /// returned from the PA to/from the agent.
        /// </summary>
        public const string VSS_VOL_PAIR_PARAM          = "vssVolList";

        /// <summary>
        /// Snapshot path of volume to use as root directory.
        /// </summary>
        public const string VSS_SNAP_VOL_NAME_PARAM     = "vssSnapPath";

        /// <summary>
        /// Command line stderr.
        /// </summary>
        public const string COMMAND_STDERR_PARAM        = "cmdStderr";

        /// <summary>
        /// Command line stdout.
        /// </summary>
        public const string COMMAND_STDOUT_PARAM        = "cmdStdout";

        /// <summary>
        /// Command line status.
        /// </summary>
        public const string COMMAND_STATUS_PARAM        = "cmdStatus";

        /// <summary>
        /// Agent Callback log message.
        /// </summary>
        public const string AGENT_LOG_STRING            = "agentLogString";

        /// <summary>
        /// Log from the agent Log source.
        /// </summary>
        public const string AGENT_LOG_SOURCE            = "agentLogSource";

        /// <summary>
        /// OS is 64bit.  Agent reply for request.
        /// </summary>
        public const string IS_64_BIT_OS_PARAM          = "is64bitOS";

        #endregion PARAMS

        #region ENUM_DEFS

        /// <summary>
        /// Disk Partition Type Definitions.
        /// </summary>
        public enum DiskPartitionType   {
            /// <summary>
            /// Each value is assigned explicitly. Reordering members keeps their numbers, but
            /// changing a number changes the meaning of any value already sent or stored.
            /// </summary>
            DISK_PARTITION_TYPE_MBR     =0,
            DISK_PARTITION_TYPE_GPT     =1,
            DISK_PARTITION_TYPE_RAW     =2,
        }
        /// <summary>
        /// Log Command Enumerated Values.
        /// </summary>
        public enum LogLevelVal     {
            /// <summary>
            /// Levels rise from OFF = 0 to MESSAGE = 3. INVALID = 4 comes after the last real
            /// level, so a range check such as value &lt; AGENT_LOG_LVL_INVALID keeps only real
            /// levels.
            /// </summary>
            AGENT_LOG_LVL_OFF           =0,
            AGENT_LOG_LVL_ERROR         =1,
            AGENT_LOG_LVL_WARN          =2,
            AGENT_LOG_LVL_MESSAGE       =3,
            AGENT_LOG_LVL_INVALID       =4,
        }

        /// <summary>
        /// Request Message Types.
        /// </summary>
        public enum RequestMessageType  {
            /// <summary>
            /// Zero is the default of any C# enum, so an unset request type reads as REQ_UNDEFINED
            /// rather than as PING_AGENT.
            /// </summary>
            REQ_UNDEFINED           =0,

            /// <summary>
            /// Numbering is contiguous from 1 to 34. Add new types after CANCEL so the existing
            /// numbers do not shift.
            /// </summary>
            PING_AGENT              =1,
            GET_ETH_ADDRESS         =2,
            GET_AGENT_VERSION       =3,
            CHECK_AGENT_INSTALLED   =4,
            GET_AGENT_INSTALL_PATH  =5,
            CHECK_AGENT_RUNNING     =6,
            CHECK_AGENT_IDLE        =7,
            STOP_AGENT_SERVICE      =8,
            START_AGENT_SERVICE     =9,
            CHECK_SERVICE_INSTALLED =10,
            INSTALL_AGENT_SERVICE   =11,
            CHECK_INSTALLER_EXISTS  =12,
            GET_INSTALLER_PATH      =13,
            GET_INSTALLER_VERSION   =14,
            GET_UNINSTALLER_PATH    =15,
            /// <summary>
            /// These set requests share names with LOG_LVL_PARAM, LISTEN_PORT and WAIT_TIME.
            /// SET_LOG_LVL uses the LogLevelVal values.
            /// </summary>
            SET_LOG_LVL             =16,
            SET_LISTEN_PORT         =17,
            SET_WAIT_TIME           =18,
            /// <summary>
            /// The lock pair shares names with LOCK_TIMEOUT_PARAM and FORCE_UNLOCK_PARAM.
            /// </summary>
            GET_AGENT_LOCK          =19,
            RELEASE_AGENT_LOCK      =20,

            GET_DISK_LIST           =21,
            GET_VOLUME_LIST         =22,
            GET_VOLUME_EXTENTS      =23,

            CREATE_TMP_PATH         =24,
            DELETE_TMP_PATH         =25,
            GET_WINDOWS_PATH        =26,
            GET_ENV_PATH_VAL        =27,

            CREATE_VSS_SNAPSHOT     =28,
            DESTROY_VSS_SNAPSHOT    =29,
            RUN_COMMAND             =30,
            SET_COMMAND_STDIN       =31,

            IS_64_BIT_OS            =32,
            MEMCHECK                =33,
            /// <summary>
            /// CANCEL is the highest request value (34). SendCancel on IPhysicalApplianceSession is
            /// the only send named for it.
            /// </summary>
            CANCEL                  =34,
        };

        /// <summary>
        /// Returned Response Message Types.
        /// </summary>
        public enum ResponseMessageType     {
            /// <summary>
            /// Response numbers do not follow request numbers. For example, GET_DISK_LIST is 21
            /// while RET_DISK_LIST is 8, so never convert between the two enums by value.
            /// </summary>
            RET_UNDEFINED           =0,

            /// <summary>
            /// Generic reply carrying a code. It pairs with ERROR_CODE_PARAM and ERROR_STR_PARAM
            /// for failures.
            /// </summary>
            RETURN_CODE             =1,
            RET_AGENT_INSTALL_PATH  =2,
            RET_AGENT_VERSION       =3,
            /// <summary>
            /// Reply to PING_AGENT, which is 1 in the request enum but 4 here.
            /// </summary>
            PONG_MANAGER            =4,
            RET_INSTALLER_PATH      =5,
            RET_INSTALLER_VERSION   =6,
            /// <summary>
            /// The member name is used as written. If the enum is serialized by name, renaming it
            /// changes the text on the wire.
            /// </summary>
            RET_UINSTALLER_PATH     =7,

            RET_DISK_LIST           =8,
            RET_VOLUME_LIST         =9,
            RET_VOLUME_EXTENTS      =10,

            RET_ETH_ADDRESS         =11,
            RET_TMP_PATH            =12,
            RET_WINDOWS_PATH        =13,
            RET_ENV_PATH_VAL        =14,

            /// <summary>
            /// The snapshot reply pairs with the VSS_* keys such as VSS_SNAP_ID_PARAM and
            /// VSS_VOL_PAIR_PARAM.
            /// </summary>
            RET_VSS_SNAPSHOT_INFO   =15,
            RET_COMMAND_STDERR      =16,
            RET_COMMAND_STDOUT      =17,
            RET_COMMAND_STATUS      =18,

            RET_SET_COMMAND_STDIN   =19,
            RET_IS_64_BIT_OS        =20,

            /// <summary>
            /// No request member shares this name. It pairs with AGENT_LOG_STRING and
            /// AGENT_LOG_SOURCE.
            /// </summary>
            AGENT_LOG_MSG           =21,
        };

        #endregion ENUM_DEFS
    }
}
