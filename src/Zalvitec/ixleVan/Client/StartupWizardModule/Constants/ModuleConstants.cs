/*
 * Names shared by the startup wizard module; RUN_STARTUP_WIZARD links the Tools menu button to
 * ModuleController's handler.
 */
namespace Zalvitec.ixleVan.Client.StartupWizardModule.Constants
{
    public class CommandNames
    {
        public const string RUN_STARTUP_WIZARD = "RunStartupWizard";
    }

    public class WorkSpaceNames
    {
        public static readonly string MAIN_SHELL_WORKSPACE = "mainWorkspace";
    }
}
