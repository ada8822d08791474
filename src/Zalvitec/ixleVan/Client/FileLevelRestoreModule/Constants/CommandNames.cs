namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants
{
    /// <summary>
    /// class holding the command names for the FLR module
    /// </summary>
    public class CommandNames
    {
        /// <summary>
        /// These values are the lookup keys, so changing one changes which command is addressed.
        /// </summary>
        public const string Command_FLR = "FLRCommand";
        public const string Command_OPEN_MANIFEST = "OpenManifest";
    }

}
