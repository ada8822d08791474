/*
 * String keys under which the backup wizard pages are registered in a work item's SmartParts
 * collection and found again.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Constants
{
    internal class SmartPartNames
    {
        public const string VIRTUAL_DISK_VIEW = "virtDiskView";
        public const string SPACE_SAVING_TECH_VIEW = "ssTechView";
        public const string JOB_OPTIONS_VIEW = "OptionsView";
        public const string VIRTUAL_MACHINE_EXCL_VIEW = "virtMachineExcludeView";
        public const string NAME_DESCRIPTION_VIEW = "Name_Desc_View";
        public const string REPOSITORY_VIEW = "RepositorySelView";
    }
}
