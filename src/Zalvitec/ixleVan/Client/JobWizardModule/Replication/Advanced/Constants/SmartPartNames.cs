/*
 * Holds string keys naming two wizard views: the job options view and the target host view.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Constants
{
    public class SmartPartNames
    {
        public const string JOB_OPTIONS_VIEW = "OptionsView";
        public const string SELECT_TARGET_HOST_VIEW = "ReplTargetHostView";
    }
}
