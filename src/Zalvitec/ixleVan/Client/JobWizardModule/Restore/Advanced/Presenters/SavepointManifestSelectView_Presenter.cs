/*
 * Drives a restore-wizard page where the user picks savepoints, either ones already on the active
 * restore job template or ones imported from a manifest file on a network share. InitializeView
 * reads the active template (virtual or physical), shows its savepoints in the view, and makes
 * sure a host list is cached in the shared WorkItem. A manifest import runs on a background thread
 * through AsyncSavepointRetrieval: it builds a read-only CIFS repository for the share, saves it
 * once, and returns the savepoint found there. UpdateModel later writes the view's selection back
 * into the template's savepoint set, attaching the repositories gathered during imports.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.Common.RepositoryHelpers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Common;
using Zalvitec.Windows.Forms.Utility.Validation;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Win32;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Presenters
{
    /// <summary>
    /// Must receive its view through the View property and its services through injection before
    /// InitializeView or ConstructValidationControls runs, since both call into them without null
    /// checks.
    /// </summary>
    public class SavepointManifestSelectView_Presenter : PresenterBase
    {
        #region Fields

        private SavepointManifestSelectView _view;
        private readonly WorkItem _workItem;

        /// <summary>
        /// Holds the active template as either a RestoreJobTemplateDTO (virtual) or a
        /// PhysicalRestoreJobTemplateDTO, and each use casts it back to one of the two according to
        /// the active template's runtime type.
        /// </summary>
        internal RestoreJobTemplateBaseDTO _restoreJobDTO = null;
        /// <summary>
        /// Repositories created or reused by manifest imports since the last InitializeView;
        /// UpdateModel links savepoints only to repositories in this list, and
        /// CleanupIPCConnections walks it to find hosts.
        /// </summary>
        private List<CIFSRepositoryDTO> _repoList;
        /// <summary>
        /// Host list shared through the WorkItem under WORKITEM_HOSTS; ValidateData reads its
        /// Count, so it must be loaded before validation runs.
        /// </summary>
        private List<IHostSystem> _hosts = null;
        /// <summary>
        /// Every savepoint loaded from a current-format manifest is appended here and never removed
        /// by this class.
        /// </summary>
        private List<SavePointDTO> _spList = new List<SavePointDTO>();

        private IRepositoryProvider _repositoryService;
        private IActiveJobTemplateService activeJobTemplateService;
        private ILegacyRestoreProvider _legacyRestoreService;
        private IInventoryProvider _inventoryService;
        
        /// <summary>
        /// Filled by ConstructValidationControls; ValidateInput only asks these presenters, so it
        /// must be called after they are added.
        /// </summary>
        private readonly ValidationPresenterCollection _validationCollection = new ValidationPresenterCollection();

        #endregion

        #region Constructors

        [InjectionConstructor]
        public SavepointManifestSelectView_Presenter([ServiceDependency] WorkItem workItem)
        {
            // Registering the presenter in the WorkItem's items lets other parts of the same
            // WorkItem reach it.
            _workItem = workItem;
            _workItem.Items.Add(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Repository service.
        /// </summary>
        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            get { return _repositoryService; }
            set { _repositoryService = value; }
        }

        [ServiceDependency]
        public ILegacyRestoreProvider LegacyRestoreService
        {
            get { return _legacyRestoreService; }
            set { _legacyRestoreService = value; }
        }

        /// <summary>
        /// Set-only: the active template is read through the field on every call, so a replaced
        /// template service is seen at once.
        /// </summary>
        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set
            {
                activeJobTemplateService = value;
            }
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set { _inventoryService = value; }
        }       

        internal SavepointManifestSelectView View
        {
            set { _view = value; }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Clears the state of a previous visit to the page, rebuilds the grid from the template's
        /// current savepoint set, and validates it, so returning to the page shows what was last
        /// saved to the model.
        /// </summary>
        internal void InitializeView()
        {
            // _repoList is replaced with an empty list here, so repositories imported on an
            // earlier visit are no longer matched or linked by UpdateModel.
            _hosts = null;
            _restoreJobDTO = null;
            _repoList = new List<CIFSRepositoryDTO>();
            GetJobTemplate();
     
            List<GridSavepoint> gridSavepointList = new List<GridSavepoint>();
            // Virtual templates hold RestoreSavePointDTO entries and physical ones hold
            // PhysicalRestoreSavePointDTO entries; each is wrapped as a GridSavepoint for the
            // view.
            if (activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO)
            {
                if (((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints != null && ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints.Count > 0)
                {
                    foreach (RestoreSavePointDTO sp in ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints)
                    {
                        gridSavepointList.Add(new GridSavepoint(sp.SavePoint));
                    }
                }
            }
            else
            {
                if (((PhysicalRestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints != null && ((PhysicalRestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints.Count > 0)
                {
                    foreach (PhysicalRestoreSavePointDTO sp in ((PhysicalRestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints)
                    {
                        gridSavepointList.Add(new GridSavepoint(sp.SavePoint));
                    }
                }
            }

            // Reuses a host list another page may already have placed in the WorkItem, so the
            // inventory service is queried only when none is cached.
            _hosts = _workItem.Items.Get<List<IHostSystem>>(Common.Constants.Constants.WORKITEM_HOSTS);
            if (_hosts == null)
            {
                LoadHosts();
            }

            _view.Initialize();
            _view.SetSelectedData(gridSavepointList);
            // Runs after the hosts are loaded, because ValidateData fails on a null _hosts.
            ValidateData(_view.SelectedSavepoints);
        }

        /// <summary>
        /// Replaces whatever list is cached under WORKITEM_HOSTS, removing the old object first so
        /// the key can be added again, and keeps the same list in _hosts.
        /// </summary>
        private void LoadHosts()
        {
            List<IHostSystem> hosts = _inventoryService.GetAllHostSystemsOnlyWithLatestDataStores();
            if (_workItem.Items.Contains(Common.Constants.Constants.WORKITEM_HOSTS))
            {
                _workItem.Items.Remove(_workItem.Items.Get<List<IHostSystem>>(Common.Constants.Constants.WORKITEM_HOSTS));
            }
            _workItem.Items.Add(hosts, Common.Constants.Constants.WORKITEM_HOSTS);
            _hosts = hosts;
        }

        public bool IsPhysicalSavepoint()
        {
            return activeJobTemplateService.ActiveJobTemplateDTO is PhysicalRestoreJobTemplateDTO;
        }

        /// <summary>
        /// Does nothing when the ID does not resolve to a repository.
        /// </summary>
        public void DeleteRepo(Guid repoId)
        {
            RepositoryDTO repo = GetRepository(repoId);

            if (repo != null)
            {
                _repositoryService.Remove(repoId);
            }
        }

        /// <summary>
        /// The view shows the user as DOMAIN\name, so the domain prefix is stripped before saving:
        /// with DomainName "CORP", input "CORP\admin" is stored as "admin", while "OTHER\admin" is
        /// stored unchanged. Repositories that are not CIFS are left alone.
        /// </summary>
        public void UpdateRepoCredentials(Guid repoId, string userName, string userPassword, string key)
        {
            RepositoryDTO repo = GetRepository(repoId);

            if (repo != null && repo is CIFSRepositoryDTO)
            {
                string tempDomain = ((CIFSRepositoryDTO)repo).DomainName + "\\";

                if (userName.StartsWith(tempDomain))
                {
                    userName = userName.Substring(tempDomain.Length);
                }
                repo.UserName = userName;
                repo.UserPassword = userPassword;
                repo.EncryptionKey = key;

                _repositoryService.Save(repo);
            }
        }

        /// <summary>
        /// Inverse of UpdateRepoCredentials: with DomainName "CORP" and UserName "admin" it returns
        /// "CORP\admin". All three outputs stay empty when the repository is missing or not CIFS.
        /// </summary>
        public void GetRepoCredentials(Guid repoId, out string userName, out string userPassword, out string key)
        {
            userName = string.Empty;
            userPassword = string.Empty;
            key = string.Empty;

            RepositoryDTO repo = GetRepository(repoId);

            if (repo != null && repo is CIFSRepositoryDTO)
            {
                userName = String.Format("{0}\\{1}", ((CIFSRepositoryDTO)repo).DomainName, repo.UserName);
                userPassword = repo.UserPassword;
                key = repo.EncryptionKey;
            }
        }

        /// <summary>
        /// Rebuilds the template's savepoint set from the current selection; savepoints no longer
        /// selected are dropped because the old set is replaced as a whole.
        /// </summary>
        public void UpdateModel()
        {
            List<SavePointDTO> savepointList = GetSelectedSavepoints();

            RestoreSavePointSetDTO spSet = new RestoreSavePointSetDTO();
            RestoreSavePointBaseDTO sp = null;
            bool modelDataExists = false;
            // modelDataExists records whether the existing set has entries to reuse; the virtual
            // branch also requires the view not to be in physical mode.
            if (activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO && _view.IsPhysical == false)
            {
                if (((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet != null && ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints.Count > 0)
                {
                    modelDataExists = true;
                }
            }
            else
            {
                if (((PhysicalRestoreJobTemplateDTO)_restoreJobDTO).SavePointSet != null && ((PhysicalRestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints.Count > 0)
                {
                    modelDataExists = true;
                }
            }

            // Selected savepoints that are neither VirtualSavePointDTO nor PhysicalSavePointDTO
            // are skipped.
            foreach (SavePointDTO savepoint in savepointList)
            {
                if (savepoint is VirtualSavePointDTO)
                {
                    // Reusing the existing entry with the same ID keeps whatever else is already
                    // set on it, and only its SavePoint is swapped for the current instance; if
                    // several entries match, the last one wins.
                    sp = null;
                    if (modelDataExists == true)
                    {
                        foreach (RestoreSavePointDTO model in ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints)
                        {
                            if (model.SavePoint.ID == savepoint.ID)
                            {
                                sp = model;
                                ((RestoreSavePointDTO)sp).SavePoint = (VirtualSavePointDTO)savepoint;
                            }
                        }
                    }

                    if (sp == null)
                    {
                        sp = new RestoreSavePointDTO();
                        ((RestoreSavePointDTO)sp).SavePoint = (VirtualSavePointDTO)savepoint;
                    }

                    // A repository is attached only when the savepoint's RepositoryID matches one
                    // imported in this session; otherwise the entry keeps whatever Repository it
                    // already had.
                    foreach (RepositoryDTO repo in _repoList)
                    {
                        if (savepoint.RepositoryID == repo.ID)
                        {
                            sp.Repository = repo;
                            break;
                        }
                    }
                    
                    spSet.SavePoints.Add(sp);
                }
                // Same reuse-or-create and repository-linking steps as the virtual branch, applied
                // to physical savepoints.
                if (savepoint is PhysicalSavePointDTO)
                {
                    sp = null;
                    if (modelDataExists == true)
                    {                        
                        foreach (PhysicalRestoreSavePointDTO model in ((PhysicalRestoreJobTemplateDTO)_restoreJobDTO).SavePointSet.SavePoints)
                        {
                            if (model.SavePoint.ID == savepoint.ID)
                            {
                                sp = model;
                                ((PhysicalRestoreSavePointDTO)sp).SavePoint = (PhysicalSavePointDTO)savepoint;
                            }
                        }
                    }

                    if (sp == null)
                    {
                        sp = new PhysicalRestoreSavePointDTO();
                        ((PhysicalRestoreSavePointDTO)sp).SavePoint = (PhysicalSavePointDTO)savepoint;
                    }

                    foreach (RepositoryDTO repo in _repoList)
                    {
                        if (savepoint.RepositoryID == repo.ID)
                        {
                            sp.Repository = repo;
                            break;
                        }
                    }

                    spSet.SavePoints.Add(sp);
                }
            }

            // The new set replaces the old one on whichever template type is active.
            if (activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO)
            {
                ((RestoreJobTemplateDTO)_restoreJobDTO).SavePointSet = spSet;
            }
            else
            {
                ((PhysicalRestoreJobTemplateDTO)_restoreJobDTO).SavePointSet = spSet;
            }

        }

        public bool ValidateInput()
        {
            return _validationCollection.Validate();
        }

        /// <summary>
        /// Username must be one or more non-whitespace characters, password at least one character,
        /// and the location field is checked by ValidateManifestInput.
        /// </summary>
        public void ConstructValidationControls()
        {
            ValidationControlPresenter usernamePresenter = new ValidationControlPresenter(_view.UserNameValidation, new Regex(@"^\S+$"), ixleVanCommonStrings.ManifestUsernameNotValid);
            ValidationControlPresenter passwordPresenter = new ValidationControlPresenter(_view.PasswordValidation, new Regex(@"^.+$"), ixleVanCommonStrings.ManifestPasswordNotValid);
            ValidationControlPresenter locationPresenter = new ValidationControlPresenter(_view.LocationValidation, new ValidationMethod(ValidateManifestInput));

            _validationCollection.Add(usernamePresenter);
            _validationCollection.Add(passwordPresenter);
            _validationCollection.Add(locationPresenter);
        }

        #endregion

        #region Non-Public Methods

        internal void CleanupIPCConnections() 
        {
            string ip = string.Empty;
            foreach (CIFSRepositoryDTO repo in _repoList)
            {
                ip = HostResolver.RetrieveFirstIpAddressFound(repo.HostName);
                Networking.CancelConnection("\\\\" + ip + "\\IPC$", false);
            }

            ip = HostResolver.RetrieveFirstIpAddressFound(Environment.MachineName);
            Networking.CancelConnection("\\\\" + ip + "\\IPC$", false);
        }

        /// <summary>
        /// Chooses the cast from the runtime type, so any template that is not a
        /// RestoreJobTemplateDTO is treated as physical.
        /// </summary>
        internal void GetJobTemplate()
        {
            if (activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO)
            {
                _restoreJobDTO = activeJobTemplateService.ActiveJobTemplateDTO as RestoreJobTemplateDTO;
            }
            else
            {
                _restoreJobDTO = activeJobTemplateService.ActiveJobTemplateDTO as PhysicalRestoreJobTemplateDTO;
            }
        }
       
        internal RepositoryDTO GetRepository(Guid repoId)
        {
            return _repositoryService.GetByID(repoId);
        }        

        /// <summary>
        /// The error message is cleared first so an earlier message does not stay after the data
        /// becomes valid. An empty selection marks the settings invalid without a message; an empty
        /// host list shows NoHostsExistInSystem. Only when both checks pass are the settings valid.
        /// </summary>
        public void ValidateData(List<GridSavepoint> list)
        {
            _view.DisplayErrorMessage(string.Empty);            

            if (list.Count <= 0)
            {
                _view.InvalidSettings();
                return;
            }

            if (_hosts.Count <= 0)
            {
                _view.DisplayErrorMessage(ixleVanCommonStrings.NoHostsExistInSystem);
                _view.InvalidSettings();
                return;
            }

            _view.ValidSettings();
        }

        /// <summary>
        /// Unwraps the view's grid rows into their savepoint DTOs, keeping the view's order.
        /// </summary>
        internal List<SavePointDTO> GetSelectedSavepoints()
        {
            List<SavePointDTO> savepoints = new List<SavePointDTO>();

            foreach (GridSavepoint sp in _view.SelectedSavepoints)
            {
                savepoints.Add(sp.DTO);
            }
            return savepoints;
        }

       
        internal bool VerifyEncryptionKey(ManifestFileDTO manifestFileDto, string key)
        {
            return _repositoryService.VerifyEncryptionKeyForSavepoint(manifestFileDto, key);
        }

        /// <summary>
        /// BeginInvoke runs LoadSavepoint on a thread-pool thread, and the delegate itself is
        /// passed as state so the callback can call EndInvoke on it.
        /// </summary>
        internal void AsyncSavepointRetrieval(string manifestFile, string userName, string pwd)
        {
            SavepointRetriever retriever = LoadSavepoint;
            retriever.BeginInvoke(manifestFile, userName, pwd,SavepointCallback,retriever);
        }

        /// <summary>
        /// Runs on the thread that finished LoadSavepoint. EndInvoke rethrows any exception from
        /// the import.
        /// </summary>
        private void SavepointCallback(IAsyncResult result)
        {
            SavepointRetriever retriever = (SavepointRetriever)result.AsyncState;

            try
            {
                retriever.EndInvoke(result);
            }
            catch (Exception ex)
            {
                // Errors whose message contains "invalid" or "not correct" are shown as a
                // credentials problem and return early, so the status box is not closed; the
                // finally block still cleans up connections.
                if (ex.Message.Contains("invalid") || ex.Message.Contains("not correct"))
                {
                    _view.ShowInvalidCredentials();
                    return;
                }
                _view.DisplayErrorMessage(ex.Message);
            }
            finally
            {
                //Clean up the repo IPCs after import finishes or errors.
                CleanupIPCConnections();
            }
            
            // Reached on success and on errors other than credential ones.
            _view.CloseStatusBox();
        }

        private delegate SavePointDTO SavepointRetriever(string manifestFile, string userName, string pwd);

        private SavePointDTO LoadSavepoint(string manifestFile, string userName, string pwd)
        {
            return GetSavePointFromManifestRepository(manifestFile, userName, pwd);
        }
        
        /// <summary>
        /// Matches on name, credentials, host, share and target directory; all six comparisons are
        /// evaluated, and the first matching repository is returned, or null.
        /// </summary>
        private CIFSRepositoryDTO FindExistingRepository(CIFSRepositoryDTO repo)
        {
            CIFSRepositoryDTO existingRepo = _repoList.Find
                (delegate(CIFSRepositoryDTO r) 
                                                {
                                                        return
                                                            r.Name == repo.Name
                                                            & r.UserName == repo.UserName
                                                            & r.UserPassword == repo.UserPassword
                                                            & r.HostName == repo.HostName
                                                            & r.ShareName == repo.ShareName 
                                                            & r.TargetDirectory == repo.TargetDirectory;
                                                }
                );
            return existingRepo;
        }

        /// <summary>
        /// Load the savepoint and the respective repository from the manifest file that
        /// the user has given us.  The savepoint needs to be set to a temporary savepoint with the
        /// given path and manifest file.
        /// </summary>
        internal SavePointDTO GetSavePointFromManifestRepository(string manifestFile, string username, string password)
        {
            string directory;
            
            // The factory also returns the path inside the share through directory, which decides
            // below whether the manifest is current or legacy.
            CIFSRepositoryDTO repo = ManifestRepositoryFactory.CreateRepository(manifestFile, username, password, out directory);

            if (_repoList.Count > 0)
            {
                // Reusing a matching repository keeps one instance per share, so the Contains
                // checks below do not save it twice.
                CIFSRepositoryDTO tempRepo = FindExistingRepository(repo);

                if (tempRepo != null)
                {
                    repo = tempRepo;
                }
            }

            repo.IsReadOnly = true;

            // Index must be greater than zero, so the name counts only when it follows at least
            // one character of the path.
            if (directory.IndexOf("Manifest.metadata") > 0)
            {
                SavePointDTO sp = _repositoryService.GetSavePointFromManifestRepository(directory, repo);

                // A null result is passed on as null, before any type check or repository save.
                if (sp == null)
                {
                    return null;
                }

                // Send a message that the savepoint is not the correct import type.
                if (((activeJobTemplateService.ActiveJobTemplateDTO is PhysicalRestoreJobTemplateDTO &&
                    sp.InventorySourceType != InventorySourceTypes.Physical)) 
                    ||
                    (activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO &&
                      sp.InventorySourceType == InventorySourceTypes.Physical))
                {
                    // A physical template needs a physical savepoint and a virtual template needs
                    // a non-physical one; otherwise the view is told and nothing is saved.
                    _view.ShowMismathcedManifest();
                    return null;
                }
                
                // we need to fix the relative file paths
                // since they were determined from a UNC path.
                SetFixedRelativeFilePath(sp);

                sp.SavePointTypeID = SavePointTypes.BackupPoint;

                _spList.Add(sp);

                // The repository is saved and marked saved only the first time it joins _repoList.
                if (!_repoList.Contains(repo))
                {
                    _repoList.Add(repo);
                    _repositoryService.Save(repo);
                    repo.MarkSaved();
                }

                return sp;
            }

            if (directory.IndexOf(".info") > 0)
            {
                // this is a legacy local savepoint.  we need to get additional 
                // information about the file. 
                
                // Save the repository, becuase the update savepoint logic requires 
                // the repository to be saved.
                if (!_repoList.Contains(repo))
                {
                    _repoList.Add(repo);
                    _repositoryService.Save(repo);
                    repo.MarkSaved();
                }

                // Uses the repository's stored credentials and domain, then stamps the repository
                // ID so UpdateModel can link the two.
                SavePointDTO sp = _legacyRestoreService.UpdateLegacySavePoint(manifestFile, repo.UserName, repo.UserPassword, repo.DomainName);
                sp.RepositoryID = repo.ID;

                // send this back so we can go through again.
                return sp;
            }
            
            // A path that contains neither marker after its first character yields null.
            return null;
        }

        /// <summary>
        /// The relative file paths need to be fixed.  When mounted in the GUI,
        /// they came in as absolute file paths.  
        /// </summary>
        private void SetFixedRelativeFilePath(SavePointDTO sp)
        {
            // Children are fixed first, depth first, then the savepoint's own manifest.
            if (sp.Children != null && sp.Children.Count > 0)
            {
                foreach (SavePointDTO child in sp.Children)
                {
                    SetFixedRelativeFilePath(child);    
                }
            }
            ManifestFileDTO mfDTO = sp.ManifestFileDTO;

            mfDTO.RelativePath = string.Empty;
            foreach (FileMapEntry fme in mfDTO.FileMaps)
            {
                string relativePath = fme.RelativeFilePath;
                // Keeps only the part after the last '/': "a/b/disk.vmdk" becomes "disk.vmdk"; a
                // path with no '/' gives index 0 and stays whole.
                int index = relativePath.LastIndexOf('/') + 1;
                fme.RelativeFilePath = relativePath.Substring(index, relativePath.Length - index);                
            }
        }

        /// <summary>
        /// A null manifest or an empty key both count as having no key.
        /// </summary>
        internal bool ManifestHasKey(ManifestFileDTO manifestFileDTO)
        {
            bool hasKey = false;
            if (manifestFileDTO != null)
            {
                hasKey = !String.IsNullOrEmpty(manifestFileDTO.Key);
            }

            return hasKey;
        }

        /// <summary>
        /// Returns an error message, or an empty string when the input is acceptable.
        /// </summary>
        internal string ValidateManifestInput(string input)
        {
            // The textbox will be empty when the user has not selected anything.
            if (String.IsNullOrEmpty(input))
            {
                return string.Empty;
            }
            
            // Not anchored, so the input only has to contain two backslashes followed by at least
            // one non-backslash character, as in "\\server\share\Manifest.metadata";
            // "C:\data\file" has no double backslash and fails.
            bool isManifestValid = Regex.IsMatch(input, @"\\(\\[^\\]+){1,}");

            if (!isManifestValid)
            {
                return ixleVanCommonStrings.InvalidManifestLocation;
            }

            return string.Empty;
        }

        #endregion
    }
}
