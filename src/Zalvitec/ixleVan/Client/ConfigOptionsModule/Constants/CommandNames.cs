/*
 * Command name strings for the options module. The Tools menu's Options button in ModuleController
 * is bound to SHOW_CONFIG_OPTIONS_DIALOG. A command is matched by exact text, so the code that
 * registers a command and the code that calls it should both use these constants rather than
 * typing the literal.
 */
#region Using


#endregion

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
    public class CommandNames
    {
        public const string SHOW_CONFIG_OPTIONS_DIALOG = "ShowConfigOptionsDialog";
        public const string SHOW_GENERAL_DATABASE = "ConfigOptionsDatabase";
        public const string SHOW_GENERAL_EMAILSERVER = "ConfigOptionsEmailServer";
        public const string SHOW_GENERAL_EMAILADDRESSBOOK = "ConfigOptionsEmailAddressBook";
        public const string SHOW_GENERAL_LINUXFILELEVELRESTORE = "ConfigOptionsLinuxFileLevelRestore";
        public const string SHOW_JOB_CONFIGURATION = "ConfigOptionsJob";

        // Standalone Configuration items
        public const string SHOW_CATALOG = "ShowCatalog";
        public const string SHOW_VACONFIGURATION = "ShowVAConfiguration";
        public const string SHOW_TASKFAILOVER = "ShowTaskFailover";
        public const string SHOW_EMAILCONFIGURATION = "ShowEmailConfiguration";
    }
}
