namespace ixleVan.API.Types.Storage
{
    using System.Runtime.Serialization;


    /// <summary>
    /// An enumeration of the Save Point Types.
    /// Currently only 1 (native) is supported.
    /// </summary>
    [DataContract]
    public enum SavePointType
    {
        /// <summary>
        /// Native save points are created by ixleVan during backup and contain all the configuration
        /// and image data for backups.
        /// </summary>
        [EnumMember]
        NativeSavePoint = 0,


        /// <summary>
        /// Manifest save points were created by ixleVan version 4.5 during backup and contain all the configuration
        /// and image data for replicas and backups.
        /// </summary>
        [EnumMember]
        ManifestSavePoint = 1,


        /// <summary>
        /// Legacy backups are snap/compress images (.vbk) created by versions of ixleVan before 4.5, usede to support
        /// manual recovery of old backups.
        /// </summary>
        [EnumMember]
        LegacySavePoint = 2
    }
}
