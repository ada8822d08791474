/*
 * Runs the savepoint-selection step of the advanced restore wizard. InitializeView reads the
 * active restore template and loads repositories and hosts into the shared WorkItem. It then
 * builds or reuses a tree of VMs, root savepoints and child savepoints, narrows it to a date
 * window worked out from savepoints the template already holds, and hands the result to the view.
 * Full savepoint details are fetched in the background through AddFullSavepoint into a locked
 * cache, and GetSelectedSavepoints reads them back. UpdateModel writes the selection into the
 * template, so the view must be set and InitializeView must have run first.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Presenters
{
    /// <summary>
    /// Holds no UI itself: every screen change goes through the SavepointSelectView set in View,
    /// and shared data (repository list, hosts, prepared grid) lives in the WorkItem's Items under
    /// string keys.
    /// </summary>
    public class SavepointSelectView_Presenter : PresenterBase
    {
        #region Fields
        private delegate void LoadData();
        private SavepointSelectView _view;
        private readonly WorkItem _workItem;
        private IRepositoryProvider _repositoryService;
        private IActiveJobTemplateService _activeJobTemplateService;
        private IInventoryProvider _inventoryService;
        private RestoreJobTemplateBaseDTO _restoreJobDTO;
        private BindingList<GridVM> _vmroot;
        private List<RepositoryDTO> _repoList;
        /// <summary>
        /// Size of the date window in days passed to the view with the data: 30, 60 or 90, or 0
        /// when no date limit applies; FindMaxDateAmongSelectedSavepoints sets it.
        /// </summary>
        private int _comboValue = 30;
        /// <summary>
        /// Signature used to run GetFullSavepoint asynchronously with BeginInvoke/EndInvoke.
        /// </summary>
        private delegate SavePointDTO SavepointRetriever(SavePointDTO dto);
        /// <summary>
        /// Cache of fully loaded savepoints, filled from worker-thread callbacks, so every read and
        /// write takes a lock on the list itself; it can hold null entries, which lookups skip.
        /// </summary>
        private List<SavePointDTO> _loadedSavepoints = new List<SavePointDTO>(); 
        #endregion

        #region Ctor
        [InjectionConstructor]
        public SavepointSelectView_Presenter([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
        } 
        #endregion

        #region Dependency Injection
        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            set { _repositoryService = value; }
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set { _activeJobTemplateService = value; }
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set { _inventoryService = value; }
        } 
        #endregion

        #region Properties
        internal SavepointSelectView View
        {
            set { _view = value; }
        } 
        #endregion

        #region Internal Methods
        internal void AddFullSavepoint(SavePointDTO sp)
        {
            // Returns at once; a background fetch starts only when no cached savepoint has the
            // same ID.
            if (IsLoadedFull(sp) == null)
            { 
                CacheFullSavepoint(sp);
            }
        }

        /// <summary>
        /// Linear search by ID under the lock, returning the first cached match or null.
        /// </summary>
        private SavePointDTO IsLoadedFull(SavePointDTO sp)
        {
            lock (_loadedSavepoints)
            {
                foreach (SavePointDTO dto in _loadedSavepoints)
                {
                    if (dto != null && dto.ID == sp.ID)
                    { return dto; }
                }
            }
            return null;
        }

        private void CacheFullSavepoint(SavePointDTO dto)
        {
            SavepointRetriever retriever = new SavepointRetriever(GetFullSavepoint);
            // The delegate itself is passed as the async state so SavepointCallback can retrieve
            // it and call EndInvoke.
            retriever.BeginInvoke(dto, SavepointCallback, retriever);
        }

        /// <summary>
        /// Runs on a worker thread. EndInvoke rethrows any exception from the repository call; in
        /// that case the error is logged and nothing is cached, so a later GetFullyLoadedSavepoint
        /// falls back to a synchronous fetch.
        /// </summary>
        private void SavepointCallback(IAsyncResult result)
        {
            SavepointRetriever asyncDelegate = (SavepointRetriever)result.AsyncState;
            SavePointDTO retValue;
            try
            {
                retValue = asyncDelegate.EndInvoke(result);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Could not load savepoint: {0}", ex.Message);
                return;
            }
            lock (_loadedSavepoints)
            {
                _loadedSavepoints.Add(retValue);
            }
        }

        private SavePointDTO GetFullSavepoint(SavePointDTO dto)
        {
            return _repositoryService.GetSavePoint(dto.ID);
        }

        /// <summary>
        /// A cache hit returns the cached copy; a miss calls the repository synchronously, and that
        /// result is not added to the cache.
        /// </summary>
        private SavePointDTO GetFullyLoadedSavepoint(SavePointDTO sp)
        {
            SavePointDTO retValue = IsLoadedFull(sp);

            if (retValue == null)
            {
                retValue = _repositoryService.GetSavePoint(sp.ID);
            }

            return retValue;
        }

        internal void ClearFullSavepointCache()
        {
            lock (_loadedSavepoints)
            {
                _loadedSavepoints.Clear();
            }
        }

        internal void InitializeView()
        {
            // Must come first: the date window and the preselection below both read
            // _restoreJobDTO.
            GetJobTemplate(); // Get the job template from the ActiveJobTemplateService

            WaitForm.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes, delegate
            {
                // The loading and view updates are marshalled onto the view's thread with Invoke,
                // because they change the view's controls while the wait form is shown.
                _view.Invoke(new Action(delegate()
                {
                    LoadDataHelper();

                    //Find the max date(based on the savepoints) for which we should load savepoints
                    DateTime? selectedDate = FindMaxDateAmongSelectedSavepoints();

                    //Filter tree data by "days to filter by"
                    BindingList<GridVM> dataForView = GetDataFilteredByDate(selectedDate);

                    //Load the prepared data into the view
                    _view.SetData(dataForView, _comboValue);

                    // Only a RestoreJobTemplateDTO carries a savepoint set to preselect; a
                    // physical template skips this.
                    if (_restoreJobDTO is RestoreJobTemplateDTO)
                    {
                        _view.UpdateSavepoints(dataForView, ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet);
                    }

                    //Load data for existing VMName filter
                    _view.UpdateVMFilter(string.Empty);

                    //Validate savepoints
                    ValidateData(_view.SelectedSavepoints);
                }));

            });
        }

        /// <summary>
        /// Repositories are reloaded on every call. The grid tree is reused from the WorkItem's
        /// "savepoints" item when present, and hosts are fetched only when the WorkItem has none.
        /// </summary>
        private void LoadDataHelper()
        {
            LoadRepositories();

            _vmroot = _workItem.Items.Get<BindingList<GridVM>>("savepoints");
            if (_vmroot == null)
            {
                _vmroot = PrepareGridData();
            }

            if(Hosts == null || Hosts.Count == 0)
            {
                LoadHosts();
            }
        }

        /// <summary>
        /// A template of any other type leaves _restoreJobDTO null, because the "as" cast yields
        /// null.
        /// </summary>
        internal void GetJobTemplate()
        {
            if (_activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO)
            {
                _restoreJobDTO = _activeJobTemplateService.ActiveJobTemplateDTO as RestoreJobTemplateDTO;
            }
            else
            {
                _restoreJobDTO = _activeJobTemplateService.ActiveJobTemplateDTO as PhysicalRestoreJobTemplateDTO;
            }
        }

        /// <summary>
        /// Returns a list of the internal VM's (_vmroot) collection.
        ///   It excludes VM's, which don't match the given filter criteria (VMName).  
        /// </summary>
        internal BindingList<GridVM> GetDataFilteredByVM(string vmFilterByName)
        {
            // The result is a new list, but it holds the same GridVM instances as _vmroot.
            BindingList<GridVM> shortlist = _vmroot;
            BindingList<GridVM> newList = new BindingList<GridVM>();

            foreach (GridVM item in shortlist)
            {
                // Case-insensitive substring match, so an empty filter matches every VM.
                if (item.Name.IndexOf(vmFilterByName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    newList.Add(item);
                }
            }

            return newList;
        }

        /// <summary>
        /// Returns a copy of the internal VM's (_vmroot) collection.
        ///   It excludes VM's, who have RootSavepoints which are older than startDate.  
        ///   Inside of the VM's collection of RootSavepoints it excludes RootSavepoints older than
        ///   startDate.  Inside of any RootSavepoint, if it encounters a savepoint which was taken
        ///   before the startDate, then it also is removed.
        /// </summary>
        internal BindingList<GridVM> GetDataFilteredByDate(DateTime? startDate)
        {
            return this.GetDataFilteredByDate(startDate, null);
        }
        /// <summary>
        /// Works on filteredGrid, or on _vmroot when that is null. With no start date, the input
        /// list itself is returned rather than a copy. Only roots whose DTO is a
        /// VirtualSavePointDTO are considered. A root is kept when it started on or after
        /// startDate, or as a container when any of its children did. Root entries are rebuilt as
        /// new GridRootSavepoint objects, while child GridSavepoint objects are shared with the
        /// source. VMs left with no roots are dropped.
        /// </summary>
        internal BindingList<GridVM> GetDataFilteredByDate(DateTime? startDate, BindingList<GridVM> filteredGrid)
        {
            BindingList<GridVM> list;
            if (filteredGrid == null)
            {
                list = _vmroot;
            }
            else
            {
                list = filteredGrid;
            }

            if (!startDate.HasValue)
                return list;

            BindingList<GridVM> newList = new BindingList<GridVM>();
            bool rootspAdded;
            bool spAdded;
            GridRootSavepoint rootsp = null;

            BindingList<GridRootSavepoint> tempRootSps;
            BindingList<GridSavepoint> tempSps;
            GridVM tempVM;

            foreach (GridVM vm in list)
            {
                tempRootSps = new BindingList<GridRootSavepoint>();
                rootspAdded = false;
                rootsp = null;
                foreach (GridRootSavepoint rsp in vm.RootSavePoints)
                {
                    if (rsp.DTO is VirtualSavePointDTO)
                    {
                        rootspAdded = false;
                        if (rsp.DTO.StartTime >= startDate)
                        {
                            rootsp = new GridRootSavepoint(rsp.DTO);
                            tempRootSps.Add(rootsp);
                            rootspAdded = true;
                        }

                        tempSps = new BindingList<GridSavepoint>();
                        spAdded = false;

                        // Example: with startDate on 1 March, a root from 20 February with
                        // children from 25 February and 5 March is recreated holding only the 5
                        // March child; with no child on or after 1 March, that root is dropped.
                        foreach (GridSavepoint sp in rsp.SavePoints)
                        {
                            if (sp.DTO.StartTime >= startDate)
                            {
                                tempSps.Add(sp);
                                spAdded = true;
                            }
                        }

                        if (spAdded)
                        {
                            if (!rootspAdded)
                            {
                                rootsp = new GridRootSavepoint(rsp.DTO);
                                tempRootSps.Add(rootsp);
                            }
                            // rootsp is the copy created for this rsp in one of the two branches,
                            // so it never refers to an earlier root here.
                            rootsp.SavePoints = tempSps;
                        }       
                    }
                }

                if (tempRootSps.Count > 0)
                {
                    // A fresh GridVM keeps the name and repository but receives only the filtered
                    // roots.
                    tempVM = new GridVM(vm.Name, vm.Repository);
                    tempVM.RootSavePoints = tempRootSps;
                    newList.Add(tempVM);
                }
            }

            return newList;
        }

        internal List<SavePointDTO> GetSelectedSavepoints()
        {
            List<SavePointDTO> sps = new List<SavePointDTO>();
            SavePointDTO sp;

            // Each selected row is turned into a full DTO, from the cache if possible, otherwise
            // by a blocking repository call.
            foreach (GridSavepoint gsp in _view.SelectedSavepoints)
            {
                sp = GetFullyLoadedSavepoint(gsp.DTO);
                sps.Add(sp);
            }

            return sps;
        }

        /// <summary>
        /// Clears any old message first. An empty selection marks the settings invalid without a
        /// message. Hosts must already be in the WorkItem, which LoadDataHelper ensures.
        /// </summary>
        internal void ValidateData(List<GridSavepoint> list)
        {
            _view.DisplayErrorMessage(String.Empty);
            if (_view.SelectedSavepoints.Count <= 0)
            {
                _view.InvalidSettings();
                return;
            }
            if (Hosts.Count <= 0)
            {
                _view.DisplayErrorMessage(ixleVanCommonStrings.NoHostsExistInSystem);
                _view.InvalidSettings();
                return;
            }
            _view.ValidSettings();
        }

        /// <summary>
        /// Acts only on a RestoreJobTemplateDTO. It builds a new savepoint set from the current
        /// selection and replaces the old one, so deselected savepoints drop out. Existing entries
        /// with a matching savepoint ID are reused with their savepoint refreshed, keeping their
        /// other settings. The casts expect RestoreSavePointDTO entries and VirtualSavePointDTO
        /// savepoints.
        /// </summary>
        internal void UpdateModel()
        {
            List<SavePointDTO> sps = GetSelectedSavepoints();

            if (_restoreJobDTO is RestoreJobTemplateDTO)
            {
                RestoreSavePointSetDTO restoreSet = new RestoreSavePointSetDTO();
                RestoreSavePointBaseDTO rdto;
                bool hadSetAlready = false;
                if (((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet != null && ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints.Count > 0)
                {
                    hadSetAlready = true;
                }

                Logger.Get().WriteDebug("Logging all repos ...");

                // Uses _repoList as filled by LoadRepositories during InitializeView.
                _repoList.ForEach(delegate(RepositoryDTO dto)
                {
                    Logger.Get().WriteObject("repo", dto);
                });

                foreach (SavePointDTO sp in sps)
                {
                    Logger.Get().WriteObject("SavePointDTO dto", sp);

                    //Does it exist already?
                    rdto = null;
                    if (hadSetAlready)
                    {
                        foreach (RestoreSavePointBaseDTO each in ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints)
                        {
                            if (((RestoreSavePointDTO)each).SavePoint.ID == sp.ID)
                            { 
                                rdto = each;
                                ((RestoreSavePointDTO)rdto).SavePoint = (VirtualSavePointDTO)sp;
                            }
                        }
                    }

                    if (rdto == null)
                    {
                        // Doesn't already exist, add new
                        rdto = new RestoreSavePointDTO();
                        ((RestoreSavePointDTO)rdto).SavePoint = (VirtualSavePointDTO)sp;
                    }

                    // Add repository
                    foreach (RepositoryDTO dtoa in _repoList)
                    {
                        // Links the entry to the repository whose ID matches the savepoint. A
                        // reused entry keeps its earlier repository when none matches.
                        if (sp.RepositoryID == dtoa.ID)
                        { rdto.Repository = dtoa; break; }
                    }
                    
                    // A missing repository is only logged; the entry is still added to the set.
                    if (rdto.Repository == null)
                    {
                        Logger.Get().WriteError("Did not find repository with ID {0}", sp.RepositoryID);
                    }
                    restoreSet.SavePoints.Add(rdto);

                }
                ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet = restoreSet;

            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Makes one call per repository and one per VM. Savepoints with a null RootSavePointID
        /// become roots, and every other savepoint is attached to the root whose ID equals its
        /// RootSavePointID. A savepoint whose root is not in the same list is not shown. VMs
        /// without savepoints are still added, with no roots.
        /// </summary>
        private BindingList<GridVM> PrepareGridData()
        {
            BindingList<GridVM> retList = new BindingList<GridVM>();
            
            foreach (RepositoryDTO dto in _repoList)
            {
                List<VirtualMachineNodeDTO> allVms = _repositoryService.GetAllVMsByRepositoryID(dto.ID);

                foreach (VirtualMachineNodeDTO vmdto in allVms)
                {
                    GridVM vm = new GridVM(vmdto.Name, dto);
                    List<SavePointDTO> allSps = _repositoryService.GetAllSavePointsByRepositoryIDVMID(dto.ID, vmdto.UUID);

                    if (allSps != null && allSps.Count > 0)
                    {
                        foreach (SavePointDTO spdto in allSps)
                        {
                            if (spdto.RootSavePointID == null)
                            {
                                GridRootSavepoint rootsp = new GridRootSavepoint(spdto);
                                vm.RootSavePoints.Add(rootsp);
                            }
                        }

                        // Add Savepoints
                        foreach (GridRootSavepoint rootSp in vm.RootSavePoints)
                        {
                            List<SavePointDTO> temp_spdtos = allSps.FindAll(delegate(SavePointDTO each)
                                { return each.RootSavePointID == rootSp.DTO.ID; });

                            foreach (SavePointDTO each in temp_spdtos)
                            {
                                rootSp.SavePoints.Add(new GridSavepoint(each));
                            }
                        }
                    }

                    // Add VM to retlist
                    retList.Add(vm);
                }
            }

            return retList;
        }

        private void LoadRepositories()
        {
            _repoList = _repositoryService.GetAll();

            // Any earlier list is removed first so that the "repos" key holds the freshly loaded
            // one.
            if (_workItem.Items.Contains("repos"))
            {
                _workItem.Items.Remove(_workItem.Items.Get<List<RepositoryDTO>>("repos"));
            }

            _workItem.Items.Add(_repoList, "repos");
        }

        private void LoadHosts()
        {
            List<IHostSystem> hosts = _inventoryService.GetAllHostSystemsOnlyWithLatestDataStores();

            // Same replace-then-add pattern as LoadRepositories, keyed by WORKITEM_HOSTS.
            if (_workItem.Items.Contains(Common.Constants.Constants.WORKITEM_HOSTS))
            {
                _workItem.Items.Remove(_workItem.Items.Get<List<IHostSystem>>(Common.Constants.Constants.WORKITEM_HOSTS));
            }

            _workItem.Items.Add(hosts, Common.Constants.Constants.WORKITEM_HOSTS);
        }

        /// <summary>
        /// Null until LoadHosts has stored a list in the WorkItem.
        /// </summary>
        private List<IHostSystem> Hosts
        {
            get { return _workItem.Items.Get<List<IHostSystem>>(Common.Constants.Constants.WORKITEM_HOSTS); }
        }

        /// <summary>
        /// Returns the earliest date to show, or null for no limit. The default is 30 days back.
        /// For a restore template with savepoints, the age of the oldest one is rounded up to a
        /// 30-, 60- or 90-day window, and anything older gives null with _comboValue 0. For a
        /// physical template, 30 days back is returned and _comboValue is left as it was.
        /// </summary>
        private DateTime? FindMaxDateAmongSelectedSavepoints()
        {
            DateTime? retVal = DateTime.Now.AddDays(-30);

            if (_restoreJobDTO is RestoreJobTemplateDTO)
            {
                if (((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet == null ||
                ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints == null ||
                ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints.Count <= 0)
                {
                    _comboValue = 30;
                    return retVal;
                }

                DateTime minDate = DateTime.Now;
                foreach (RestoreSavePointDTO dto in ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints)
                {
                    if (dto.SavePoint.StartTime < minDate)
                    {
                        minDate = dto.SavePoint.StartTime;
                    }
                }

                // Days counts whole days, dropping the remainder. Example: oldest savepoint 45
                // days old gives val 45, a 60-day window and _comboValue 60.
                int val = DateTime.Now.Subtract(minDate).Days;
                if (val <= 30)
                {
                    retVal = DateTime.Now.AddDays(-30);
                    _comboValue = 30;
                }
                else if (val > 30 && val <= 60)
                {
                    retVal = DateTime.Now.AddDays(-60);
                    _comboValue = 60;
                }
                else if (val > 60 && val <= 90)
                {
                    retVal = DateTime.Now.AddDays(-90);
                    _comboValue = 90;
                }
                else
                {
                    retVal = null;
                    _comboValue = 0;
                }
            }

            return retVal;
        } 
        #endregion
    }
}
