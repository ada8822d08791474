using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    /// <summary>
    /// Main view presenter class for the refresh repository operation (confirmation dialog)
    /// </summary>
    public class RefreshRepositoryConfirmDialogViewPresenter : PresenterBase
    {
        #region class members

        /// <summary>
        /// The service used to execute the current operation. For this case this would be repository refresh.
        /// </summary>
        private IRepositoryProvider _repositoryService;
        private readonly WorkItem _workItem;
        /// <summary>
        /// The interface used by this presenter to interact with the view.
        /// </summary>
        private IRefreshRepositoryConfirmDialogView _view;

        #endregion
        #region constructors

        /// <summary>
        /// Constructs the presenter for the view and adds it to the WorkItem's Items collection
        /// </summary>
        /// <param name="workItem">The WorkItem reference used to perform this construction.</param>
        [InjectionConstructor]
        public RefreshRepositoryConfirmDialogViewPresenter([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
            // Adding itself to the WorkItem's Items lets CAB build it up, which injects the
            // RepositoryService setter below.
            _workItem.Items.Add(this);
        }

        #endregion
        #region PresenterBase Overrides

        /// <summary>
        /// Binds a service with our presenter
        /// </summary>
        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            // Write-only; until injected, GetSavePointItems and RefreshSavepoints have no service
            // to call.
            set { _repositoryService = value; }
        }

        #endregion
        #region properties

        /// <summary>
        /// Gets/Sets the repository reference for the repository that this presenter will be acting upon
        /// </summary>
        internal RepositoryDTO Repo
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the view reference for the view that will be used to interact with this presenter.
        /// </summary>
        internal IRefreshRepositoryConfirmDialogView View
        {
            // Must be set before ShowView or InitializeView is called.
            set { _view = value; }
        }

        #endregion
        #region methods

        /// <summary>
        /// Shows the view.
        /// </summary>
        internal void ShowView()
        {
            InitializeView();
            _view.ShowView();
        }

        /// <summary>
        /// Initializes the view data and makes sure it shows up on the UI correctly.
        /// </summary>
        internal void InitializeView()
        {
            // Shows a wait cursor while the two service queries run.
            Cursor.Current = Cursors.WaitCursor;
            _view.SetData(GetSavePointItems());
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds a list of refresh savepoints based upon what is in the manifest file versus what recorded in the database. 
        /// This is used to show the user what will be refreshed in the dialog window.
        /// </summary>
        /// <returns></returns>
        private List<RefreshSavePointItem> GetSavePointItems()
        {
            // Manifest entries come first, then database-only entries. Example: manifest IDs 1 and
            // 2 and database originals 2 and 3 give 1 to import, 2 already imported and 3 absent.
            List<RefreshSavePointItem> collection = new List<RefreshSavePointItem>();

            // Repo must be set before this is called.
            List<SavePointDTO> list = _repositoryService.GetAllSavePointsByRepositoryID(Repo.ID);
            List<SavePointDTO> manifestlist = _repositoryService.GetSavePointsFromManifest(Repo);
            //Go through what the manifest has.
            foreach(SavePointDTO obRemote in manifestlist)
            {
                //Setup the new item we are going to add to our updater list.
                RefreshSavePointItem newItem = new RefreshSavePointItem(obRemote)
                {
                    Status = ixleVanCommonStrings.newsavepointwillbeimported
                };

                //Go through our list and see if the savepoint id from the manifest matches something we already have.
                foreach (SavePointDTO ob in list)
                {
                    //Looks like it does.
                    if(obRemote.ID == ob.OriginalSavepointID)
                    {
                        // Manifest IDs are matched against OriginalSavepointID, and the first
                        // match wins. The item then carries the database DTO and is unchecked.
                        newItem.DTO = ob;
                        newItem.Status = ixleVanCommonStrings.alreadyimportedreimportnotneeded;
                        newItem.Check = false;
                        break;
                    }
                }

                // Every manifest entry produces exactly one item, matched or not.
                collection.Add(newItem);
            }
            //Now go through our list and see what it has that is not in the manifest file.
            foreach(SavePointDTO ob in list)
            {
                bool bExists = false;
                foreach(SavePointDTO obRemote in manifestlist)
                {
                    if(obRemote.ID == ob.OriginalSavepointID)
                    {
                        bExists = true;
                        break;
                    }
                }
                //Looks like our savepoint is not in the manifest file, it does not exist in the repository so we want to remove it from our database
                if(!bExists)
                {
                    // Disabled and unchecked, so the user cannot toggle an entry that no longer
                    // exists in the repository.
                    RefreshSavePointItem newItem = new RefreshSavePointItem(ob){Status = ixleVanCommonStrings.savepointabsentwillberemoved, Check = false, Enabled = false};
                    collection.Add(newItem);
                }
            }
            return collection;
        }

       /// <summary>
       /// Calls the service layer to actually imports/removes from the database the savepoints that we should.
       /// </summary>
       /// <param name="toImport"></param>
       /// <param name="toDelete"></param>
        public void RefreshSavepoints(List<SavePointDTO> toImport, List<SavePointDTO> toDelete)
        {
            _repositoryService.RefreshSavepoints(Repo, toImport, toDelete);
        }
        #endregion
    }
}
