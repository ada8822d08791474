/*
 * Lets the user confirm deletion of a list of savepoints for one repository, shows them in a grid,
 * and drives the delete through the presenter while showing progress and status. Initialize must
 * run before the Delete button is used, because it sets the repository, the savepoint list and the
 * Data Domain flag that ButtonDelete_Click reads. When every savepoint of a Data Domain repository
 * is listed, a checkbox is offered so the storage unit itself can also be removed after the
 * presenter starts the delete. Status, progress and error-row updates may arrive from other
 * threads and are marshalled onto the UI thread with Invoke before touching controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.AppStyling;

using Zalvitec.Logging;

using Zalvitec.Windows.Forms.Dialogs;

using Zalvitec.ixleVan.Localization.Properties;

using Zalvitec.ixleVan.Client.RepositoryModule.Controls;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;

using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;

using System.Threading;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views {

    /// <summary>
    /// Closes the generic base view over this dialog's presenter and view interface, so the dialog
    /// can derive from a non-generic base class.
    /// </summary>
    public class SavePointDeleteIDE : GenericBaseView<RepositorySavePointDeletePresenter, IRepositorySavePointDeleteView> {
        public SavePointDeleteIDE() {
        }
    }

    public partial class DeleteSavePointDialogView : SavePointDeleteIDE, IRepositorySavePointDeleteView {
        
        #region PRIVATE VARIABLES

        private Guid _repositoryID;

        private Zalvitec.ixleVan.Client.RepositoryModule.Items.SavePointItemBindingList _listData;

        /// <summary>
        /// Set in Initialize and read in ButtonDelete_Click; it stays false until Initialize has
        /// run.
        /// </summary>
        private bool isDDBStorageUnit = false;
        private RepositoryDTO _repo;

        #endregion

        #region PUBLIC PROPERTIES

        public Guid RepositoryID {
            get { return _repositoryID; }
        }

        /// <summary>
        /// Null until Initialize has loaded the repository by its ID.
        /// </summary>
        public RepositoryDTO Repository {
            get { return _repo; }
        }
        #endregion
        #region CONSTRUCTOR
        public DeleteSavePointDialogView() {
            InitializeComponent();

            gridSavePoint.GroupByBoxHidden = true;
            LabelStatusMessage.Text = String.Empty;

            Header.Description = ixleVanCommonStrings.DeleteSavePointDescription;
            Header.Title = ixleVanCommonStrings.DeleteSavepoints; 
        }
        #endregion
        #region PUBLIC METHODS

        #region INTERFACE IJobStatusDeleteView

        public void Initialize(DeleteSavePointArgs args) {
            // The status row stays hidden until Delete is clicked, which makes it visible again.
            tableLayoutPanel1.Visible = false;

            _repositoryID = args.RepoID;

            LabelStatusMessage.Visible = args.Enableddelete;
            ProgressBarStatus.Visible = args.Enableddelete;

            _listData = new SavePointItemBindingList(args.Data);
            gridSavePoint.Initialize(_listData);
            gridSavePoint.HideRowSelection = true;

            _repo = this.Presenter.RepositoryService.GetByID(RepositoryID);

            isDDBStorageUnit = _repo.Type == RepositoryTypes.DataDomain;
            // The checkbox appears only when the selection covers the whole repository; for
            // example, with 5 savepoints stored and all 5 listed it is shown, but with 4 of 5
            // listed it stays hidden.
            if (isDDBStorageUnit && (this.Presenter.RepositoryService.GetAllSavePointsByRepositoryID(_repo.ID).Count == _listData.Count))
            {
                //If all savepoints of the Storage Unit are being deleted we provide the delete SU checkbox
                cbConfirmRemoveDDBStorageUnit.Text = ixleVanCommonStrings.DDBStorageUnitDelete;
                cbConfirmRemoveDDBStorageUnit.Visible = true;
            }
        }

        public void RemoveSavePointFromList(SavePointDTO dto) {
            _listData.Remove(dto);
        }

        public void SetErrorRow(SavePointDTO data, string errorMsg) {
            // When called from a non-UI thread, the same method is re-entered on the UI thread
            // through Invoke, and this call returns without touching the grid.
            if (this.InvokeRequired) {
                this.Invoke(new DoubleArgumentDelegate<SavePointDTO, string>(this.SetErrorRow), data, errorMsg);
                return;
            }
            gridSavePoint.SetErrorRow(data, errorMsg);
            // Once any row has failed, Delete stays disabled for the rest of the dialog's life.
            buttonOK.Enabled = false;
        }

        public void SetStatusMessage(string msg) {
            if (this.InvokeRequired) {
                this.Invoke(new SingleArgumentDelegate<string>(this.SetStatusMessage), msg);
                return;
            }
            LabelStatusMessage.Text = msg;
            LabelStatusMessage.Refresh();
        }

        public void SetProgressBarValue(int value) {
            if (this.InvokeRequired) {
                this.Invoke(new SingleArgumentDelegate<int>(this.SetProgressBarValue), value);
                return;
            }
            // The value is assigned directly, so the caller must keep it within the progress bar's
            // range.
            ProgressBarStatus.Value = value;
            ProgressBarStatus.Refresh();
        }
        #endregion INTERFACE IJobStatusDeleteView

        /// <summary>
        /// DialogResult.None is treated as a request to keep the dialog open, and only Cancel is
        /// re-enabled.
        /// </summary>
        public override void Close(DialogResult result) {
            // Re-enable the Cancel-Button instead of closing
            if (result == DialogResult.None)
            {
                buttonCancel.Enabled = true;
                return;
            }

            // Delay the Close of the Dialog
            int milliseconds = 2000;
            // Blocks the calling thread for two seconds, so the final status stays visible before
            // the dialog closes.
            Thread.Sleep(milliseconds);
            base.Close(result);
            
        }
        #endregion PUBLIC METHODS
        #region EVENTHANDLERS

        private void ButtonDelete_Click(Object sender, EventArgs e) {
            try {
                // Both buttons are disabled first so a second click cannot start another delete
                // while this one is running.
                buttonOK.Enabled = false;
                buttonCancel.Enabled = false;
                tableLayoutPanel1.Visible = true;

                Presenter.BeginDelete();

                //Time to kill the Storage Unit from the box, but only if the User checked the Selection "Delete the Data Domain Storage Unit"
                if (isDDBStorageUnit && cbConfirmRemoveDDBStorageUnit.Checked)
                {
                    // If the repository is not a DDBoostRepositoryDTO, this cast throws, and the
                    // outer catch logs the exception.
                    var storageUnitName = ((DDBoostRepositoryDTO)Repository).StorageUnit;
                    try
                    {
                        var response = Presenter.RepositoryService.DeleteStorageUnit(storageUnitName, Repository.HostName, Repository.UserName, Repository.UserPassword);
                        // Any non-empty response is treated as a failure; unlike the exception
                        // path, the checkbox is left checked and nothing is logged.
                        if (response != String.Empty)
                        {
                            //We want to at least display the error so that the customer has some understanding.
                            MessageBox.Show(
                            String.Format(ixleVanCommonStrings.DDBStorageUnitDeleteFailed, storageUnitName),
                                String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(
                        String.Format(ixleVanCommonStrings.DDBStorageUnitDeleteFailed, storageUnitName),
                            String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        Logger.Get().WriteWarning("DDBStorageUnitDeleteFailed", storageUnitName);
                        // Clearing the checkbox means a later click will not try to delete the
                        // storage unit again unless the user re-checks it.
                        cbConfirmRemoveDDBStorageUnit.Checked = false;
                        return;
                    }
                }
            }
            catch (Exception ex) {
                // Errors are only logged here, so the buttons stay disabled after a failure.
                Logger.Get().WriteError("DSPDV delete exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        private void ButtonCancel_Click(Object sender, EventArgs e) {
            this.Close(DialogResult.Cancel);
        }

        private void ReSetLayoutProgressBarAndLabelStatus() {
            // Adjust the size of the Dialog to the Size of the GroupBox
            this.Height = Header.Height + GroupBox.Height + Buttons.Height + 10;
            // Adjust the size of the GroupBox to the Size of the Form
            GroupBox.Height = this.Height - Header.Height - Buttons.Height;

            // SET PROGRESS BAR
            ProgressBarStatus.Top = GroupBox.Height - ProgressBarStatus.Height - 35;
            // SET STATUS MESSAGE LABEL
            LabelStatusMessage.Top = ProgressBarStatus.Top - 50;
            LabelStatusMessage.Appearance.BackColor = Color.White;
        }

        #endregion EVENTHANDLERS
        #region PROTECTED METHODS
        /// <summary>
        /// Disposes the presenter together with the designer components, so the presenter must not
        /// be used after the dialog is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            if (this.Presenter != null) {
                this.Presenter.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion PROTECTED METHODS
        #region PRIVATE METHODS
        /// <summary>
        /// The base initialization runs first, then the title is set and the layout is resized from
        /// the current Header, GroupBox and Buttons heights.
        /// </summary>
        public override void Initialize() {
            base.Initialize();

            this.Title = ixleVanCommonStrings.DeleteSavepoints;

            ReSetLayoutProgressBarAndLabelStatus();
        }
        #endregion PRIVATE METHODS
    }
}
