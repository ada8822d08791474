/*
 * Holds the command name used to open the host licensing editor.
 */
namespace Zalvitec.ixleVan.Client.Shell.Constants
{
    class CommandNames
    {
        public const string SHOW_LICENSING_EDITOR = "global://ShowHostLicensing";
    }
}
