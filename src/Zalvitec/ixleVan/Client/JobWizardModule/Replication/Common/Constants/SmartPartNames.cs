/*
 * Names under which the replication wizard views are registered, one constant per view; any code
 * that shows or finds a view by name must use the same string.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Constants
{
   internal class SmartPartNames
    {
       public const string REPL_MODE_SELECTION_VIEW = "Repl_Mode_View";
       public const string REPL_NAME_DESCRIPTION_VIEW = "Repl_Name_Desc_View";
       public const string SELECT_TARGET_HOST_VIEW = "ReplTargetHostView";
       public const string REPL_NETWORK_MAPPING_VIEW = "ReplNetworkMappingView";
       public const string REPL_DISK_MAPPING_VIEW = "ReplDiskMappingView";
       public const string JOB_OPTIONS_VIEW = "OptionsView";
       public const string REPL_TYPE_SELECT_VIEW = "replTypeSelectView";
    }
}
