namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;


    /// <summary>
    /// Enumeration of the backup job flags.
    /// Improper combinations of settings will cause validation
    /// to fail.
    /// </summary>
    [DataContract, System.Flags]
    public enum BackupFlags
    {
        /// <summary>
        /// Default value, no flags are set
        /// </summary>
        [EnumMember]
        NoFlags = 0,
        //BackupFlags

        /// <summary>
        /// If set, ixleVan will only back up virtual machines with
        /// a state of "Powered On"
        /// </summary>
        [EnumMember]
        BackupPoweredOnOnly = 1,
        //1


        /// <summary>
        /// If set, ixleVan will check the destination SavePoint's file-system
        /// for free space before preforming the backup.
        /// NOTE: this option is ignored when any "Space Saving Techology" is selected
        /// </summary>
        [EnumMember]
        CheckDestinationFreeSpace = 2,
        //2


        /// <summary>
        /// If set, ixleVan uses its internal compression algorithm to reduce the 
        /// SavePoint's file size.
        /// </summary>
        [EnumMember]
        UseCompression = 4,
        //4


        /// <summary>
        /// If set, when the job is complete, ixleVan will update the notes field
        /// for each virtual machine backed up.
        /// </summary>
        [EnumMember]
        UpdateNotes = 8,
        //8


        /// <summary>
        /// If set, ixleVan will enable Microsoft VSS Quiescing (if possible)
        /// when taking each virtual machines snapshot (on operating systems that
        /// support this technology.
        /// </summary>
        [EnumMember]
        EnableGuestQuiescing = 16,
        //16


        /// <summary>
        /// If set, ixleVan will enable accelerated block mode
        /// </summary>
        [EnumMember]
        EnableABM = 32,
        //32


        /// <summary>
        /// If set, ixleVan will use fiber channel as the transport mechanism
        /// if it is detected it is available.
        /// </summary>
        [EnumMember]
        UseFiber = 64,
        //64


        /// <summary>
        /// If set, ixleVan will attempt performing a network based backup
        /// if initial attempts to backup using a more efficient transport have
        /// failed.
        /// </summary>
        [EnumMember]
        PerformNetworkBackupOnFailure = 128,
        //128


        /// <summary>
        /// If set, ixleVan will catalog each virtual machine backed up.
        /// </summary>
        [EnumMember]
        UseCataloging = 256,
        //256


        /// <summary>
        /// If set, ixleVan will enable Microsoft VSS Application Level 
        /// Quiescing (if possible) 
        /// </summary>
        [EnumMember]
        EnableVSSApplicationLevelQuiescing = 512,
        //512


        /// <summary>
        /// If set, ixleVan will use enable log truncation via Microsoft VSS
        /// </summary>
        [EnumMember]
        EnableVSSLogTruncation = 1024,
        //1024

        /// <summary>
        /// All flags set
        /// </summary>
        [EnumMember]
        AllFlags = 1855
    }
}
