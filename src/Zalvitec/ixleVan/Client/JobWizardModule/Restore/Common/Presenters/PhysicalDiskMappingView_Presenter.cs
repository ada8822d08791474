/*
 * Drives the physical-disk mapping step of a restore wizard, pairing each disk recorded in the
 * job's save points with a disk on a target machine reached by IP address. InitializeView reads
 * the active job template and builds one grid row per save-point disk that matches a manifest file
 * map. GetRestoreDisks connects to the target and gives every grid row the target's disk list.
 * ValidateData checks the user's choices and reports errors per disk to the view, and UpdateModel
 * writes the chosen map, connection and repository back into each save point. The view, the job
 * DTO, the grid and the connection are shared state, so the view must be set before InitializeView
 * runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Security.Principal;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using System.Text.RegularExpressions;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters
{
    public class PhysicalDiskMappingView_Presenter : PresenterBase
    {
        public List<PhysicalDiskDTO> RestoreDiskList { get { return this._restorediskList; } }
        public BindingList<GridPhysicalDisk> GridList { get { return _root; } }
        public RestoreDiskConnectionDTO RestoreConnection { get { return this._connection; } }
        public List<PhysicalSavePointDTO> SavePointList { get { return this._spList; } }
        public Dictionary<DiskInformation, FileMapEntry> SavePointDiskMap { get { return this._spDiskMap; } }
        public PhysicalRestoreJobTemplateDTO JobDTO { get { return this._jobDTO; } }
        public bool IsEdit { get { return isEdit; } set { isEdit = value; } }

        private readonly WorkItem _ParentWorkItem;
        private PhysicalDiskMappingView _view;
        private PhysicalRestoreJobTemplateDTO _jobDTO;
        private BindingList<GridPhysicalDisk> _root;
        private PhysicalDiskMapDTO _mapDTO;
        Dictionary<DiskInformation, FileMapEntry> _spDiskMap;
        RestoreDiskConnectionDTO _connection = new RestoreDiskConnectionDTO();
        List<PhysicalDiskDTO> _restorediskList = new List<PhysicalDiskDTO>();
        List<PhysicalSavePointDTO> _spList = new List<PhysicalSavePointDTO>();
        Dictionary<Guid, List<ValidationError>> _validationErrors = new Dictionary<Guid, List<ValidationError>>();
        private bool isEdit;
        private IActiveJobTemplateService activeJobTemplateService;
        private IRestoreDiskProvider _restoreDiskService;
        private IRepositoryProvider _repositoryService;

        /// <summary>
        /// Injected by ObjectBuilder; the presenter adds itself to the parent WorkItem's Items so
        /// that work item holds it, and the service setters below are filled in by the same
        /// builder.
        /// </summary>
        [InjectionConstructor]
        public PhysicalDiskMappingView_Presenter([ServiceDependency] WorkItem workItem)
        {
            this._ParentWorkItem = workItem;
            _ParentWorkItem.Items.Add(this);
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService { set { this.activeJobTemplateService = value; } }
        [ServiceDependency]
        public IRestoreDiskProvider RestoreDiskService { set { this._restoreDiskService = value; } }
        [ServiceDependency]
        public IRepositoryProvider RepositoryService { set { this._repositoryService = value; } }

        internal PhysicalDiskMappingView View { set { this._view = value; } }

        internal void InitializeView()
        {
            // Clearing the DTO first means a failed template lookup leaves it null rather than
            // keeping an earlier job. GetJobTemplate must run before PrepareGridData, which reads
            // the DTO's save points and may set isEdit, so the message below is skipped when an
            // existing mapping is being edited.
            _jobDTO = null;
           
            GetJobTemplate();
            PrepareGridData();
            if (!isEdit)
            {
                _view.ShowMessage();
            }
        }

        internal void GetJobTemplate()
        {
            // The "as" cast yields null when the active template is not a physical restore
            // template.
            this._jobDTO = this.activeJobTemplateService.ActiveJobTemplateDTO as PhysicalRestoreJobTemplateDTO;
        }

        internal PhysicalDiskMapDTO GetRestoreDisks(String ip)
        {
            try
            {
                // A failed connect sets the connection to null, logs the error and marks the
                // view's settings invalid; the disk map is then not fetched, and the _mapDTO from
                // any earlier call is returned unchanged.
                _connection = this._restoreDiskService.Connect(ip);
            }
            catch (Exception e)
            {
                _connection = null;
                Logger.Get().WriteError("Could not connect to {0}", ip);
                Logger.Get().WriteError(e);
                _view.ValidateSettings();
                _view.InvalidSettings();
            }
            if (_connection != null)
            {
                try
                {
                    _mapDTO = _restoreDiskService.GetDiskMap(_connection);
                    if (_mapDTO != null)
                    {
                        // Each grid row gets its own copy of the target's disk list, and
                        // _restorediskList ends up holding the last row's copy; with an empty grid
                        // it keeps its earlier value.
                        foreach (GridPhysicalDisk diskmap in GridList)
                        {
                            List<PhysicalDiskDTO> disklist = _mapDTO.PhysicalDisks.ToList();
                            diskmap.RestoreDisks = disklist;
                            this._restorediskList = disklist;
                        }
                    }
                }
                catch (Exception e)
                {
                    _restorediskList = null;
                    Logger.Get().WriteError("Could not retrieve disk information from {0}", ip);
                    Logger.Get().WriteError(e);
                    _view.ValidateSettings();
                    _view.InvalidSettings();
                }

            }
            return _mapDTO;
        }

        /// <summary>
        /// Uses the machine config carried by the save point when present; otherwise it loads the
        /// full save point from the repository and reads its config, expecting it to be a
        /// PhysicalSavePointDTO. The disks are copied into a new list so later sorting leaves the
        /// config untouched.
        /// </summary>
        private List<DiskInformation> GetDiskInformationfromSavepoint(PhysicalRestoreSavePointDTO dto)
        {
            List<DiskInformation> diskinformationList = new List<DiskInformation>();
            PhysConfig pconfig;
            if (dto.SavePoint.PhysicalMachineConfig != null)
            {
                pconfig = dto.SavePoint.PhysicalMachineConfig as PhysConfig;
            }
            else
            {
                SavePointDTO sp = _repositoryService.GetSavePoint(dto.SavePoint.ID);
                pconfig = ((PhysicalSavePointDTO)sp).PhysicalMachineConfig as PhysConfig;
            }
            foreach (DiskInformation diskinfo in pconfig.Disks)
            {
                diskinformationList.Add(diskinfo);
            }
            return diskinformationList;
        }

        /// <summary>
        /// Groups errors by disk and then by column. For a disk with no entry FirstOrDefault
        /// returns a default pair whose Value is null, so a new list is added. For a known disk
        /// with an existing error on the same column, the new message is appended after a newline,
        /// e.g. "A" then "B" gives "A\nB"; otherwise a separate error is added.
        /// </summary>
        public void AddValidationError(Guid diskId, string columnKey, string message)
        {
            KeyValuePair<Guid, List<ValidationError>> result = _validationErrors.FirstOrDefault(entry => entry.Key == diskId);

            if (result.Equals(null) || result.Value == null) //If no errors are present for the specified diskId:
                _validationErrors.Add(diskId, new List<ValidationError>() { new ValidationError(columnKey, message) });
            else //If there are already errors present for the specified diskId:
            {
                List<ValidationError> errorList = result.Value;
                ValidationError thisError = errorList.Find(each => each.ColumnKey == columnKey);
                if (thisError != null) //If the specified error message and column key are already present:
                    thisError.ErrorMessage = thisError.ErrorMessage + "\n" + message;
                else
                    result.Value.Add(new ValidationError(columnKey, message));
            }
        }

        /// <summary>
        /// Rebuilds the grid and the disk-to-file-map dictionary from scratch on each call. Disks
        /// are sorted by Number, so rows appear in ascending disk order within each save point.
        /// </summary>
        private void PrepareGridData()
        {
            this._root = new BindingList<GridPhysicalDisk>();
            this._spDiskMap = new Dictionary<DiskInformation, FileMapEntry>();
            GridPhysicalDisk diskItem;
            foreach (PhysicalRestoreSavePointDTO spDTO in this._jobDTO.SavePointSet.SavePoints)
            {
                List<DiskInformation> diskInfolist = GetDiskInformationfromSavepoint(spDTO);
                if (diskInfolist != null)
                {
                    diskInfolist = diskInfolist.OrderBy(x => x.Number).ToList();
                    foreach (DiskInformation diskinformation in diskInfolist)
                    {
                        foreach (FileMapEntry entry in spDTO.SavePoint.ManifestFileDTO.FileMaps)
                        {
                            // The second non-empty segment after splitting on ':' is matched
                            // against the disk's name, e.g. "x:y" yields "y". The dictionary Add
                            // throws if two file maps match the same disk.
                            string[] sourcefile = entry.SourceFile.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                            if (diskinformation.Name == sourcefile[1])
                            {
                                _spDiskMap.Add(diskinformation, entry);
                                diskItem = new GridPhysicalDisk(diskinformation);
                                _root.Add(diskItem);
                            }
                        }
                    }
                }
                // A save point that already carries a connection restores the target IP in the
                // view; if it also has a disk map, the job is treated as an edit and the view is
                // asked to reload the target disk list.
                if (spDTO.Connection != null)
                {
                    _view.SetTargetIP(spDTO.Connection.IpAddress);
                    if (spDTO.RestoreDiskMap != null)
                    {
                        isEdit = true;
                        _view.GetRestoreDiskList();
                    }
                }
            }
        }

        /// <summary>
        /// Every save point receives the same disk map read from the view and the connection from
        /// the latest GetRestoreDisks call. The Guid constructor throws if PMUUID is not in a GUID
        /// format.
        /// </summary>
        public void UpdateModel()
        {
            if (this._jobDTO != null)
            {
                foreach (PhysicalRestoreSavePointDTO entry in this._jobDTO.SavePointSet.SavePoints)
                {
                    entry.RestoreDiskMap = _view.GetDiskMap();
                    entry.MachineName = entry.SavePoint.MachineName;
                    entry.MachineUUID = new Guid(entry.SavePoint.PMUUID);
                    entry.Connection = _connection;
                    entry.Repository = this._repositoryService.GetByID(entry.SavePoint.RepositoryID);
                    entry.SavePoint = entry.SavePoint;
                }
            }

        }

        /// <summary>
        /// Only the row whose chosen disk equals the edited cell's text is checked for duplicates
        /// and size, so each call validates the latest choice. Errors from earlier calls are
        /// cleared first.
        /// </summary>
        public void ValidateData(BindingList<GridPhysicalDisk> gridPhysicalDisks, Object cell)
        {
            _validationErrors.Clear();
            bool allSkipped = false;

            List<GridPhysicalDisk> inValidDisk = new List<GridPhysicalDisk>();
            List<string> diskNames = new List<string>();
            // Collects every row and its chosen disk name; the names feed the duplicate check
            // below.
            foreach (GridPhysicalDisk map in gridPhysicalDisks.Where(de => !inValidDisk.Contains(de)))
            {
                inValidDisk.Add(map);
                diskNames.Add(map.RestoreDisk);
            }

            // All returns true for an empty grid, but the row loop then has nothing to visit, so
            // no error is added and the view is told the settings are valid.
            if (inValidDisk.All(map => map.RestoreDisk == Constants.Constants.SKIP_THIS_DISK))
                allSkipped = true;

            // Names chosen by more than one row, e.g. rows picking "D1", "D1", "D2" give ["D1"].
            // The skip marker can appear here too, but skipped rows are not checked below.
            var disknamegroup =
                from h in diskNames
                group h by h
                    into g
                where g.Count() > 1
                where g != null
                select g.Key;

            List<string> duplicateDiskNames = disknamegroup.ToList();

            foreach (GridPhysicalDisk row in gridPhysicalDisks)
            {
                // When every disk is skipped, the error is attached only to the first row and the
                // loop stops.
                if (allSkipped)
                {
                    AddValidationError(row.Disk.DiskId, "RestoreDisk", ixleVanCommonStrings.CannotSkipAllDisks);
                    break;
                }


                if (row.RestoreDisk != Constants.Constants.SKIP_THIS_DISK
                    && row.RestoreDisk != null && cell != null)
                {



                    if (row.RestoreDisk == cell.ToString()
                        && duplicateDiskNames.Contains(row.RestoreDisk))
                    {
                        AddValidationError(row.Disk.DiskId, "RestoreDisk", ixleVanCommonStrings.DiskAlreadySelected);

                    }

                    // Expects the chosen name to be in the row's target disk list; First throws if
                    // it is not.
                    PhysicalDiskDTO selectedDisk = row.RestoreDisks.Where(disk => disk.Name == row.RestoreDisk).First();
                    // A target smaller than the source disk is an error, e.g. a 400000 KB target
                    // for a 500000 KB source; an equal or larger target passes.
                    if (row.RestoreDisk == cell.ToString()
                        && (Convert.ToDecimal(selectedDisk.SizeInKB)) < (Convert.ToDecimal(row.Disk.CapacityInKb)))
                    {

                        AddValidationError(row.Disk.DiskId, "RestoreDisk", ixleVanCommonStrings.DisksNotofSameSize);
                    }

                }
            }


            // The view gets the whole error map keyed by disk id, so it can mark each row.
            if (_validationErrors.Count == 0)
                _view.ValidSettings();
            else
            {
                _view.InvalidSettings();
                _view.ShowValidationErrors(_validationErrors);
            }
        }

        /// <summary>
        /// Each named group accepts 0 to 255: 250-255, 200-249, or a one- to three-digit number
        /// starting with 0 or 1.
        /// </summary>
        public bool IsValidIP(string ip)
        {
            Regex r = new Regex(@"(?<First>2[0-4]\d|25[0-5]|[01]?\d\d?)\." +
            @"(?<Second>2[0-4]\d|25[0-5]|[01]?\d\d?)\." +
            @"(?<Third>2[0-4]\d|25[0-5]|[01]?\d\d?)\." +
            @"(?<Fourth>2[0-4]\d|25[0-5]|[01]?\d\d?)",
            RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled |
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            bool isValid = false;
            // An empty string is rejected without running the regex.
            if(ip =="")
                isValid=false;
            else
            isValid = r.IsMatch(ip, 0);
            return isValid;
        }
    }
}
