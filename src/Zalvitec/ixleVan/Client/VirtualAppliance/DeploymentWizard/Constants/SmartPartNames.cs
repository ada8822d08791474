// The deployment wizard's constants (namespace ...DeploymentWizard.Constants, missing in the first commit): the pages' smart part names.
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants
{
    public class SmartPartNames
    {
        public const string VAD_INTRO_VIEW = "VADIntroView";
        public const string VAD_DOWNLOAD_VIEW = "VADDownloadView";
        public const string VAD_HOSTSELECTION_VIEW = "VADHostSelectionView";
        public const string VAD_OPTIONSSELECTION_VIEW = "VADOptionsSelectionView";
        public const string VAD_HOSTDATASTOREVIEW = "VADHostDatastoreView";
        public const string VAD_IPCONFIG_VIEW = "VADIPConfigView";
        public const string VAD_CONFIRMATION_VIEW = "VADConfirmationView";
        public const string VAD_INVENTORY_TREE = "VADInventoryTree";
        public const string VAD_CONFIGURATION = "VAConfiguration";
    }
}
