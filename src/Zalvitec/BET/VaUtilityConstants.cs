namespace Zalvitec.BET
{
    /// <summary>
    /// VA_UTILITY_PERL ends with "-I " so VA_UTILITY_BASE_PATH can be appended directly.
    /// "/usr/bin/perl -I " + "/root/vautil" gives the prefix that the SCSI command lines spell out
    /// literally, so changing the base path means updating those lines too.
    /// </summary>
    static class VaUtilityConstants
    {
        #region String Constants

        /// <summary>
        /// Base Path to Perl library runtime, not inclusive of "-I"
        /// </summary>
        public const string VA_UTILITY_PERL = "/usr/bin/perl -I ";

        /// <summary>
        /// Base Path to Perl library files which will be included in execution
        /// </summary>
        public const string VA_UTILITY_BASE_PATH = "/root/vautil";

        /// <summary>
        /// Full command line to ScanSCSI used for re-discovery of new raw disks
        /// </summary>
        public const string VA_UTILITY_SCAN_SCSI = "/usr/bin/perl -I /root/vautil /root/vautil/scan_scsi.pl";

        /// <summary>
        /// Full command line to Perl DelSCSI used for removing raw disks from rescan detection
        /// </summary>
        public const string VA_UTILITY_DEL_SCSI = "/usr/bin/perl -I /root/vautil /root/vautil/del_scsi.pl";

        /// <summary>
        /// Full Path to Scratch Disk Utility Script
        /// </summary>
        public const string VA_UTILITY_SCRATCHDISK_UTIL = "/root/vautil/scratch_scsi.sh";

        /// <summary>
        /// Environment path identifier that is used to flag full filesystem paths to perl
        /// for its library search
        /// </summary>
        public const string VA_UTILITY_PATH_ENV_VAR = "SCSI_PL_PATH";

        #endregion
    }
}
