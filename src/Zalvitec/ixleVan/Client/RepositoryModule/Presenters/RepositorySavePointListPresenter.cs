/*
 * Acts as the presenter for the save point list view in a Composite UI application. It subscribes
 * to event broker topics such as repository and VM selection, save point and delete changes, and
 * finished data-copy jobs, and rebuilds the binding list `_data` that the view displays. User
 * actions reach it through the public `On...` methods, which convert `SavePointItem` rows to
 * `SavePointDTO` lists, store them in the active save point service and publish global events.
 * `_data` stays null until `InitializeView` runs, so `Clear` and the VM and delete handlers need
 * it called first. The static `_repos` holds the last selected repositories for
 * `FilterSavepoints`.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class RepositorySavePointListPresenter : PresenterBase
    {
        #region Constructors

        /// <summary>
        /// The work item is injected and kept for service lookups and as the parent of the child
        /// work item opened by `ShowSavepointDeleteView`.
        /// </summary>
        [InjectionConstructor]
        public RepositorySavePointListPresenter([ServiceDependency] WorkItem workitem)
        {
            _workItem = workitem;
        }

        #endregion Constructors

        #region Properties

        [ServiceDependency(Required = true)]
        public IRepositoryProvider VMRepositories { get; set; }

        [ServiceDependency(Required = true)]
        public IActiveRepositoriesService ActiveRepositoriesService { get; set; }

        /// <summary>
        /// Assigned from outside rather than injected; every refresh path calls into it, so it must
        /// be set before any subscribed event arrives.
        /// </summary>
        public IRepositorySavePointListView View { get; set; }

        public WorkItem WorkItem
        {
            get { return _workItem; }
        }

        #endregion Properties

        #region Events

        // Fired when a save point is selected
        [EventPublication("Global::ixleVan//Client//SavePointListSelectedItemChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<SavePointDTO>>> SelectedSavePointChanged;

        [EventPublication("Global::ixleVan//ShowFLRSavePoint", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<SavePointItem>>> ShowFLRForSelectedSavePoint;

        [EventPublication("Global::ixleVan//ShowRestoreSavePoint", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<SavePointDTO>>> ShowRestoreWizardForSelectedSavePoint;

        [EventPublication("Global::ixleVan//ShowRestoreVirtualManifest", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<SavePointDTO>>> ShowRestoreWizardFromVirtualManifest;

        [EventPublication("Global::ixleVan//ShowRestorePhysicalManifest", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<SavePointDTO>>> ShowRestoreWizardFromPhysicalManifest;
        #endregion Events

        #region Handlers

        [EventSubscription("Global://SelectedRepositoryChanged", ThreadOption.UserInterface)]
        public void SelectedRepositoryChangedHandler(object sender, RepositoryDTOEventArgs e)
        {
            //don't refresh if open from wizard ...
            if (e.IsWizard)
            {
                return;
            }

            // The repositories are stored in the static `_repos` before loading, so a later
            // `FilterSavepoints` call works on the same set. Because the field is static, every
            // instance of this presenter shares it.
            try
            {
                _repos = e.Repositories;

                ShowSavePointsForRepositories(_repos);
            }
            catch (Exception ex)
            {
                // The message is logged first, then the full exception, so the log keeps both a
                // short line and the stack trace.
                Logger.Get().WriteError("RSPLP selected repo changed exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        [EventSubscription("local://SelectedVMListItemChanged", ThreadOption.UserInterface)]
        public void SelectedVMListItemChangedHandler(object sender, SelectedVMListItemEventArgs e)
        {
            try
            {
                // `Clear` first empties the list and publishes an empty selection. Each selected
                // VM's save points are then appended, so the list ends as the union over the
                // selection. An empty selection leaves the list empty.
                Clear();
                foreach (RepositoryVMItem listItem in e.Selection)
                {
                    List<SavePointDTO> savePoints = _savePointService.GetAllSavePointsByRepositoryIDVMID(listItem.RepositoryID, listItem.VMUUID);
                    _data.AddRangeDefault(savePoints);
                }
                View.RefreshData(_data);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RSPLP selected vm changed exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        [EventSubscription("Global::ixleVan//RepositoryChanged", ThreadOption.UserInterface)]
        public void RepositoryChangedHandler(object sender, RepositoryEventArgs e)
        {
            // Only removal or clearing of a repository empties the list and the selection; other
            // notification types leave it unchanged.
            if (e.NotificationType == NotificationTypes.Remove || e.NotificationType == NotificationTypes.Clear)
            {
                Clear();
            }
        }

        [EventSubscription("Global::ixleVan//SavePointDeleteStatusChanged", ThreadOption.UserInterface)]
        public void SavePointDeleteStatusChangedHandler(object sender, SavePointDeleteStatusChangedEventArgs e)
        {
            try
            {
                // Only a finished deletion changes the list; pending or in-progress statuses
                // return early.
                if (e.CurrentStatus != SavePointDeleteStatusChangedEventArgs.Status.Completed)
                {
                    return;
                }

                switch (e.NotificationType)
                {
                    case NotificationTypes.Remove:
                        _data.Remove(e.SavePointTemplate);
                        // The matching active save point is found by ID, so a DTO that is a
                        // different instance still matches. The `break` right after `Remove` is
                        // needed because changing the list while the `foreach` keeps enumerating
                        // it would throw.
                        foreach (SavePointDTO activeSavePoint in _activeSavePointService.ActiveSavePoints)
                        {
                            if (activeSavePoint.ID == e.SavePointTemplate.ID)
                            {
                                _activeSavePointService.ActiveSavePoints.Remove(activeSavePoint);
                                break;
                            }
                        }
                        break;
                    case NotificationTypes.Clear:
                    case NotificationTypes.Add:
                    case NotificationTypes.Insert:
                    case NotificationTypes.Modify:
                    case NotificationTypes.Refresh:
                    case NotificationTypes.Rebuild:
                        break;
                    default:
                        // The `ArgumentOutOfRangeException` is thrown inside this method's own
                        // `try`, so an unknown type only ends up logged twice by the catch below.
                        Logger.Get()
                              .WriteError(e.NotificationType + " is not a valid Notification Type");
                        throw new ArgumentOutOfRangeException(
                            e.NotificationType + " is not a valid Notification Type");
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RDPLP delete status changed exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        [EventSubscription("Global::ixleVan//SavePointChanged", ThreadOption.UserInterface)]
        public void SavePointChangedHandler(object sender, SavePointChangedEventArgs e)
        {
            // This handler has no `try`, so the exception from the default case leaves the method
            // and reaches the event broker.
            switch (e.NotificationType)
            {
                case NotificationTypes.Remove:
                    _data.Remove(e.SavePointTemplate);
                    break;
                case NotificationTypes.Refresh:
                    // Refresh reloads from every active repository whose `IsDeleted` is false, not
                    // from `_repos`. The result can therefore differ from the repositories last
                    // selected.
                    IActiveRepositoriesService activeRepositoriesService = WorkItem.Services.Get<IActiveRepositoriesService>();
                    ShowSavePointsForRepositories(activeRepositoriesService.ActiveRepositories.FindAll(
                        x => x.IsDeleted == false));
                    break;
                case NotificationTypes.Clear:
                case NotificationTypes.Add:
                case NotificationTypes.Insert:
                case NotificationTypes.Modify:
                case NotificationTypes.Rebuild:
                    break;

                default:
                    Logger.Get().WriteError( e.NotificationType + " is not a valid Notification Type");
                    throw new ArgumentOutOfRangeException(e.NotificationType + " is not a valid Notification Type");
            }
        }

        [EventSubscription("Global::ixleVan//JobTaskChanged", ThreadOption.UserInterface)]
        public void JobTaskChangedHandler(object sender, JobTaskChangedEventArgs e)
        {
            try
            {
                // Only data-copy tasks that reach Completed or Failed trigger a reload, since
                // either outcome can change the set of save points. Other states and task types
                // are ignored.
                if (e.JobTask.TaskType == TaskTypes.DataCopy)
                {
                    if (e.JobTask.Status.State == TaskStateTypes.Completed
                        ||
                        e.JobTask.Status.State == TaskStateTypes.Failed)
                    {
                        IActiveRepositoriesService activeRepositoriesService = WorkItem.Services.Get<IActiveRepositoriesService>();
                        ShowSavePointsForRepositories(activeRepositoriesService.ActiveRepositories.FindAll(
                            x => x.IsDeleted == false));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here are written at debug level only, unlike the other handlers, which
                // log at error level.
                Logger.Get().WriteDebug("JobTaskChangedHandler threw an exception: {0}", ex.Message);
            }
        }

        [EventSubscription("Global::ixleVan//ActiveGroupChanged", ThreadOption.UserInterface)]
        public void ActiveGroupChangedHandler(object sender, ActiveGroupChangedEventArgs e)
        {
            // When the "Repositories" group becomes active again, the stored selection is
            // republished so that listeners resync with it. A null selection publishes nothing.
            if (e.GroupName.Equals("Repositories") &&
                _activeSavePointService.ActiveSavePoints != null)
            {
                OnSelectedSavePointChanged(_activeSavePointService.ActiveSavePoints);
            }
        }

        [EventSubscription("Global::ixleVan//SelectSavePointGridRow", ThreadOption.UserInterface)]
        public void SelectSavePointGridRowHandler(object sender, SavePointGuidEventArgs e)
        {
            View.SelectSavePointGridRow(e.SavePointId);
        }

        [EventSubscription("Global::ixleVan//Client//FlrFailure", ThreadOption.UserInterface)]
        public void FlrFailure(object sender, DataEventArgs<FlrFailureEventArgs> e)
        {
            // Shows the failure text in a modal error box titled with the application's long name.
            MessageBox.Show(e.Data.ErrorMessage, ixleVanCommonStrings.ixleVanLongName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion Handlers

        /// <summary>
        /// Matched against the `filter` argument of `FilterSavepoints`; any other string shows all
        /// save points.
        /// </summary>
        private const string VMs = "VMs";
        private const string PhysicalMachines = "Physical Machines";
        private const string Hosts = "Hosts";

        #region Fields

        /// <summary>
        /// `_savePointService` and `VMRepositories` are both `IRepositoryProvider` but are injected
        /// separately. `GetSavePointsInRepository` uses `VMRepositories`; the other loads and
        /// catalog deletes use this field.
        /// </summary>
        private IRepositoryProvider _savePointService;
        private IActiveSavePointService _activeSavePointService;
        private readonly WorkItem _workItem;
        /// <summary>
        /// Created in `InitializeView` and handed to the view; the refresh paths replace it with a
        /// new list, and the removal handlers edit the list it currently holds.
        /// </summary>
        private SavePointItemBindingList _data;
        private static List<RepositoryDTO> _repos;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Must run before any handler that touches `_data`, since the list is null until this
        /// point.
        /// </summary>
        public void InitializeView()
        {
            _data = new SavePointItemBindingList();
            View.Initialize(_data);
        }

        /// <summary>
        /// Gets all the SavePoint data for a specific repository.
        /// </summary>
        /// <param name="repositoryID">ID of the Repository to get SavePoints from.</param>
        /// <returns></returns>
        public List<SavePointItem> GetSavePointsInRepository(Guid repositoryID)
        {
            List<SavePointItem> savePointItems = new List<SavePointItem>();

            // The active repository lookup runs once per save point inside the loop. If the
            // repository is not active, the result is empty and one error is logged per save
            // point. For example, three save points in an inactive repository give three log lines
            // and an empty list.
            List<SavePointDTO> savePoints = VMRepositories.GetAllSavePointsByRepositoryID(repositoryID);

            foreach (SavePointDTO savePoint in savePoints)
            {
                RepositoryDTO activeRepository = ActiveRepositoriesService.Find(repositoryID);
                if (activeRepository != null)
                {
                    savePointItems.Add(new SavePointItem(activeRepository.Name, savePoint));
                }
                else
                {
                    Logger.Get().WriteError("Requested Repository ({0}) is not in the active list.", repositoryID);
                }
            }

            return savePointItems;
        }

        /// <summary>
        /// The DTOs are stored in the service before the event is published, so a subscriber that
        /// reads `ActiveSavePoints` during the event sees the same list.
        /// </summary>
        public void OnSelectionChanged(List<SavePointItem> newSelection)
        {
            List<SavePointDTO> selection = new List<SavePointDTO>();

            foreach (SavePointItem savePointItem in newSelection)
            {
                selection.Add(savePointItem.SavePointDTO);
            }

            _activeSavePointService.ActiveSavePoints = selection;

            OnSelectedSavePointChanged(selection);
        }

        public void OnShowFLRForSelectedSavePoint(List<SavePointItem> selection)
        {
            // Raised only when a subscriber exists; the rows are passed through unchanged, unlike
            // the other events, which carry DTOs.
            if (ShowFLRForSelectedSavePoint != null)
                ShowFLRForSelectedSavePoint(this, new DataEventArgs<List<SavePointItem>>(selection));
        }

        /// <summary>
        /// Fires the ShowRestoreWizardForSelectedSavePoint event with the selected SavePointDTO.
        /// </summary>
        /// <param name="selection">Currently selected SavePoint in the View.</param>
        public void OnShowRestoreWizardForSelectedSavePoint(List<SavePointItem> selection)
        {
            // Same conversion as `OnSelectionChanged`, but it only updates the service and does
            // not publish `SelectedSavePointChanged`.
            List<SavePointDTO> newSelection = new List<SavePointDTO>();
            foreach (SavePointItem savePointItem in selection)
            {
                newSelection.Add(savePointItem.SavePointDTO);
            }
            _activeSavePointService.ActiveSavePoints = newSelection;

            if (ShowRestoreWizardForSelectedSavePoint != null)
                ShowRestoreWizardForSelectedSavePoint(this, new DataEventArgs<List<SavePointDTO>>(newSelection));
        }

        public void OnShowRestoreWizardFromVirtualManifest()
        {
            // The restore-from-manifest events always carry a new empty list, because no save
            // point is chosen when starting from a manifest.
            List<SavePointDTO> selection = new List<SavePointDTO>();
            if (ShowRestoreWizardFromVirtualManifest != null)
                ShowRestoreWizardFromVirtualManifest(this, new DataEventArgs<List<SavePointDTO>>(selection));
        }

        public void OnShowRestoreWizardFromPhysicalManifest()
        {
            List<SavePointDTO> selection = new List<SavePointDTO>();
            if (ShowRestoreWizardFromPhysicalManifest != null)
                ShowRestoreWizardFromPhysicalManifest(this, new DataEventArgs<List<SavePointDTO>>(selection));
        }

        public void OnShowRemoveCatalogForSelectedSavePoint(List<SavePointItem> selection)
        {
            // Anything other than OK, including Cancel or closing the box, returns with nothing
            // deleted.
            DialogResult result = MessageBox.Show(ixleVanCommonStrings.DeleteCatalogData, ixleVanCommonStrings.ConfirmDelete, MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK)
            {
                return;
            }
            else
            {
                // Each name is added only once, so a VM with several failed save points appears
                // once in the final message.
                List<string> failedVMsDeletionNames = new List<string>();
                foreach (SavePointItem savePoint in selection)
                {
                    // Rows without catalog data are skipped, so the provider is called once per
                    // row that has data, each time with a one-element ID array.
                    if (SavePointContainsCatalogingData(savePoint))
                    {
                        bool deletedSuccessfully = _savePointService.DeleteCatalogsBySavePointIds(new Guid[] { savePoint.SavePointDTO.ID });
                        // The row's flag becomes the inverse of the provider's result: a
                        // successful delete clears it, a failure keeps it set.
                        savePoint.HasCatalogData = !deletedSuccessfully;
                        if (savePoint.SavePointDTO.HasCatalogData)
                        {
                            if (!failedVMsDeletionNames.Contains(savePoint.VMName))
                            {
                                failedVMsDeletionNames.Add(savePoint.VMName);
                            }
                            Logger.Get().WriteError(string.Format("Catalog deletion failed for VM {0}.", savePoint.VMName));
                        }
                    }
                }

                // All failures are reported together in one error box after the loop, instead of
                // one box per save point.
                if (failedVMsDeletionNames.Count > 0)
                {
                    MessageBox.Show(string.Format(ixleVanCommonStrings.CatalogDeletionFailedForVMsFormat, 
                        EnglishUtilities.ConcatonateListToString(failedVMsDeletionNames)),
                        ixleVanCommonStrings.ErrorDeletingCatalogs, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        [Microsoft.Practices.CompositeUI.Commands.CommandHandler(Constants.CommandNames.REMOVE_SAVEPOINT)]
        public void RemoveSavePointHandler(object sender, EventArgs e)
        {
            // Invoked through the `REMOVE_SAVEPOINT` command; it opens the same dialog as a direct
            // call to `ShowSavepointDeleteView`.
            ShowSavepointDeleteView();
        }

        public void ShowSavepointDeleteView()
        {
            try
            {
                // The child work item is created under this presenter's work item and disposed by
                // the `using` block once the modal dialog returns.
                using (
                    ControlledWorkItem<RepositorySavePointDeleteWorkItemController> deleteSavePointWorkItem =
                        _workItem.WorkItems.AddNew<ControlledWorkItem<RepositorySavePointDeleteWorkItemController>>
                            ())
                {
                    // The first active repository's ID is passed. If `ActiveRepositories` is
                    // empty, the index throws; the catch below logs it and no dialog appears.
                    deleteSavePointWorkItem.Controller.ShowDialog(
                        new DeleteSavePointArgs(ActiveRepositoriesService.ActiveRepositories[0].ID,
                                                _activeSavePointService.ActiveSavePoints, true));
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RSPLP show delete view exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }
        public bool SavePointContainsCatalogingData(SavePointItem savePoint)
        {
            // A null row counts as having no catalog data.
            return savePoint != null && savePoint.HasCatalogData;
        }

        public void FilterSavepoints(string filter)
        {
            // Returns with nothing changed until a repository selection has set `_repos`.
            if (_repos == null)
            {
                return;
            }

            SavePointItemBindingList vmSavePoints = new SavePointItemBindingList();

            SavePointItemBindingList physicalSavePoints = new SavePointItemBindingList();

            SavePointItemBindingList allSavePoints = new SavePointItemBindingList();
            // Every call fetches the save points from the provider again and sorts each one by
            // `IsPhysical` into two lists, while also adding it to the list of all save points.
            foreach (RepositoryDTO repo in _repos)
            {
                foreach (SavePointItem item in GetSavePointsInRepository(repo.ID))
                {
                    allSavePoints.Add(item);
                    if (item.IsPhysical)
                    {
                        physicalSavePoints.Add(item);
                    }
                    else
                    {
                        vmSavePoints.Add(item);
                    }
                }
            }
            // "VMs" and "Hosts" both show the non-physical save points. For example, with three VM
            // save points and one physical: "Physical Machines" shows one row, "VMs" or "Hosts"
            // three, and any other filter four.
            switch (filter)
            {
                case VMs:
                    // The result is also assigned to `_data`, so later removals act on the
                    // filtered list being shown.
                    View.RefreshData(_data = vmSavePoints);
                    break;
                case PhysicalMachines:
                    View.RefreshData(_data = physicalSavePoints);
                    break;
                case Hosts:
                    View.RefreshData(_data = vmSavePoints);
                    break;
                default:
                    View.RefreshData(_data = allSavePoints);
                    break;
            }
        }

        private void ShowSavePointsForRepositories(IEnumerable<RepositoryDTO> repos)
        {
            // A null set keeps the current list and display unchanged; an empty set clears the
            // display.
            if (repos == null) return;

            SavePointItemBindingList savePoints = new SavePointItemBindingList();

            foreach (RepositoryDTO repo in repos)
            {
                foreach (SavePointItem item in GetSavePointsInRepository(repo.ID))
                {
                    savePoints.Add(item);
                }
            }

            View.RefreshData(_data = savePoints); // the list shown is the one the save point handlers change
        }

        private void Clear()
        {
            // A new empty list replaces the service's selection rather than clearing the old one.
            _activeSavePointService.ActiveSavePoints = new List<SavePointDTO>();
            _data.Clear();
            View.RefreshData(_data);
            // Publishing the now-empty selection lets listeners drop their view of the previous
            // save points.
            OnSelectedSavePointChanged(_activeSavePointService.ActiveSavePoints);
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Used by `OnSelectionChanged`, `Clear` and the group-change handler to publish the
        /// selection as DTOs; nothing is raised when no one subscribes.
        /// </summary>
        protected void OnSelectedSavePointChanged(List<SavePointDTO> selection)
        {
            if (SelectedSavePointChanged != null)
                SelectedSavePointChanged(this, new DataEventArgs<List<SavePointDTO>>(selection));
        }

        #endregion Events

        #region Services

        /// <summary>
        /// These two write-only properties exist only to receive the injected services into the
        /// private fields used above.
        /// </summary>
        [ServiceDependency(Required = true)]
        public IRepositoryProvider SavePointService
        {
            set { _savePointService = value; }
        }

        [ServiceDependency(Required = true)]
        public IActiveSavePointService ActiveSavePointService
        {
            set { _activeSavePointService = value; }
        }

        #endregion Services
    }
}
