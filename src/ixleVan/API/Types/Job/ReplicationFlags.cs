using System.Runtime.Serialization;


namespace ixleVan.API.Types.Job
{
    /// <summary>
    /// Enumeration of the replications job flags.
    /// Improper combinations of settings will cause validation
    /// to fail.
    /// </summary>
    [System.Flags]
    [DataContract]
    public enum ReplicationFlags
    {
        #region backup-based replication flags (1, 2, 4, 8, 16, 32)

        /// <summary>
        /// No flags are set
        /// </summary>
        [EnumMember]
        NoFlags = 0,
        //ReplicationFlags: 0


        /// <summary>
        /// If set, ixleVan will only back up virtual machines with
        /// a state of "Powered On"
        /// </summary>
        [EnumMember]
        ReplicatePoweredOnOnly = 1,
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
        /// for each virual machine backed up.
        /// </summary>
        [EnumMember]
        UpdateNotes = 8,
        //8


        /// <summary>
        /// If set, ixleVan will enable Microsoft VSS Quiesceing (if possible)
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

        #endregion

        /// <summary>
        /// All flags set
        /// </summary>
        [EnumMember]
        AllFlags = 63
    }
}
