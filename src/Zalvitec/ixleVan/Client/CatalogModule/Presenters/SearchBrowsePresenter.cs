/*
 * Presenter for the catalog search and browse view. It lists the repositories and VMs that have
 * save points with catalog data, and runs a text search over chosen catalogs behind a wait form.
 * It also raises global events that open the restore or file-level restore wizard. Before raising
 * those events it overwrites the shared active save point list. SaveCurrentSavePoints and
 * RestoreSavePoints let a caller take a snapshot of that list and put it back. SearchText should
 * be set before GetSearchresult runs, and View must be set before results can be shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.CatalogModule.Interfaces;
using Zalvitec.ixleVan.Client.CatalogModule.WorkItems;
using Zalvitec.ixleVan.Client.CatalogModule.Items;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.CatalogModule.Components;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.CatalogModule.Presenters
{
    public class SearchBrowsePresenter : PresenterBase
    {
        
        #region members
        private ICatalogProvider _catalogService;
        internal readonly CatalogBindingList<CatalogListItem> _catalogBindingList = new CatalogBindingList<CatalogListItem>();
        private AdvancedRepoBindingList<AdvancedRepoListItem> _advancedRepoBindingList = new AdvancedRepoBindingList<AdvancedRepoListItem>();
        private AdvancedVMBindingList<AdvancedVMListItem> _advancedVMBindingList = new AdvancedVMBindingList<AdvancedVMListItem>();
        private IActiveSavePointService _activeSavePointService;
        private IRepositoryProvider _repositoryService;
        /// <summary>
        /// Snapshot taken by SaveCurrentSavePoints; it stays null until that method runs, so
        /// calling RestoreSavePoints first writes null into the service.
        /// </summary>
        private List<SavePointDTO> _currentActiveSavePoints;
        private ISearchBrowseView _view;
        private readonly CatalogWorkItem _workItem;
        /// <summary>
        /// Read only by GetSearchResultAsync as the search criteria text; it is null if SearchText
        /// was never set.
        /// </summary>
        private string _searchText;
        #endregion

        /// <summary>
        /// Has the same signature as GetSearchResultAsync, so WaitForm.Show can call it with the
        /// arguments packed into an object array.
        /// </summary>
        private delegate CatalogBindingList<CatalogListItem> GetSearchResultDelegate(List<CatalogDTO> catalogDtos);

        #region Properties

        [ServiceDependency]
        public ICatalogProvider CatalogService
        {
            get { return _catalogService; }
            set { _catalogService = value; }
        }

        [ServiceDependency(Required = true)]
        public IRepositoryProvider RepositoryService
        {
            set { _repositoryService = value; }
        }

        [ServiceDependency(Required = true)]
        public IActiveSavePointService ActiveSavePointService
        {
            set { _activeSavePointService = value; }
        }

        public string SearchText
        {
            set { _searchText = value; }
        }

        public AdvancedRepoBindingList<AdvancedRepoListItem> AdvancedRepoBindingList
        {
            get { return _advancedRepoBindingList; }
        }

        public AdvancedVMBindingList<AdvancedVMListItem> AdvancedVMBindingList
        {
            get { return _advancedVMBindingList; }
        }
        #endregion       


        #region Constructors

        // Constructors

        [InjectionConstructor]
        public SearchBrowsePresenter([ServiceDependency] WorkItem workItem)
        {
            // The direct cast throws InvalidCastException if the injected work item is not a
            // CatalogWorkItem.
            _workItem = (CatalogWorkItem)workItem;
            _workItem.Items.Add(this);
        }


        #endregion
        #region event publishers
        /// <summary>
        /// Event that will be fired when user want to file level restore from catalog Search window 
        /// </summary>
        [EventPublication(EventTopicNames.ShowFLRSavePoint, PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> ShowFLRForCatalogSearch;

        /// <summary>
        /// Event that will be fired when user want to perform restore from catalog Search window 
        /// </summary>
        [EventPublication(EventTopicNames.ShowRestoreSavePoint, PublicationScope.Global)]
        public event EventHandler<EventArgs> ShowRestoreWizardForCatalogSearch;

        #endregion

        #region Methods
        /// <summary>
        /// View property
        /// </summary>
        internal ISearchBrowseView View
        {
            set { this._view = value; ; }
        }

        /// <summary>
        /// This function will store all the active savepoints
        /// </summary>
        public void SaveCurrentSavePoints()
        {
            // Keeps the service's current list so it can be put back after
            // OnShowRestoreWizardForSelectedCatalog or OnShowFLRForSelectedCatalog replaces it.
            _currentActiveSavePoints = _activeSavePointService.ActiveSavePoints;
        }

        /// <summary>
        /// This function will restore all the active savepoints
        /// </summary>
        public void RestoreSavePoints()
        {
            _activeSavePointService.ActiveSavePoints = _currentActiveSavePoints;
        }


        /// <summary>
        /// This function will fetch the search result and displays it
        /// </summary>
        /// <param name="catalogDtos">list of catalog DTOs, where each represent a catalog</param>
        public void GetSearchresult(List<CatalogDTO> catalogDtos)
        {
            // WaitForm.Show runs GetSearchResultAsync with catalogDtos while showing the search
            // message. The "as" cast yields null if the returned value is not a
            // CatalogBindingList.
            CatalogBindingList<CatalogListItem> searchitems = WaitForm.Show(ixleVanCommonStrings.SearchCatalog,
                new GetSearchResultDelegate(GetSearchResultAsync), new object[] { catalogDtos }) as CatalogBindingList<CatalogListItem>;

            // A null result leaves the view showing its previous results.
            if (searchitems != null)
            {
                _view.Refresh(searchitems);
            }
        }

        /// <summary>
        /// This function will bind the available repositories
        /// </summary>
        public void FillRepoVMSavePoint()
        {
            // Both lists are cleared first, so each call rebuilds them instead of appending
            // duplicates.
            _advancedRepoBindingList.Clear();
            _advancedVMBindingList.Clear();

            List<RepositoryDTO> repositories = _repositoryService.GetAll();

            foreach (RepositoryDTO repository in repositories)
            {

                AdvancedRepoListItem repo = new AdvancedRepoListItem(repository);

                // One repository query is made per repository, then another per VM inside it, so
                // the number of calls grows with the VM count.
                List<VirtualMachineNodeDTO> vmArray = _repositoryService.GetAllVMsByRepositoryID(repository.ID);

                foreach (VirtualMachineNodeDTO vm in vmArray)
                {

                    // Keeps only save points that carry catalog data. The next step also drops
                    // those whose MachineName differs from this VM's Name, so save points listed
                    // under a VM but recorded for another machine are left out.
                    List<SavePointDTO> savePointList = _repositoryService.GetAllSavePointsByRepositoryIDVMID(repository.ID, vm.UUID)
                        .FindAll(delegate(SavePointDTO x)
                        {
                            return x.HasCatalogData;
                        });

                    savePointList.RemoveAll(delegate(SavePointDTO x)
                    {
                        return x.MachineName != vm.Name;
                    });

                    // A VM with no remaining save point is skipped. A repository enters the repo
                    // list only when its first qualifying VM is found, so repositories without one
                    // never appear.
                    if (savePointList.Count > 0)
                    {
                        // The repo item is created once per repository, so this check stops it
                        // being added again for each later qualifying VM.
                        if (!_advancedRepoBindingList.Contains(repo))
                        {
                            _advancedRepoBindingList.Add(repo);

                        }
                        _advancedVMBindingList.Add(new AdvancedVMListItem(vm, repository, savePointList.ToList<SavePointDTO>()));
                    }
                }
            }
        }

        /// <summary>
        /// This function will fetch the catalogs belonging to the given savepoints
        /// </summary>
        public List<CatalogDTO> GetCatalogIdsBySavepointIds(List<SavePointDTO> savepointList)
        {
            // Projects the save point IDs. An empty list produces an empty array, which is still
            // passed to the catalog service.
            var ids = (from savepoint in savepointList select savepoint.ID).ToArray();
            if (ids == null)
                return null;
            return _catalogService.GetCatalogIdsBySavepointIds(ids);
        }

        /// <summary>
        /// This function will fire the event to display the Restore Wizard for the selected catalog
        /// </summary>
        public void OnShowRestoreWizardForSelectedCatalog(List<CatalogListItem> selection)
        {
            // Collects one entry per distinct save point, because several selected catalog items
            // can share the same save point.
            List<SavePointDTO> savePointList = new List<SavePointDTO>();
            CatalogDTO catalog;
            foreach (CatalogListItem item in selection)
            {
                catalog = _catalogService.GetCatalogInfoById(item.CatalogId);
                // An exception here ends the whole loop. The active save points are then left
                // unchanged and no event is raised.
                if (catalog.SavePointId.Equals(Guid.Empty))
                {
                    throw new Exception(ixleVanCommonStrings.InvalidRestoreSavepoint);
                }

                SavePointDTO savePoint = _repositoryService.GetSavePoint(catalog.SavePointId);
                if (savePoint == null)
                {
                    throw new Exception(ixleVanCommonStrings.InvalidRestoreSavepoint);
                }

                // Deduplicates by ID. For example, two items whose catalogs point to save point A
                // and one pointing to B give the list [A, B].
                if (savePointList.FindAll(delegate(SavePointDTO x) { return x.ID == savePoint.ID; }).Count == 0)
                {
                    savePointList.Add(savePoint);
                }
            }

            // Handlers of the restore event find the selection through the active save point
            // service, so the list is written before the event is raised.
            _activeSavePointService.ActiveSavePoints = savePointList;

            if (ShowRestoreWizardForCatalogSearch != null)
            {
                ShowRestoreWizardForCatalogSearch(this, new EventArgs());
            }
        }



        /// <summary>
        /// This function will fire the event to display the FLR Wizard for the selected catalog
        /// </summary>
        public void OnShowFLRForSelectedCatalog(List<CatalogListItem> selection)
        {
            // A null or empty selection does nothing, leaving the active save points and events
            // untouched.
            if (selection == null || selection.Count == 0)
            {
                return;
            }
            List<SavePointDTO> savePointList = new List<SavePointDTO>();
            // Only the first selected item is used; any other selected items are ignored.
            CatalogDTO catalog = _catalogService.GetCatalogInfoById(selection[0].CatalogId);
            // File-level restore needs the save point, the disk and the catalog IDs, so an empty
            // GUID in any of them stops the operation.
            if (catalog.SavePointId.Equals(Guid.Empty) || catalog.DiskVarId.Equals(Guid.Empty) || catalog.CatalogId.Equals(Guid.Empty))
            {
                throw new Exception(ixleVanCommonStrings.InvalidFLRSavepoint);
            }

            savePointList.Add(_repositoryService.GetSavePoint(catalog.SavePointId));
            _activeSavePointService.ActiveSavePoints = savePointList;
            // Builds "disk+partition+path" by dropping the first two characters of Location. For
            // example, DiskVarId D, PartitionIndex 1 and Location "C:\dir\a.txt" give
            // "D+1+\dir\a.txt". A Location of two characters or fewer gives an empty path.
            string file = catalog.DiskVarId + "+" + catalog.PartitionIndex + "+" + (selection[0].Location.Length > 2 ? selection[0].Location.Substring(2) : string.Empty);

            if (ShowFLRForCatalogSearch != null)
            {
                // The event carries the composed file string, and its handlers read the save point
                // from the active save point service set just above.
                ShowFLRForCatalogSearch(this, new DataEventArgs<string>(file));
            }
        }

        /// <summary>
        /// This function will be called to fetch the search results
        /// </summary>
        private CatalogBindingList<CatalogListItem> GetSearchResultAsync(List<CatalogDTO> catalogDtos)
        {
            CatalogBindingList<CatalogListItem> searchItems = new CatalogBindingList<CatalogListItem>();
            // Both name lists start empty, so the criteria limit the search only by catalog IDs
            // and the search text.
            SearchCriteriaDTO criteria = new SearchCriteriaDTO();
            criteria.EntityCabinetNames = new List<string>();
            criteria.EntityCabinetItemNames = new List<string>();
            // Catalogs with an empty ID are dropped, so the search is limited to real catalogs.
            List<Guid> tempCatalogIds = (from catalog in catalogDtos 
                                         where catalog.CatalogId != Guid.Empty 
                                         select catalog.CatalogId).ToList();
            criteria.CatalogIds = tempCatalogIds;
            criteria.SearchText = _searchText;

            string errorMessage;
            IList<CatalogSearchDTO> result = CatalogService.CatalogSearch(criteria,out errorMessage);
            // A non-empty error message shows a warning, but the method still goes on to list
            // whatever results came back.
            if (errorMessage != string.Empty)
            {
                MessageBox.Show(errorMessage, ixleVanCommonStrings.CatalogSearch, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Each search DTO becomes one list item, in the order the service returned them.
            foreach (CatalogSearchDTO dto in result)
            {
                searchItems.Add(new CatalogListItem(dto));
            }
            return searchItems;
        }

        #endregion
    }
}
