namespace ixleVan.API.Types.Storage
{
    /// <summary>
    /// This is used to identify the protocol type use on a repo
    /// </summary>
    public enum RepositoryType
    {
        /// <summary>
        /// Values are implicit and positional, starting at None = 0. Inserting or reordering
        /// members changes every later number.
        /// </summary>
        None,
        LegacyRangerClient,
        LegacyLocal,
        SimpleNFS,
        NFS,
        FTP,
        SimpleSFTP,

        SimpleAzure,
        Azure
    }
}
