namespace Zalvitec.ixleVan.Client.RepositoryModule.Constants
{
    public class LocalWorkItemEvents
    {
        public const string AddRepositoryEvent = "local://AddRepository";
        public const string EditRepositoryEvent = "local://EditRepository";
        public const string RemoveRepositoryEvent = "local://RemoveRepository";
        public const string AddWizRepositoryEvent = "local://AddWizRepository";
        public const string EditWizRepositoryEvent = "local://EditWizRepository";
        public const string SelectedVMListItemChangedEvent = "local://SelectedVMListItemChanged";
        /// <summary>
        /// AddCifsRepositoryPresenter handles this topic by copying the selected share location
        /// into its view.
        /// </summary>
        public const string BrowseWindowsShareEvent = "local://BrowseWindowsShare";
        public const string BrowseNvsdServerEvent = "local://BrowseNvsdServer";
        public const string BrowseDDBServerEvent = "local://BrowseDDBServer";
    }
}
