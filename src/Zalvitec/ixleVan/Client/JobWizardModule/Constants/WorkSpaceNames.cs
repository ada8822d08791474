/*
 * Exposes the main shell workspace name as a static readonly string.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Constants
{
    public class WorkSpaceNames
    {
        public WorkSpaceNames()
        {
        }

        public static readonly string MAIN_SHELL_WORKSPACE = "mainWorkspace";
    }
}
