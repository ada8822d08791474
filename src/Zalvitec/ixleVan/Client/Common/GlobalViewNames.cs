namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// Common view name constants
    /// </summary>
    public static class GlobalViewNames
    {
        /// <summary>
        /// static readonly, not const, so callers read this value at run time.
        /// </summary>
        public static readonly string JOB_LISTING_VIEW_ID = "JobModule:Job Listing";
    }
}
