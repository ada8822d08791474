namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumeration of the restore job flags.
    /// Improper combinations of settings will cause validation
    /// to fail.
    /// </summary>
    [DataContract, System.Flags]
    public enum RestoreFlags
    {

        /// <summary>
        /// No flags set
        /// </summary>
        [EnumMember]
        NoFlags = 0,
        //RestoreFlags


        /// <summary>
        /// If set and the target virtual machine already exists, ixleVan will
        /// stop the machine, destroy it and restore from the specified savepoint.
        /// Leaving this flag unset will result in a restore failure if the virtual machine
        /// already exists.
        /// </summary>
        [EnumMember]
        ForceOverwrite = 1,
        //1


        /// <summary>
        /// If set, ixleVan will power on the restored virtual machine.
        /// </summary>
        [EnumMember]
        ForcePowerOn = 2,
        //2


        /// <summary>
        /// If set, ixleVan will use fiber channel as the transport mechanism
        /// for this restore.
        /// </summary>
        [EnumMember]
        UseFiber = 4,
        //4


        /// <summary>
        /// If set, ixleVan will attempt performing a network restore
        /// if initial attempts to restore using a more efficient transport have
        /// failed.
        /// </summary>
        [EnumMember]
        PerformNetworkRestoreOnFailure = 8,
        //8


        /// <summary>
        /// All flags set
        /// </summary>
        [EnumMember]
        AllFlags = 31
    }
}
