/*
 * Runs the shared add/edit flow for repository dialogs, with a subclass mapping its own fields
 * between a validator and a DTO of type TRepositoryDTO. Initialize loads the DTO and the cached
 * list of repositories, and it switches to edit mode when asked. AddOrUpdateRepository then starts
 * AddOrUpdateRepositoryAsync on a delegate thread while the view waits. That worker copies the
 * validator's values into the DTO and asks the repository service to verify them. Depending on the
 * returned status, it saves, imports, cancels or asks the user through a confirm dialog. Event
 * handlers keep the mode, the cached list and progress messages in step with wizard selections and
 * changes made elsewhere.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.Common;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.Properties;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    using ServiceDependency = Microsoft.Practices.CompositeUI.ServiceDependencyAttribute;

    /// <summary>
    /// TRepositoryDTO needs a parameterless constructor because the presenter creates blank DTOs
    /// after a save or import through the overload and on wizard selection changes.
    /// </summary>
    public abstract class AddRepositoryPresenter<TRepositoryDTO> : RepositoryPresenterBase<IAddRepositoryView> where TRepositoryDTO : RepositoryDTO, new()
    {
        #region Constants and Fields

        /// <summary>
        /// Returned by GetFreeSpace when the lookup fails with any exception other than the server
        /// exception, whose message is returned instead.
        /// </summary>
        public const string UnknownFreeSpace = "Unknown";

        /// <summary>
        /// Set from the view's wait result and cleared at the start of each worker run; the worker
        /// and both confirm methods return early when it is true.
        /// </summary>
        private bool cancelled;
        /// <summary>
        /// Gates SendMsgAddOrUpdateRepositoryHandler. It is turned on by the worker, and turned off
        /// only in the constructor and when an existing repository cancels an add.
        /// </summary>
        protected bool ShowMessages;
        /// <summary>
        /// Cached repository list used by CheckForDuplicateRepository. It is reloaded on
        /// Initialize, after overload saves and imports, and on matching wizard selections. Remove
        /// notifications also trim it.
        /// </summary>
        private List<RepositoryDTO> _existingRepositories;
        /// <summary>
        /// This class never creates a validator; a subclass must assign one before Initialize,
        /// since InitializeValidator and the worker's copy steps read it.
        /// </summary>
        public BaseValidator Validator;

        #endregion

        #region Constructors and Destructors

        protected AddRepositoryPresenter(WorkItem workitem)
            : base(workitem)
        {
            ShowMessages = false;
            UpdateMode = false;
        }

        #endregion

        #region Properties
        /// <summary>
        /// True when editing an existing repository. It picks the update path over the create path
        /// in the worker. It also lets CheckForDuplicateRepository accept the repository's own
        /// name.
        /// </summary>
        protected internal bool UpdateMode { get; set; }
        internal TRepositoryDTO RepositoryDTO { get; set; }

        public AddRepositoryInputArgs InputArgs
        {
            get { return (AddRepositoryInputArgs)base.InputArgs; }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Displays a repository information
        /// </summary>
        public override void Initialize()
        {
            // The cast throws when the input DTO belongs to another repository type.
            RepositoryDTO = (TRepositoryDTO)InputArgs.DTO;
            _existingRepositories = RepositoryService.GetAll();

            // In edit mode the view is switched, filled from the DTO and validated first, so
            // UpdateMode is already true when InitializeValidator runs.
            if (InputArgs.Mode == AddEditMode.Edit)
            {
                UpdateMode = true;
                View.UpdateControlForEditMode();
                View.Update(RepositoryDTO);
                View.ValidateParameters();

            }
            InitializeValidator();
            View.Initialize();
        }

        /// <summary>
        /// Saves current repository information
        /// </summary>
        protected virtual void SaveRepository()
        {
            // Unlike the overload below, this leaves RepositoryDTO and the cached list as they are
            // after closing the view.
            RepositoryService.Save(RepositoryDTO);

            // Signal to close the view.
            View.Close(DialogResult.OK);
        }

        /// <summary>
        /// Saves the given DTO, which may be the database's copy rather than RepositoryDTO. It then
        /// closes the view and resets the presenter with a blank DTO, a reloaded list and a
        /// reinitialized view.
        /// </summary>
        protected virtual void SaveRepository(RepositoryDTO updatedDTO)
        {
            RepositoryService.Save(updatedDTO);
            // Signal to close the view.
            View.Close(DialogResult.OK);
            RepositoryDTO = new TRepositoryDTO();
            _existingRepositories = RepositoryService.GetAll();
            View.Initialize();
        }

        protected virtual void ImportRepository(bool importAsReadonly)
        {
            // The read-only flag comes from the action the user picked in the confirm dialog.
            RepositoryService.Import(RepositoryDTO, importAsReadonly);

            // Signal to close the view.
            View.Close(DialogResult.OK);
            RepositoryDTO = new TRepositoryDTO();
            _existingRepositories = RepositoryService.GetAll();
            View.Initialize();
        }


        #region confirm hendler
        /// <summary>
        /// Confirms the repository change.
        /// </summary>
        /// <param name="prompt">The prompt.</param>
        /// <param name="existingSavePoints">The existing savepoints on the repo.</param>
        protected virtual void ConfirmChange(string prompt, List<SavePointDTO> existingSavePoints)
        {
            // Wraps each save point found at the location into an item for the confirm dialog.
            BindingList<AddRepositoryVMItem> savepoints = new BindingList<AddRepositoryVMItem>();
            foreach (SavePointDTO sp in existingSavePoints)
            {
                savepoints.Add(new AddRepositoryVMItem(sp));
            }
            // Read-only repositories get a dialog built with different option flags than writable
            // ones; what each flag enables is decided inside the dialog.
            var addView = RepositoryDTO.IsReadOnly ?
                new AddRepositoryConfirmDialogView(savepoints, prompt, false, true, false,false):
                new AddRepositoryConfirmDialogView(savepoints, prompt, true, true, false, true);

            //if the user canceled, don't continue.
            if (cancelled)
                return;
            // The status box is disabled only while the modal dialog is open and is re-enabled
            // whatever the result.
            View.EnableStatusBox(false);
            // Shown with the main view as owner, unlike ConfirmDBChange, which shows its dialog
            // without one.
            var dialogResult = addView.ShowDialog((IWin32Window)View);
            View.EnableStatusBox(true);
            // Any result other than OK, or an action not listed, leaves the repository unsaved.
            if (dialogResult == DialogResult.OK)
            {
                switch (addView.Action)
                {
                    case AddRepositoryConfirmDialogView.Actions.ImportAsReadOnly:
                        ImportRepository(true);
                        break;
                    case AddRepositoryConfirmDialogView.Actions.Import:
                        ImportRepository(false);
                        break;
                    case AddRepositoryConfirmDialogView.Actions.Overwrite:
                        SaveRepository();
                        break;
                }
            }
        }

        /// <summary>
        /// Confirms the db repository change.
        /// </summary>
        /// <param name="prompt">The prompt.</param>
        /// <param name="dbDTO">The db DTO.</param>
        /// <param name="existingSavePoints">The existing savepoints on the repo.</param>
        protected virtual void ConfirmDBChange(string prompt, RepositoryDTO dbDTO, List<SavePointDTO> existingSavePoints)
        {
            BindingList<AddRepositoryVMItem> savepoints = new BindingList<AddRepositoryVMItem>();
            foreach (SavePointDTO sp in existingSavePoints)
            {
                savepoints.Add(new AddRepositoryVMItem(sp));
            }

            // Only ImportAsReadOnly and Overwrite are acted on below; any other action returns
            // without saving.
            var addView = new AddRepositoryConfirmDialogView(savepoints, prompt, false, true, true, false);
            //if the user canceled, don't continue.
            if (cancelled)
                return;
            View.EnableStatusBox(false);
            var dialogResult = addView.ShowDialog();
            View.EnableStatusBox(true);
            if (dialogResult == DialogResult.OK)
            {
                switch (addView.Action)
                {
                    case AddRepositoryConfirmDialogView.Actions.ImportAsReadOnly:
                        ImportRepository(true);
                        break;
                    case AddRepositoryConfirmDialogView.Actions.Overwrite:
                        // Overwrite saves the database's DTO, which the worker has already
                        // overlaid with the user's values through ResetRepositoryDTO.
                        SaveRepository(dbDTO);
                        break;
                }
            }
        }

        #endregion

        protected virtual void CancelAdd(string reason)
        {
            View.CancelAdd(reason);
        }

        /// <summary>
        /// Add/update the repository.
        /// </summary>
        protected internal void AddOrUpdateRepository()
        {
            // BeginInvoke runs the worker on a thread-pool thread while this call blocks in the
            // view's wait. The wait's result is stored in cancelled, which the worker checks after
            // verification.
            var addOrUpdateRepository = new EmptyDelegate(AddOrUpdateRepositoryAsync);
            addOrUpdateRepository.BeginInvoke(null, null);
            cancelled = View.WaitForAction(AddRepositoryViewActionType.AddingRepository);
        }

        protected internal virtual string GetFreeSpace(RepositoryDTO dto)
        {
            try
            {
                // Shifting right by 20 divides by 1,048,576 and drops the remainder: 5,368,709,120
                // bytes gives 5120, the number placed in the format.
                ulong bytes = RepositoryService.GetFreeSpace(dto);
                ulong megabytes = bytes >> 20;
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} GB",
                    megabytes);
            }
            catch (Zalvitec.NVSD.NvsdServerException exc)
            {
                // A server-side failure shows the server's message in place of the size.
                return exc.Message;
            }
            catch (Exception)
            {
                return UnknownFreeSpace;
            }
        }

        protected virtual void AddOrUpdateRepositoryAsync()
        {
            // The pool thread's UI culture is set from its current culture's name, with user
            // overrides off, so resource strings looked up on this thread use that culture.
            var ci = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
            Thread.CurrentThread.CurrentUICulture = ci;
            // Cleared for this run; the view's wait result in AddOrUpdateRepository may set it
            // again while verification is in progress.
            cancelled = false;
            try
            {
                ShowMessages = true;
                // Edit mode copies into the DTO being edited; add mode has the subclass put a
                // fresh DTO in place first.
                if (UpdateMode)
                {
                    UpdateRepositoryDTOFromValidator();
                }
                else
                {
                    CreateRepositoryDTOFromValidator();
                }
                // Hook for subclasses; its returned value is ignored here, while an exception it
                // throws lands in the catch blocks below.
                PreRepositoryOperations();
                // The service's verdict picks the next step. A cancel during this call makes the
                // run return without saving, and finally still runs Cleanup.
                var resultDTO = RepositoryService.VerifyRepository(RepositoryDTO);
                if (cancelled)
                    return;

                switch (resultDTO.Status)
                {
                    // With no save points at the location, the DTO is saved without prompting.
                    case RepositoryStatusTypes.New:
                        // a location that already holds save points (not known to this database) may be imported
                        if (resultDTO.ExistingSavePoints != null && resultDTO.ExistingSavePoints.Count > 0)
                            ConfirmChange(string.Format(ixleVanCommonStrings.PromptOverwriteRepository, ixleVanCommonStrings.ixleVanShortName), resultDTO.ExistingSavePoints);
                        else
                            SaveRepository();
                        break;
                    // In add mode an existing match cancels, and the notice depends on whether
                    // that match is read-only. In edit mode, or when no repository to overwrite is
                    // returned, the DTO is saved.
                    case RepositoryStatusTypes.ExistingRepo:
                    case RepositoryStatusTypes.Conflict: // the service's name for a location this database already holds, active
                        //for new add existingRepository, which also has same repository name/hostname/path combination
                        //cancel the add.

                        if (!UpdateMode && resultDTO.RepositoryToOverwrite != null)
                        {
                            // Turning messages off keeps later progress notifications from
                            // reaching the view after the cancel notice.
                            ShowMessages = false;
                            CancelAdd(resultDTO.RepositoryToOverwrite.IsReadOnly ? ixleVanCommonStrings.RepositoryExistAsReadOnlyNotice : ixleVanCommonStrings.RepositoryExistNotice);
                            return;
                        }
                        SaveRepository();
                        break;
                    // ProcessConfigInactive's encryption check decides between saving, reusing the
                    // database entry and reporting an error. On error the run returns, and the
                    // status box stays open.
                    case RepositoryStatusTypes.ExistingRepoInDBNotSync:
                        if (!ProcessConfigInactive((resultDTO.RepositoryToOverwrite)))
                            return;
                        break;
                    case RepositoryStatusTypes.ExistingRepoPathNotSync:
                        // The database path is read first so the prompt can show it next to
                        // RepositoryDTO.Path. ResetRepositoryDTO then overlays the user's values
                        // onto the database DTO that an Overwrite saves.
                        string dbPath = resultDTO.RepositoryToOverwrite.Path;
                        ResetRepositoryDTO(resultDTO.RepositoryToOverwrite);
                        ConfirmDBChange(
                            String.Format(CultureInfo.CurrentCulture,
                                          String.Format(ixleVanCommonStrings.PromptUpdateRepositoryPath, ixleVanCommonStrings.ixleVanShortName, dbPath, RepositoryDTO.Path), new object[] { }),
                            resultDTO.RepositoryToOverwrite,
                            resultDTO.ExistingSavePoints);

                        break;
                    case RepositoryStatusTypes.Overwrite:
                        // The overwritten repository's read-only flag is carried over before
                        // prompting, and that flag also selects the dialog variant in
                        // ConfirmChange.
                        if (resultDTO.RepositoryToOverwrite != null)
                        {
                            RepositoryDTO.IsReadOnly = resultDTO.RepositoryToOverwrite.IsReadOnly;
                        }
                        ConfirmChange(string.Format(ixleVanCommonStrings.PromptOverwriteRepository, ixleVanCommonStrings.ixleVanShortName), resultDTO.ExistingSavePoints);
                        break;
                }
            }
            catch (CommandException ex)
            {
                // Each catch sets the error and returns, so the status box stays open to show it;
                // command failures alone are logged and replaced by a generic connection error.
                Logger.Get().WriteError("ARP add or update exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                View.SetError(ixleVanCommonStrings.ErrorRepositoryConnection);
                return;
            }
            catch (RepositoryConnectionFailedException vex)
            {
                View.SetError(String.Format(CultureInfo.CurrentCulture, "{0}", vex.Message));
                return;
            }
            catch (RepositoryException vex)
            {
                View.SetError(vex.Message);
                return;
            }
            catch (Exception ex)
            {
                View.SetError(ex.Message);
                return;
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the switch.
                Cleanup();
            }

            // Reached only after a run with no exception and no early return; the status box is
            // left open if cancelled is true.
            if (!cancelled)
                View.CloseStatusBox();
        }

        /// <summary>
        /// backup inactive override this method to verify if the inactive can be used.
        /// </summary>
        protected virtual bool PreRepositoryOperations()
        {
            // The default lets every run proceed.
            return true;
        }

        /// <summary>
        /// Copies the user's entered values onto the database's DTO, while fields not listed, such
        /// as ID and Path, keep the database's values. The type-specific fields are copied only
        /// when both DTOs are CIFS, or both are DDBoost.
        /// </summary>
        protected void ResetRepositoryDTO(RepositoryDTO dbDTO)
        {
            if (dbDTO is CIFSRepositoryDTO && RepositoryDTO is CIFSRepositoryDTO)
            {
                ((CIFSRepositoryDTO)dbDTO).ShareName = (RepositoryDTO as CIFSRepositoryDTO).ShareName;
                ((CIFSRepositoryDTO)dbDTO).DomainName = (RepositoryDTO as CIFSRepositoryDTO).DomainName;
            }
            if (dbDTO is DDBoostRepositoryDTO && RepositoryDTO is DDBoostRepositoryDTO)
            {
                ((DDBoostRepositoryDTO)dbDTO).StorageUnit = (RepositoryDTO as DDBoostRepositoryDTO).StorageUnit;
            }

            dbDTO.HostName = RepositoryDTO.HostName;
            dbDTO.Description = RepositoryDTO.Description;
            dbDTO.UserPassword = RepositoryDTO.UserPassword;
            dbDTO.UserName = RepositoryDTO.UserName;
            dbDTO.Name = RepositoryDTO.Name;
            dbDTO.TargetDirectory = RepositoryDTO.TargetDirectory;
            dbDTO.EncryptionKey = RepositoryDTO.EncryptionKey;
            // A deleted entry is revived: the flag is cleared and the DTO is marked for
            // undeletion.
            if (dbDTO.IsDeleted)
            {
                dbDTO.IsDeleted = false;
                dbDTO.MarkToBeUnDeleted();
            }
        }

        /// <summary>
        /// Empty hook called from the worker's finally block on every run.
        /// </summary>
        protected virtual void Cleanup()
        {
        }

        /// <summary>
        /// Returns true when a cached repository has this name, compared case-insensitively under
        /// the current culture. In edit mode, keeping the repository's own name exactly, for
        /// example "Nightly" to "Nightly", returns false.
        /// </summary>
        protected internal bool CheckForDuplicateRepository(string repoName)
        {
            if (UpdateMode)
            {
                if (RepositoryDTO.Name == repoName)
                    return false;
            }
            return _existingRepositories.Any(repo => string.Equals(repo.Name, repoName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// When validation is not requested the keys count as OK without calling the service.
        /// </summary>
        public EncryptionKeyValidationResult ValidateEncryptionKey(string key1, string key2, bool shouldValidateEncryption)
        {
            if (shouldValidateEncryption)
            {
                return ValidateEncryptionKey(key1, key2);
            }
            else
            {
                return EncryptionKeyValidationResult.OK;
            }
        }

        public EncryptionKeyValidationResult ValidateEncryptionKey(string key1, string key2)
        {
            return RepositoryService.ValidateEncryptionKey(key1, key2);
        }

        public RepositoryEncryptionStatus VerifyEncryption(RepositoryDTO repo)
        {
            return RepositoryService.VerifyEncryption(repo);
        }

        /// <summary>
        /// Encryption may change only while the service reports no active save point for the
        /// repository.
        /// </summary>
        public bool AllowChangingEncryption(RepositoryDTO repo)
        {
            return !RepositoryService.DoesNodeHaveActiveSavepoint(repo);
        }
        /// <summary>
        /// Handles a repository that the database holds but that is out of sync, based on
        /// RepositoryDTO's encryption status. A verified password saves RepositoryDTO. With no
        /// password on record, the database entry is saved if the user gave no key, and otherwise
        /// an error is shown. An invalid encryption state saves the database entry, and any other
        /// status shows an error. The method returns false only on the error branches.
        /// </summary>
        private bool ProcessConfigInactive(RepositoryDTO repo)
        {
            bool processResult = true;
            var encryptResult = VerifyEncryption(RepositoryDTO);
            if (encryptResult == RepositoryEncryptionStatus.PasswordVerified)
            {
                SaveRepository();
            }
            else if (encryptResult == RepositoryEncryptionStatus.PasswordEmpty)
            {
                if (String.IsNullOrEmpty(RepositoryDTO.EncryptionKey))
                {
                    SaveConfigInactive(repo);
                }
                else
                {
                    string strMsg = ixleVanCommonStrings.CannotCreateRepo_existingNoExcrypt;
                    View.SetError(strMsg);
                    processResult = false;
                }
            }
            else if (encryptResult == RepositoryEncryptionStatus.EncryptInvalid)
            {
                SaveConfigInactive(repo);
            }
            else
            {
                string strMsg = ixleVanCommonStrings.CannotCreateRepo_passwordNotMacth;
                View.SetError(strMsg);
                processResult = false;
            }
            return processResult;
        }


        /// <summary>
        /// Overlays the user's values onto the database entry and refreshes its save points through
        /// the service. It then saves the entry through the overload, which also resets the
        /// presenter.
        /// </summary>
        private void SaveConfigInactive(RepositoryDTO repo)
        {
            ResetRepositoryDTO(repo);
            RefreshRepository(repo);
            SaveRepository(repo);
        }

        private void RefreshRepository(RepositoryDTO repo)
        {
            RepositoryService.RefreshSavePointItems(repo);
        }

        /// <summary>
        /// Processes the string so that separators are linux separators
        /// </summary>
        /// <returns></returns>
        internal string LinuxPathSeparators(string path)
        {
            // Splits on backslashes and drops empty pieces, then joins with slashes:
            // \server\share\dir\ becomes server/share/dir, and forward slashes already present
            // pass through.
            return string.Join("/", path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Sets parameters of the validator object to values that will pass 
        /// the validation depending on the mode (update or add)
        /// </summary>
        protected virtual void InitializeValidator()
        {
            // General
            Validator.RepositoryName = RepositoryDTO.Name;
            Validator.Description = RepositoryDTO.Description;
            // Encryption counts as on whenever the DTO holds a non-empty key.
            Validator.UseEncryption = !string.IsNullOrEmpty(RepositoryDTO.EncryptionKey);
            Validator.EncryptionKey = RepositoryDTO.EncryptionKey;
        }

        protected virtual void UpdateRepositoryDTOFromValidator()
        {
            // General
            RepositoryDTO.Name = Validator.RepositoryName;
            RepositoryDTO.Description = Validator.Description;
            RepositoryDTO.Encryption = Validator.UseEncryption;
            // With encryption off the key is stored as an empty string, whatever the validator
            // still holds.
            RepositoryDTO.EncryptionKey = Validator.UseEncryption ? Validator.EncryptionKey : string.Empty;
        }

        protected virtual void CreateRepositoryDTOFromValidator()
        {
            // Same copy as the update path, but a subclass may put a fresh DTO in place before
            // calling this.
            RepositoryDTO.Name = Validator.RepositoryName;
            RepositoryDTO.Description = Validator.Description;
            RepositoryDTO.Encryption = Validator.UseEncryption;
            RepositoryDTO.EncryptionKey = Validator.UseEncryption ? Validator.EncryptionKey : string.Empty;
        }



        #endregion

        #region Internal event handlers

        #region wizard handlers

        /// <summary>
        /// Adds the wizardconnection handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.ixleVan.Client.RepositoryModule.EventArguments.AddRepositoryEventArgs"/> instance containing the event data.</param>
        [EventSubscription("local://AddWizRepository", ThreadOption.UserInterface)]
        public void AddWizConnectionHandler(object sender, AddRepositoryEventArgs e)
        {
            // Leaves edit mode and clears the view; the DTO and validator keep their values until
            // the next save or selection.
            UpdateMode = false;
            View.Reset();
        }

        /// <summary>
        /// called by wizard to prepare the edit repository.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.ixleVan.Client.Common.EventArguments.RepositoryDTOEventArgs"/> instance containing the event data.</param>
        [EventSubscription("Global://SelectedRepositoryChanged", ThreadOption.UserInterface)]
        public void SelectedRepoChangedHandler(object sender, RepositoryDTOEventArgs e)
        {
            // Only wizard selections matter. The view is reset and a blank DTO is put in place
            // before the type check, so a selection of another type still clears this presenter.
            if (e.IsWizard == false) return;

            View.Reset();
            RepositoryDTO = new TRepositoryDTO();
            bool notificationPresent = e.Repositories.Count > 0;
            if (!notificationPresent)
                return;

            bool presentTypeMatchesNotification = SupportedType == e.Repositories[0].Type;
            if (!presentTypeMatchesNotification)
                return;

            // A matching selection reloads the cache; a node that is not an item leaves the
            // presenter in add mode with the blank DTO.
            _existingRepositories = RepositoryService.GetAll();
            if(e.NodeType!= RepositoryTreeNodeType.ItemNode)
            {
                UpdateMode = false;
                return;
            }

            // An item node switches to edit mode on the selected repository: the validator is
            // seeded, the view is filled and then shown in the named detail workspace.
            RepositoryDTO = (TRepositoryDTO)e.Repositories[0];
            // Now that they can edit the repository to put it in the same name and path, we must 
            //  go into Update mode.

            View.UpdateControlForEditMode();

            UpdateMode = true;
            InitializeValidator();
            View.Update(RepositoryDTO);

            this.WorkItem.Workspaces.Get("SWrepositoryDetailWorkspace").Show(View);
        }

        #endregion

        //since these are handlers that are called AFTER the fact, this should be ok.
        #region Event handlers

        /// <summary>
        /// Removes the existing repo list item.
        /// </summary>
        /// <param name="id">The id.</param>
        private void RemoveExistingRepoListItem(Guid id)
        {
            // Keeps the duplicate-name check current when a repository is removed elsewhere; an
            // unknown id is ignored.
            RepositoryDTO itemToRemove = _existingRepositories.FirstOrDefault(x => x.ID == id);
            if (itemToRemove != null)
                _existingRepositories.Remove(itemToRemove);
        }

        /// <summary>
        /// Repositories the changed handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.ixleVan.Facade.Repositories.RepositoryEventArgs"/> instance containing the event data.</param>
        [EventSubscription("Global::ixleVan//RepositoryChanged", ThreadOption.UserInterface)]
        public void RepositoryChangedHandler(object sender, RepositoryEventArgs e)
        {
            // Only removals update the cache; added or changed repositories appear at the next
            // reload.
            if (e.NotificationType == NotificationTypes.Remove)
            {
                RemoveExistingRepoListItem(e.RepositoryTemplate.ID);
            }
        }

        [EventSubscription("Global::ixleVan//SendMsgAddOrUpdateRepository", ThreadOption.UserInterface)]
        public void SendMsgAddOrUpdateRepositoryHandler(object sender, AddOrUpdateRepositoryEventArgs e)
        {
            // The completion flag picks the connected icon instead of the animated connecting one.
            if (ShowMessages)
                View.UpdateMessage(e.ID, e.Message, e.CompletionMessage ? Properties.Resources.ConnectedGreen16x16 : Properties.Resources.ConnectingAnimation16x16);
        }

        #endregion

        #endregion

        /// <summary>
        /// Compared with a selected repository's type so that wizard selections of other types are
        /// ignored.
        /// </summary>
        public abstract RepositoryTypes SupportedType { get; }
    }
}
