/*
 * Holds the name under which the wizard's main workspace is registered.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Constants
{
    public static class WorkSpaceNames
    {
        public static readonly string MAIN_SHELL_WORKSPACE = "mainWorkspace";
    }
}
