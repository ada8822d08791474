/*
 * Holds the smart part names of the restore wizard's views. Each constant is the single string
 * that identifies one view, so code naming a view should use these rather than literals.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants
{
    public class SmartPartNames
    {
        public const string NetworkSelectViewName = "NetworkSelectView";
        public const string DestinationSelectViewName = "DestinationSelectView";
        public const string PhysicalDiskMappingViewName = "PhysicalDiskMappingView";
        public const string RestoreFlagsViewName = "RestoreFlagsView";
        public const string ModeSelectViewName = "ModeSelectView";
        public const string OptionsSelectViewName = "OptionsSelectView";
    }
}
