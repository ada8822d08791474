/*
 * Base class for the engines that run backup jobs into one repository. It builds the vmbatch shell
 * command for a job, choosing the status monitor and the compression and encryption translators.
 * It also checks repository free space and applies the job's retention policy by deleting older
 * savepoints. After a run it verifies the savepoint's files and tracks repository file cleanup
 * records. The shell command's status and phase callbacks feed `_currentBackupTask` and
 * `_repositoryFileCleanupDtos`, and the cleanup helpers later prune, persist and clear that same
 * dictionary. `TargetRepository` is fetched from the repository factory on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Zalvitec.BET;
using Zalvitec.BET.Arguments;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.ESXHost.Types;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.DTO;
using Zalvitec.Common.Types;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.Loggers;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Domain.Repositories.Verification;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Derived engines supply the disk size used by the free-space check and assign the cleanup
    /// dictionary and current task that the shared callbacks and helpers read.
    /// </summary>
    internal abstract class BackupEngineBase : EngineBase
    {
        #region Delegates
        /// <summary>
        /// Signature of the steps run by ExecuteTask, each of which receives the task whose
        /// percentage ExecuteTask then advances.
        /// </summary>
        protected delegate void TaskActionHandler(Task task);
        #endregion

        /// <summary>
        /// Message placed in the failure result built by CanceledBackupResults.
        /// </summary>
        const string MSG_CANCELLED = "The operation was cancelled.";

        /// <summary>
        /// Stores the dependencies; the adapter factory and dependency managers go to the base
        /// class. `_repositoryFileCleanupDtos` is not assigned here, so a derived class must set it
        /// before PruneRepositoryFileCleanupDtos or BackupCommandPhaseChanged runs, because both
        /// read it directly.
        /// </summary>
        public BackupEngineBase(
            IBackupJobTaskBE backupJobTask,
            Guid targetRepositoryID,
            IUserLogger userLogger,
            IRepositoryFactory repositoryFactory,
            ISavePointFactory savePointFactory,
            IDatabaseTransactionManager dbTransactionManager,
            IRepositoryFileCleanupDataManager repoFileCleanupData,
            ITargetDeviceFactory targetDeviceFactory,
            IAdapterFactory adapterFactory,
            Logger systemLogger,
            ILicensingService licensingService,
            IInventoryService inventoryService,
            IDependencyManagers dependencyManagers)
            : base(adapterFactory, dependencyManagers)
        {       
            this._backupJobTask = backupJobTask;
            this._targetRepositoryID = targetRepositoryID;
            this.UserLogger = userLogger;
            this._repositoryFactory = repositoryFactory;
            this._savePointFactory = savePointFactory;
            this._databaseTransactionManager = dbTransactionManager;
            this._repositoryFileCleanupDataManager = repoFileCleanupData;
            this._licensingService = licensingService;
            this._inventoryService = inventoryService;
            TargetDeviceFactory = targetDeviceFactory;
            SystemLogger = systemLogger;
        }

        #region Variables
        protected readonly IDatabaseTransactionManager _databaseTransactionManager;
        protected readonly IRepositoryFactory _repositoryFactory;
        protected readonly IRepositoryFileCleanupDataManager _repositoryFileCleanupDataManager;
        protected readonly ISavePointFactory _savePointFactory;
        protected readonly ILicensingService _licensingService;
        protected readonly IInventoryService _inventoryService;
        protected readonly Guid _targetRepositoryID;
        protected IBackupJobTaskBE _backupJobTask;
        /// <summary>
        /// Cleanup records keyed by the ID that phase events carry; BackupCommandPhaseChanged fills
        /// in a record's FileGuid at the Write phase, and PruneRepositoryFileCleanupDtos replaces
        /// this reference with a filtered dictionary.
        /// </summary>
        protected Dictionary<Guid, RepositoryFileCleanupDTO> _repositoryFileCleanupDtos;
        protected string FriendlyRepoFilePath = string.Empty;
        /// <summary>
        /// Task that receives progress from BackupCommandStatusChanged; while it is null, status
        /// events are ignored.
        /// </summary>
        protected Task _currentBackupTask;
        protected Task _parentBackupTask;
        #endregion

        #region Properties
        protected IBackupJobTaskBE BackupJobTask
        {
            get { return _backupJobTask; }
        }

        /// <summary>
        /// Resolved through the factory on each read, so one method can fetch it several times
        /// (CreateBaseCommand reads it three times).
        /// </summary>
        protected IRepositoryBE TargetRepository
        {
            get { return _repositoryFactory.GetRepository(_targetRepositoryID); }
        }

        protected Logger SystemLogger { get; private set; }
        protected ITargetDeviceFactory TargetDeviceFactory { get; private set; }
        #endregion

        #region Methods
         /// <summary>
         /// The monitor type follows the job kind: a physical job uses Transport, a VDDK job in the
         /// VirtualCenter context uses VirtualCenter, and any other VDDK or non-VDDK job uses ESX.
         /// The physical check comes first, so a physical job never reaches the VDDK test.
         /// </summary>
         protected ShellCommandVmbatchBackup CreateBaseCommand(BackupTypes backupType, BitTypes bitType)
        {
            ShellCommandBinaryBase.StatusMonitorTypes monitorType;

            // check if its a physical backup task
            if (BackupJobTask is IPhysicalBackupJobTaskBE)
                monitorType = ShellCommandBinaryBase.StatusMonitorTypes.Transport;
            else if (BackupJobTask.UseVddk)
                monitorType = BackupJobTask.TaskContext == ExecutionContext.VirtualCenterServer
                                  ? ShellCommandBinaryBase.StatusMonitorTypes.VirtualCenter
                                  : ShellCommandBinaryBase.StatusMonitorTypes.ESX;
            else
                monitorType = ShellCommandBinaryBase.StatusMonitorTypes.ESX;

            // Black-box and small-file settings come from the target repository, and the
            // translators come from the job flags and the repository key through GetTranslators.
            var vmbatch = new ShellCommandVmbatchBackup(monitorType, TargetRepository.IsBlackBoxed)
                    {
                        BackupType = backupType,
                        TranslatorType = GetTranslators(),
                        BitType = bitType,
                        DoesRepositoryRequiresSmallFiles = TargetRepository.RequiresSmallFileSizes
                    };
            return vmbatch;
        }
         
        /// <summary>
        /// Combines the two independent conditions into flags. For example, the compression flag
        /// set with a repository key present gives Compressor | Encryptor, the flag alone gives
        /// Compressor, and neither gives None.
        /// </summary>
        protected TranslatorTypes GetTranslators()
        {
            var translatorType = TranslatorTypes.None;
            var isCompressed = (BackupJobTask.BackupFlagType & BackupFlagTypes.UseCompression) == BackupFlagTypes.UseCompression;
            // Encryption is inferred only from the repository having a non-empty key; the job has
            // no flag for it here.
            var hasEncryption = string.IsNullOrEmpty(TargetRepository.EncryptionKey) == false;

            if (isCompressed && hasEncryption)
            {
                translatorType = TranslatorTypes.Compressor | TranslatorTypes.Encryptor;
            }
            else if (isCompressed)
            {
                translatorType = TranslatorTypes.Compressor;
            }
            else if (hasEncryption)
            {
                translatorType = TranslatorTypes.Encryptor;
            }
            return translatorType;
        }



        /// <summary>
        /// Compares the space the machine's disks need with the repository's free space and stops
        /// the backup only by throwing RepositoryFreeSpaceException. Any other error during the
        /// check is logged as a warning and swallowed, so the backup carries on unchecked.
        /// </summary>
        protected void CheckRepositoryFreeSpace(IProgressable task)
        {
            const BackupFlagTypes flags = BackupFlagTypes.CheckDestinationFreeSpace;

            try
            {
                // Because && binds tighter than ||, the check is skipped when the
                // CheckDestinationFreeSpace flag is missing, or when the repository is neither
                // CIFS nor NVSD; it runs only for those two repository kinds with the flag set.
                if ((BackupJobTask.BackupFlagType & flags) != flags || !(TargetRepository is CIFSRepositoryBE) && !(TargetRepository is NVSDRepositoryBE))
                {
                    SystemLogger.WriteDebug(
                                        ixleVanCommonStrings.NOTcheckingfreespacedueto
                                        ,
                                        BackupJobTask.BackupFlagType,
                                        TargetRepository.GetType()
                        );
                    return;
                }

                long diskSize;
                // The progress sub-task covers only the free-space query and the size comparison
                // and is disposed when they finish or throw.
                using (var p = new CheckRepositoryFreeSpaceTask(task, TargetRepository.RepositoryName))
                {
                    var targetFreeSpace = TargetRepository.CheckForFreeSpaceInKB();
                    diskSize = TotalSizeOfDisksOnMachine();
                    SystemLogger.WriteDebug("Disk space needed: {0}, free space available: {1}", diskSize, targetFreeSpace);

                    // Both values are compared as they are, so TotalSizeOfDisksOnMachine must
                    // return kilobytes to match CheckForFreeSpaceInKB. For example, 500 needed
                    // against 400 free throws, while 400 against 400 passes.
                    if (diskSize > targetFreeSpace)
                    {
                        throw new RepositoryFreeSpaceException(
                            _targetRepositoryID,
                            diskSize,
                            targetFreeSpace
                            );
                    }
                }
            }
            catch (RepositoryFreeSpaceException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Reached for everything except the free-space exception, which the previous catch
                // rethrows so it is never downgraded to a warning.
                SystemLogger.WriteWarning("Error trying to verify free space: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Needed size for the free-space check, compared against a kilobyte figure.
        /// </summary>
        protected abstract Int64 TotalSizeOfDisksOnMachine();


        /// <summary>
        /// Runs one step and then adds its fixed weight to the task's percentage whatever progress
        /// the step reported itself. For example, a task at 20 with weight 15 ends at 35. The log
        /// names the step by the handler's method name.
        /// </summary>
        protected void ExecuteTask(TaskActionHandler handler, Task task, int weight)
        {
            handler(task);
            // Not reached if the handler throws, so a failed step adds no weight.
            task.SetStatus(task.PercentCompleted + weight);
            SystemLogger.WriteDebug(string.Format("Task [{0}]:  Weight={1}  JobPercentCompleted={2}",
                handler.Method.Name,
                weight,
                task.PercentCompleted));
        }

         

        /// <summary>
        /// Keeps only the records that reached the Write phase, which are the ones whose FileGuid
        /// BackupCommandPhaseChanged filled in, and drops records for files never written.
        /// </summary>
        protected void PruneRepositoryFileCleanupDtos()
        {
            Dictionary<Guid, RepositoryFileCleanupDTO> rfcDictionary = new Dictionary<Guid, RepositoryFileCleanupDTO>();
            //add any savespc file positions to our filecleanup list to be removed.
            foreach (KeyValuePair<Guid, RepositoryFileCleanupDTO> kvp in _repositoryFileCleanupDtos)
            {
                // An empty FileGuid marks a record that never got a written file.
                if (kvp.Value.FileGuid != Guid.Empty)
                {
                    rfcDictionary[kvp.Key] = kvp.Value;
                }
            }
            // The old dictionary is emptied before the field points to the new one, so any other
            // code still holding the old instance sees it empty.
            _repositoryFileCleanupDtos.Clear();
            _repositoryFileCleanupDtos = rfcDictionary;
        }

        /// <summary>
        /// Persists deletion marks for the given cleanup records unless the command failed. On
        /// failure nothing is saved and the dictionary is left intact.
        /// </summary>
        protected void RemoveRepositoryFilesFromDb(Dictionary<Guid, RepositoryFileCleanupDTO> repositoryFileCleanupDtos, BackupResults.StatusType commandStatus)
        {
            foreach (RepositoryFileCleanupDTO rfcDto in repositoryFileCleanupDtos.Values)
            {
                // Only records in none of the Deleted, New or Modified states are marked and
                // saved; records in those states are logged instead and left as they are.
                if (rfcDto.ChangeState != DTOState.Deleted &&
                    rfcDto.ChangeState != DTOState.New &&
                    rfcDto.ChangeState != DTOState.Modified)
                {
                    if (commandStatus != BackupResults.StatusType.Failure)
                    {
                        rfcDto.MarkToBeDeleted();
                        _repositoryFileCleanupDataManager.Save(rfcDto);
                    }
                }
                else
                {
                    SystemLogger.WriteObject("Encountered RepositoryFileCleanupDTO with invalid state.", rfcDto, false);
                }
            }
            // Clearing only on success keeps the records available after a failed command.
            if (commandStatus != BackupResults.StatusType.Failure)
                repositoryFileCleanupDtos.Clear();//remove all the dtos for this job
        }


        /// <summary>
        /// Hands every pending record to the repository's file cleanup, then empties the
        /// dictionary. It does nothing for a null or empty dictionary or a null repository. If
        /// FileCleanup throws, the dictionary is not cleared.
        /// </summary>
        protected static void CleanupRepositoryFiles(
           Dictionary<Guid, RepositoryFileCleanupDTO> repoFileCleanupDtos,
           IRepositoryBE targetRepository)
        {
            if (repoFileCleanupDtos == null || repoFileCleanupDtos.Count == 0 || targetRepository == null)
                return;

            // The list is built from the dictionary's values in their enumeration order; no
            // sorting is done here.
            var sortedRepoFileList = new List<RepositoryFileCleanupDTO>(repoFileCleanupDtos.Values);
            targetRepository.FileCleanup(sortedRepoFileList);

            // Reached only after FileCleanup returns, so records stay queued when cleanup throws.
            repoFileCleanupDtos.Clear();
        }


        /// <summary>
        /// A retention count of zero or less disables deletion. Otherwise the job's BackupType
        /// picks the policy, and any other type value does nothing inside the progress sub-task.
        /// </summary>
        protected void CheckRetentionPolicy(IProgressable task)
        {
            if(BackupJobTask.RetentionPolicySavePoints > 0)
            {
                using(new CheckAndEnforceRetentionPolicyTask(task))
                {
                    // The policy follows the job's configured BackupType, while the branches
                    // inside each policy look at TaskSpaceSavingTech, the type of the backup just
                    // run.
                    switch (BackupJobTask.BackupType)
                    {
                        case SpaceSavingTechnologyTypes.None:
                            PerformFullOnlyRetentionPolicy();
                            break;
                        case SpaceSavingTechnologyTypes.Differential:
                            PerformDifferentialRetentionPolicy();
                            break;
                        case SpaceSavingTechnologyTypes.Incremental:
                        {
                            PerformIncrementalRetentionPolicy();
                        }
                        break;
                    }
                }
            }
        }

       /// <summary>
       /// Flattens the previous savepoints and their children into one list sorted by ascending
       /// SetIndex, so higher array indexes are newer. It finds the savepoint that falls out of the
       /// retention window and deletes it together with the entries that depend on it.
       /// </summary>
       protected void PerformDifferentialRetentionPolicy()
        {
            
            List<SavePointBE> targetedSavePoints = new List<SavePointBE>();
            try
            {
                SystemLogger.EnterMethod("PerformDifferentialRetentionPolicy");

                #region Build an array of savepoints
                // A job with no previous savepoints has nothing to prune.
                if (BackupJobTask.PreviousSavePoints == null)
                    return;

                List<SavePointBE> savePoints = new List<SavePointBE>();
                foreach (SavePointBE parentSp in BackupJobTask.PreviousSavePoints)
                {
                    savePoints.Add(parentSp);
                    IEnumerable<SavePointBE> childSPs = parentSp.Children.Cast<SavePointBE>();
                    savePoints.AddRange(childSPs);
                }

                // Parents and children are merged into one list ordered by SetIndex, so all later
                // index arithmetic works on that combined order.
                IOrderedEnumerable<SavePointBE> orderedSavePoints = savePoints.OrderBy(s => s.Manifest.SetIndex);
                List<SavePointBE> orderedSavePointsList = orderedSavePoints.ToList();
                #endregion

                int savePointIndex = BackupJobTask.TaskManifest.SetIndex - BackupJobTask.RetentionPolicySavePoints;
                /*If the new backup would be savepoint #4 and our retention policy is 3, we only 
                 * want to delete savepoint #0 since that would leave us with 1-3.
                 * Just bail out if we are trying to delete savepoints < 0..otherwise our calculations
                 * for deleting savepoints incrementally (see below) could go out of whack...
                 */
                if (savePointIndex < 0 || orderedSavePointsList.Count() == 0)
                    return;

                // The cut-off is looked up by SetIndex, not used as a position. For example, with
                // SetIndex 5 and retention 3 the search is for SetIndex 2, and -1 comes back when
                // no savepoint has that index.
                int arrayIndex = GetIndexByManifestSetIndex(savePointIndex, orderedSavePointsList.ToArray());

                // Stops when the cut-off SetIndex is not in the list.
                if (arrayIndex < 0 || arrayIndex > orderedSavePointsList.Count - 1)
                    return;

                SavePointBE savePoint = orderedSavePointsList[arrayIndex];
                // With a retention of one, the whole chain is deleted, but only when the backup
                // just made is a full backup.
                if (BackupJobTask.RetentionPolicySavePoints == 1)
                {
                    if (BackupJobTask.TaskSpaceSavingTech == SpaceSavingTechnologyTypes.None)
                        DeleteSavePoints(orderedSavePointsList);  //The retention policy is to only save the full backup and we have a full backup.
                }
                else
                {
                    // A differential at the cut-off is deleted on its own first; the older entry
                    // is removed as well only when the surrounding entries are full backups.
                    if (savePoint.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.Differential)
                    {
                        //In this case, we are deleting a differential backup and it's parent full backup so
                        //we will never have more differentials than the RetentionPolicy.

                        targetedSavePoints.Clear();
                        targetedSavePoints.Add(savePoint);
                        DeleteSavePoints(targetedSavePoints);


                        // In the ascending list, arrayIndex + 1 is the next newer savepoint and
                        // arrayIndex - 1 the next older one.
                        var previousSavePoint = orderedSavePointsList[arrayIndex + 1];  // This is the full backup that the desired.
                        if (previousSavePoint != null && previousSavePoint.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None)
                        {
                            // Removed only when it is also a full backup, so an older differential
                            // is left in place.
                            var subsequentValidSavePoint = orderedSavePointsList[arrayIndex - 1];   //had to delete the diff node, this should be a full backup that we just made
                            if (subsequentValidSavePoint != null && subsequentValidSavePoint.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None)
                            {
                                //A full backup should have no parent, so just delete it.
                                targetedSavePoints.Clear();
                                targetedSavePoints.Add(subsequentValidSavePoint);
                                DeleteSavePoints(targetedSavePoints);
                            }
                        }
                    }
                    else if (savePoint.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None)
                    {
                        //In this case, we are deleting a full backup, so we have to be sure to delete every differential that has it as a parent.
                        List<SavePointBE> fullBackupSet = new List<SavePointBE>();
                        // The newer neighbour decides whether the cut-off full backup itself goes.
                        // If the neighbour is full, positions 0 through arrayIndex are deleted; if
                        // it is a differential that still needs its base, only positions 0 through
                        // arrayIndex - 1 are.
                        SavePointBE previousSavePoint = orderedSavePointsList[arrayIndex + 1];  //This is the backup newer than the one we want to remove
                        //We don't want to delete this savepoint, however if it is a differential knock it down.
                        int backupSetEndIndex = previousSavePoint.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None
                                                    ? arrayIndex    //The savepoint after this one is a full backup, probably the backup just made.  so we only delete the one at this array point
                                                    : arrayIndex - 1;   //The savepoint afetr this one is a differential so delete it as well, otherwise it will have been orphaned.

                        // For example, with SetIndexes [0 F, 1 D, 2 F, 3 D], task SetIndex 5 and
                        // retention 3, the cut-off is position 2, its neighbour is a differential,
                        // the end is 1, and savepoints 0 and 1 are deleted.
                        if (backupSetEndIndex >= 0)
                        {
                            for (int i = 0; i <= backupSetEndIndex; ++i)
                                fullBackupSet.Add(orderedSavePointsList[i]);

                            DeleteSavePoints(fullBackupSet);
                        }
                    }
                }
            }
            finally
            {
                SystemLogger.LeaveMethod("PerformDifferentialRetentionPolicy");
            }
        }


        /// <summary>
        /// Walks from newest to oldest and counts full backups until the retention count is
        /// reached, then deletes every older savepoint.
        /// </summary>
        protected void PerformFullOnlyRetentionPolicy()
        {
            try
            {
                SystemLogger.EnterMethod("PerformFullOnlyRetentionPolicy");

                if (BackupJobTask.PreviousSavePoints == null)
                    return;

                List<SavePointBE> savePoints = new List<SavePointBE>();
                foreach (SavePointBE parentSp in BackupJobTask.PreviousSavePoints)
                {
                    savePoints.Add(parentSp);
                    IEnumerable<SavePointBE> childSPs = parentSp.Children.Cast<SavePointBE>();
                    savePoints.AddRange(childSPs);
                }

                IOrderedEnumerable<SavePointBE> orderedSavePoints = savePoints.OrderBy(s => s.Manifest.SetIndex);
                List<SavePointBE> savePointsToDelete = new List<SavePointBE>();
                List<SavePointBE> orderedSavePointsList = orderedSavePoints.ToList();
                // Starts at 1 because the backup just made counts as one of the kept full backups.
                int count = 1;
                // For example, with retention 3 and fulls at SetIndexes 0 to 3, positions 3 and 2
                // raise the count to 3, and positions 1 and 0 are deleted. With retention 1 every
                // previous savepoint is deleted.
                for (int i = orderedSavePointsList.Count - 1; i >= 0; i--)
                {
                    // Once the limit is hit every remaining older entry is deleted, whatever its
                    // type. Non-full entries met before the limit are kept but do not advance the
                    // count.
                    if (count >= BackupJobTask.RetentionPolicySavePoints)
                    {
                        savePointsToDelete.Add(orderedSavePointsList[i]);
                    }
                    else if (orderedSavePointsList[i].SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None)
                    {
                        count++;
                    }
                }

                if (savePointsToDelete.Count > 0)
                {
                    DeleteSavePoints(savePointsToDelete);
                }
            }
            finally
            {
                SystemLogger.LeaveMethod("PerformFullOnlyRetentionPolicy");
            }
        }


       /// <summary>
       /// Flattens and sorts the savepoints by SetIndex like the other policies. It deletes whole
       /// backup sets older than the first savepoint that must be kept, but only when that
       /// savepoint is a full backup, so no kept incremental loses its base.
       /// </summary>
       protected void PerformIncrementalRetentionPolicy()
        {
            try
            {
                SystemLogger.EnterMethod("PerformIncrementalRetentionPolicy");

                #region Build an array of savepoints
                if (BackupJobTask.PreviousSavePoints == null)
                {
                    SystemLogger.WriteDebug("No previous savepoints; exiting");
                    return;
                }

                List<SavePointBE> savePoints = new List<SavePointBE>();
                foreach (SavePointBE parentSp in BackupJobTask.PreviousSavePoints)
                {
                    SystemLogger.WriteDebug("Adding root savepoint with {0} children", parentSp.Children.Count());
                    savePoints.Add(parentSp);
                    IEnumerable<SavePointBE> childSPs = parentSp.Children.Cast<SavePointBE>();
                    savePoints.AddRange(childSPs);
                }
                #endregion

                // Sorting by ascending SetIndex puts the oldest savepoint at position 0.
                savePoints = savePoints.OrderBy(s => s.Manifest.SetIndex).ToList();
                SystemLogger.WriteDebug("OrderSavePoints contains {0} savepoints", savePoints.Count());

                // Position of the oldest savepoint still to be kept. For example, 5 savepoints
                // with retention 3 give 3, so positions 3 and 4 plus the new backup make three.
                var arrayIndex = savePoints.Count - BackupJobTask.RetentionPolicySavePoints + 1;

                SystemLogger.WriteDebug("arrayIndex = {0}", arrayIndex);
                SystemLogger.WriteDebug("{0} == 0 || {1} < 0 || {1} > {0}", savePoints.Count(), arrayIndex);

                // For a retention of 2 or more, arrayIndex is at most Count - 1, so the later
                // savePoints[arrayIndex] stays in range. With a retention of 1 it equals Count,
                // which passes this check but is never used as an index.
                if (savePoints.Count() == 0 ||
                    arrayIndex < 0 ||
                    arrayIndex > savePoints.Count())
                {
                    SystemLogger.WriteDebug("Previous checks failed; exiting");
                    return;
                }

                SystemLogger.WriteDebug("BackupJobTask.RetentionPolicySavePoints = {0}", BackupJobTask.RetentionPolicySavePoints);
                #region Start making backup sets
                // As in the other policies, a retention of one deletes every earlier savepoint
                // only if the backup just made is a full backup.
                if (BackupJobTask.RetentionPolicySavePoints == 1)
                {
                    SystemLogger.WriteDebug("BackupJobTask.TaskSpaceSavingTech = {0}", BackupJobTask.TaskSpaceSavingTech.Abbreviation());
                    //Check the type of backup we are getting ready to save; this would be the backup just performed.
                    //if it is a differential we want to delete all the savepoints as they aren't useful.  
                    //We may need to figure out what the last backup type was; there may be a way we can reuse an old
                    //differential instead of making another one...
                    if (BackupJobTask.TaskSpaceSavingTech == SpaceSavingTechnologyTypes.None)
                    {
                        SystemLogger.WriteDebug("Deleting savepoints");
                        DeleteSavePoints(savePoints);  //The retention policy is to only save the full backup; that is already done.
                    }
                }
                else
                {
                    SystemLogger.WriteDebug("orderedSavepoings.Count = {0}, arrayIndex = {1}", savePoints.Count, arrayIndex);
                    // If this savepoint is an incremental, nothing is deleted, because the older
                    // ones it depends on must stay.
                    var savePointToCheck = savePoints[arrayIndex];

                    SystemLogger.WriteDebug("savePointToCheck.SpaceSavingTechTypeID = {0}", savePointToCheck.SpaceSavingTechTypeID.Abbreviation());

                    // Only a full backup at the kept position starts a new set, so everything
                    // before it can go.
                    if (savePointToCheck.SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None)
                    {
                        //this is the full version at the point in the array we need to keep.
                        //Everything earlier in the array is not needed; either a full version, or an incremental version.
                        //just delete everything up until the next spot in the array.
                        int? newIndexForEndOfBackupSet = null;// stores the end of the backup set corresponding with the desired version

                        SystemLogger.WriteDebug("Entering loop:  arrayIndex = {0}", arrayIndex);
                        // Records one less than the position of the last full backup seen. Since
                        // the entry at arrayIndex is full, the result is arrayIndex - 1 whenever
                        // arrayIndex is at least 1, and it stays null when arrayIndex is 0.
                        for (int index = 1; index <= arrayIndex; ++index)
                        {
                            SystemLogger.WriteDebug("Beginning of loop: index = {0}, arrayIndex = {1}", index, arrayIndex);

                            SystemLogger.WriteDebug("orderedSavePoints.Count = {0}, index = {1}", savePoints.Count, index);
                            if (savePoints[index].SpaceSavingTechTypeID == SpaceSavingTechnologyTypes.None)
                            {
                                SystemLogger.WriteDebug("orderedSavePoints[index].SpaceSavingTechTypeID = {0}", savePoints[index].SpaceSavingTechTypeID.Abbreviation());
                                newIndexForEndOfBackupSet = index - 1;
                                SystemLogger.WriteDebug("backupSetEndIndex = {0}", newIndexForEndOfBackupSet.Value);
                            }
                            else
                            {
                                SystemLogger.WriteDebug("orderedSavePoints[index].SpaceSavingTechTypeID = {0}", savePoints[index].SpaceSavingTechTypeID.Abbreviation());
                            }
                            SystemLogger.WriteDebug("End of loop: index = {0}, arrayIndex = {1}", index, arrayIndex);
                        }
                        SystemLogger.WriteDebug("Exiting loop: arrayIndex = {0}, backupSetEndIndex = {1}", arrayIndex, newIndexForEndOfBackupSet.HasValue ? newIndexForEndOfBackupSet.Value.ToString() : "null");

                        // For example, with [F, I, I, F, I] and retention 3, arrayIndex is 3, the
                        // end is 2, and positions 0 to 2 are deleted, leaving F3, I4 and the new
                        // backup.
                        if (newIndexForEndOfBackupSet != null)
                        {
                            List<SavePointBE> savepointsToDelete = new List<SavePointBE>();
                            SystemLogger.WriteDebug("Entering loop: backupSetEndIndex.Value = {0}", newIndexForEndOfBackupSet.Value);
                            for (int i = (int)newIndexForEndOfBackupSet; i >= 0; --i)
                            {
                                SystemLogger.WriteDebug("Inside loop: index = {0}, orderedSavePoints.Count = {1}", i, savePoints.Count);
                                savepointsToDelete.Add(savePoints[i]);
                            }
                            SystemLogger.WriteDebug("Exiting loop: backupSetEndIndex.Value = {0}, savepointsToDelete.Count = {1}", newIndexForEndOfBackupSet.Value, savepointsToDelete.Count);
                            DeleteSavePoints(savepointsToDelete);
                        }
                    }
                }
                #endregion
            }
            finally
            {
                SystemLogger.LeaveMethod("PerformIncrementalRetentionPolicy");
            }
        }


        /// <summary>
        /// Removes each savepoint's files from the repository, then marks its record deleted and
        /// saves it. A repository failure is logged and reported to the user as a warning but does
        /// not stop the loop. The record is still marked deleted, so the database no longer lists
        /// files that may remain in the repository.
        /// </summary>
        protected void DeleteSavePoints(List<SavePointBE> savePointsToDelete)
        {
            // Sorts the caller's list in place by StartTime, latest first, so later savepoints are
            // removed before the earlier ones they were taken after.
            savePointsToDelete.Sort(delegate(SavePointBE d1, SavePointBE d2) { return d2.StartTime.CompareTo(d1.StartTime); });

            foreach (SavePointBE sp in savePointsToDelete)
            {
                var spDto = sp.GetDTOCopy();
                SystemLogger.WriteObject("Deleting savepoint", spDto, true);
                try
                {
                    // Works on a DTO copy of the savepoint; the original savepoint object is then
                    // marked and saved below.
                    TargetRepository.DeleteSavepoint(spDto);
                }
                catch (RepositoryConnectionFailedException rce)
                {
                    SystemLogger.WriteObject("The follwoing savepoint could not be deleted", spDto, true);
                    SystemLogger.WriteError(rce);
                    BackupJobTask.UserLog.WriteWarning(string.Format(ixleVanCommonStrings.WarningCouldNotDelteSavepoint, spDto.ManifestFileDTO.RelativePath));
                }
                catch (Exception ex)
                {
                    SystemLogger.WriteError(ixleVanCommonStrings.Unknowerrorremovingsavepoint + ex.Message);
                    BackupJobTask.UserLog.WriteWarning(string.Format(ixleVanCommonStrings.WarningCouldNotDelteSavepoint, spDto.ManifestFileDTO.RelativePath));
                }
                // Runs after either catch, so only an exception from these two calls ends the
                // loop.
                sp.MarkToBeDeleted();
                sp.Save();
            }
        }

        /// <summary>
        /// Verifies the current savepoint's files inside a progress sub-task. On failure it clears
        /// the job's SavePointId before throwing, so the job no longer refers to a savepoint whose
        /// content is incomplete.
        /// </summary>
        protected void VerifySavepointFiles(IProgressable task)
        {
            using (new VerifyRepositoryContentTask(task))
            {
                var sp = GetSavePointToVerify();
                var verifier = new SavePointVerifier(TargetRepository, sp, _adapterFactory);
                SavePointVerificationResults results = verifier.Verify();

                if (!results.Success)
                {
                    // Clearing the ID makes a later GetCurrentSavePoint call throw instead of
                    // loading this savepoint.
                    BackupJobTask.SavePointId = null;
                    throw new RepositoryContentMissingException(results.MissingFiles, results.ErrorMessages);
                }
            }
        }

        /// <summary>
        /// Returns what the verifier should check. A full savepoint is returned as is. An
        /// incremental or differential one is attached as a child of the last successful full
        /// backup, and that full backup is returned so its base files are checked too.
        /// </summary>
        protected ISavePointBE GetSavePointToVerify()
        {
            ISavePointBE currentSavePoint = GetCurrentSavePoint();

            // Any space-saving type other than None needs a base full backup.
            if (currentSavePoint.SpaceSavingTechTypeID != SpaceSavingTechnologyTypes.None)
            {
                var fullSavePoint = BackupJobTask.PreviousSavePoints.GetLastSuccessfulFull();
                fullSavePoint.AddChild(currentSavePoint);
                return fullSavePoint;
            }
            return currentSavePoint;
        }

        /// <summary>
        /// Loads the savepoint named by the job's SavePointId and throws
        /// RepositoryContentMissingException when the ID is null or no stored savepoint matches it.
        /// </summary>
        protected ISavePointBE GetCurrentSavePoint()
        {
            if (BackupJobTask.SavePointId == null)
                throw new RepositoryContentMissingException(ixleVanCommonStrings.SavepointIDismissingfrom);

            var spDto = _savePointFactory.GetSavePoint(BackupJobTask.SavePointId.Value);

            if (spDto == null)
            {
                throw new RepositoryContentMissingException(ixleVanCommonStrings.Internalcorruptionofsavepointinformation);
            }
            return _savePointFactory.CreateSavePoint(spDto);
        }

        /// <summary>
        /// Linear search for the first savepoint whose manifest SetIndex matches. It returns that
        /// position, or -1 when none matches or the list is empty.
        /// </summary>
        protected static int GetIndexByManifestSetIndex(int setIndex, IList<SavePointBE> savePointsToSearch)
        {
            int retVal = -1;
            for (int index = 0; index < savePointsToSearch.Count(); index++)
            {
                if (savePointsToSearch[index].Manifest.SetIndex == setIndex)
                {
                    retVal = index;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds a failure result carrying the cancellation message.
        /// </summary>
        protected static BackupResults CanceledBackupResults()
        {
            return new BackupResults() { Message = MSG_CANCELLED, Status = BackupResults.StatusType.Failure };
        }

        /// <summary>
        /// Share of progress each shell backup command adds. Sixty points are split across the
        /// commands with integer division, and a count below one is treated as one. Advanced
        /// transport divides the share again by 3 for LAN or by 2 otherwise.
        /// </summary>
        protected int GetShellProcessWeight(int numBackupCommands)
        {
            // For example, 4 commands give 15, and LAN transport cuts that to 5. Seven commands
            // give 8, and non-LAN advanced transport cuts that to 4.
            var result = 60/(numBackupCommands < 1 ? 1 : numBackupCommands);
            if (BackupJobTask.UseAdvancedTransport())
            {
                if (BackupJobTask.UseLanTransport())
                    result /= 3;
                else
                    result /= 2;
            }
            return result;
        }

        /// <summary>
        /// Handler for the shell script Delta updates.
        /// </summary>
        protected void BackupCommandStatusChanged(Object sender, CommandStatusChangedEventArgs e)
        {
            // Status events arriving before a current task is set, or with no arguments, are
            // dropped.
            if (_currentBackupTask != null && e != null)
            {
                switch (e.StatusType)
                {
                    case CommandStatusType.Progress:
                        if (e.Data != null)
                            _currentBackupTask.SetStatus(e.Data.Progress, e.Data.BytesRead, e.Data.BytesWritten, e.Data.Duration, e.Data.BytesReadPerSecond, e.Data.BytesWrittenPerSecond, e.Data.SampleRate);
                        break;
                    case CommandStatusType.Error:
                        UserLogger.WriteMessage(e.Message);
                        // This exact warning text from the command switches the job over to LAN
                        // transport; any other error message is only written to the user log.
                        if(e.Message.Contains("Warning: Transport over SAN failed; switching to network transport."))
                        {
                            BackupJobTask.SetFailoverToLan();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Tracks the shell command's per-file phases against the cleanup records. It returns true
        /// for a known ID and phase and false otherwise. Errors are logged and rethrown to the
        /// caller.
        /// </summary>
        protected bool BackupCommandPhaseChanged(PhaseChangedEventArgs e)
        {
            try
            {
                RepositoryFileCleanupDTO rfcDto;
                // Relies on `_repositoryFileCleanupDtos` having been assigned; a missing key
                // leaves rfcDto null, which is handled below.
                _repositoryFileCleanupDtos.TryGetValue(e.ID, out rfcDto);
                
                if (rfcDto == null)
                {
                    SystemLogger.WriteWarning("Phase changed for unknown ID ({0}).", e.ID);
                    return false;
                }
                switch (e.Phase)
                {
                    case Phases.Write:
                        SystemLogger.WriteDebug("PhaseChanged: WRITING " + e.ID);
                        // Storing the FileGuid and saving the record at Write is what lets
                        // PruneRepositoryFileCleanupDtos later keep this record as a written file.
                        rfcDto.FileGuid = e.FileGuid;
                        rfcDto.MarkChanged();
                        _repositoryFileCleanupDataManager.Save(rfcDto);
                        return true;
                    case Phases.Prepare:
                        SystemLogger.WriteDebug("PhaseChanged: PREPARE " + e.ID);
                        return true;
                    case Phases.Commit:
                        SystemLogger.WriteDebug("PhaseChanged: COMMIT " + e.ID);
                        return true;
                    case Phases.Done:
                        SystemLogger.WriteDebug("PhaseChanged: DONE " + e.ID);
                        return true;
                    case Phases.Status:
                        SystemLogger.WriteDebug("PhaseChanged: STATUS " + e.ID);
                        // The Status phase is the one phase that raises the engine's status-ready
                        // event.
                        OnStatusReady(this, new EventArgs());
                        return true;
                }
                // Phases not listed above count as unhandled.
                return false;
            }
            catch (Exception ex)
            {
                // Logged here so the failure is recorded even if the caller discards the rethrown
                // exception.
                SystemLogger.WriteError(ex);
                throw;
            }
        }

        #endregion
    }
}
