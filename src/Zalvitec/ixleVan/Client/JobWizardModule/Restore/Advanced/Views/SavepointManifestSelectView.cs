/*
 * Runs a restore wizard page where the user enters share credentials, a savepoint manifest path
 * and an optional decryption key, then builds a grid of selected savepoints. Browse opens a share
 * file picker, starts an asynchronous retrieval through the presenter and blocks on a modal status
 * box until a presenter callback closes it. Add fetches the manifest synchronously, checks the
 * key, stores credentials per repository ID and adds the savepoint to the grid unless its manifest
 * ID is already listed. The presenter must be injected before the page is shown, and
 * `_wizardContainer` is only set in ShowView. Presenter validation then enables or disables Next
 * through ValidSettings and InvalidSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Utility.Validation;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using System.Text.RegularExpressions;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Views
{
    /// <summary>
    /// Wizard page view that forwards every decision to its presenter, which calls back through the
    /// internal and public methods below to change controls, show errors or close the status box.
    /// </summary>
    [global::Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
    public class SavepointManifestSelectView : WizardPage
    {
        #region UI Validation Handlers to Prevent Dirty Data

        /// <summary>
        /// Created on first access and reused, pairing the username box with the shared
        /// errorProvider; it must not be read before InitializeComponent has created the text box.
        /// </summary>
        private ValidationControlMap _userNameValidation;

        public ValidationControlMap UserNameValidation
        {
            get
            {
                if (_userNameValidation == null)
                    _userNameValidation = new ValidationControlMap(txtUsername, errorProvider);

                return _userNameValidation;
            }
        }

        /// <summary>
        /// Lazily built map for the password box, sharing the same errorProvider as the other two
        /// maps.
        /// </summary>
        private ValidationControlMap _passwordValidation;

        public ValidationControlMap PasswordValidation
        {
            get
            {
                if (_passwordValidation == null)
                    _passwordValidation = new ValidationControlMap(txtPassword, errorProvider);

                return _passwordValidation;
            }
        }

        /// <summary>
        /// Lazily built map for the manifest path box; errors set through it appear beside the
        /// multiline path field.
        /// </summary>
        private ValidationControlMap _locationValidation;

        public ValidationControlMap LocationValidation
        {
            get
            {
                if (_locationValidation == null)
                    _locationValidation = new ValidationControlMap(txtManifestPath, errorProvider);

                return _locationValidation;
            }
        }

        #endregion

        #region Set Page Description

        /// <summary>
        /// Applied to the accessibility name in the constructor and to the wizard header in
        /// Initialize.
        /// </summary>
        private string MANIFEST_PAGE_TITLE = ixleVanCommonStrings.JobWizardSavepointManifestName;

        private string MANIFEST_PAGE_DESCRIPTION = ixleVanCommonStrings.JobWizardSavepointManifestDescription;

        #endregion

        #region field Constants

        /// <summary>
        /// Column keys passed to SetupColumn in SetupColumn calls, plus the unbound remove column
        /// key and the control name searched for inside the status box.
        /// </summary>
        private const string NameString = "Name";
        private const string OriginalString = "Original";
        private const string StartedString = "Started";
        private const string SpaceSavingTechTypeIDString = "SpaceSavingTechTypeID";
        private const string SavePointLocationString = "SavePointLocation";
        private const string RemoveSavePointString = "RemoveSavePoint";
        private const string ButtonsString = "Buttons";

        #endregion

        // Private member Declarations
        private Wizard _wizardContainer;
        private SavepointManifestSelectView_Presenter _presenter;

        /// <summary>
        /// A single instance is reused for every Browse; its messages are cleared before each
        /// showing, and it is closed from ShowInvalid*, KeyNotRequired or CloseStatusBox.
        /// </summary>
        private readonly StatusBox _statusBox =
            new StatusBox(ixleVanCommonStrings.JobWizardSavepointLoadingFromManifest, 275, 75);

        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;
        private Zalvitec.Windows.Forms.Controls.Grid gridSelected;
        private System.Windows.Forms.Label label1;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.TextBox txtManifestPath;
        private System.Windows.Forms.Label label3;
        private Zalvitec.Windows.Forms.Controls.TextBox txtPassword;
        private System.Windows.Forms.Label label2;
        private Zalvitec.Windows.Forms.Controls.TextBox txtUsername;
        private Zalvitec.Windows.Forms.Controls.Button btnAdd;
        private Zalvitec.Windows.Forms.Controls.Button btnBrowse;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Zalvitec.Windows.Forms.Controls.Button btnClear;
        private Zalvitec.Windows.Forms.Controls.TextBox txtKey;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Shown and closed events from both directions share handlers, so the page resets its
        /// inputs on every entry and commits the model on every exit except Cancel.
        /// </summary>
        public SavepointManifestSelectView()
        {
            InitializeComponent();

            AccessibleName = MANIFEST_PAGE_TITLE;
            AccessibleDescription = MANIFEST_PAGE_DESCRIPTION;

            ShowFromNext += ShowView;

            ShowFromBack += ShowView;

            CloseFromNext += CloseView;

            CloseFromBack += CloseView;
            CloseFromCancel += CloseViewFromCancel;

            //Translatable Labels
            groupBox2.Text = ixleVanCommonStrings.SelectedSavepoints;
            // Designer texts are replaced here with localized strings; the ampersands in the
            // designer text mark access keys.
            label1.Text = ixleVanCommonStrings.AmpUserName;
            groupBox1.Text = ixleVanCommonStrings.BrowseForSavepoints;
            btnClear.Text = ixleVanCommonStrings.Clear;
            txtKey.NullText = ixleVanCommonStrings.KeyToDecryptSavepoint;
            label4.Text = ixleVanCommonStrings.EAmpncryptionPassword;
            btnAdd.Text = ixleVanCommonStrings.Add;
            btnBrowse.Text = ixleVanCommonStrings.BroAmpwse;
            txtManifestPath.NullText = ixleVanCommonStrings.JobWizardSavepointPath;
            label3.Text = ixleVanCommonStrings.AmpManifestPath;
            txtPassword.NullText = ixleVanCommonStrings.JobWizardSavepointPassword;
            label2.Text = ixleVanCommonStrings.AmpPassword;
            txtUsername.NullText = ixleVanCommonStrings.JobWizardSavepointUsername;
        }


        /// <summary>
        /// Cancel skips UpdateModel and only asks the presenter to release its connections.
        /// </summary>
        private void CloseViewFromCancel(object sender, PageEventArgs e)
        {
            _presenter.CleanupIPCConnections();
        }

        /// <summary>
        /// Leaving by Next or Back writes the page state into the presenter's model.
        /// </summary>
        private void CloseView(object sender, PageEventArgs e)
        {
            _presenter.UpdateModel();
        }

        /// <summary>
        /// The sender is stored as the wizard container, so Initialize, DisplayErrorMessage,
        /// ValidSettings and InvalidSettings only work after the page has been shown once.
        /// </summary>
        private void ShowView(object sender, EventArgs e)
        {
            _wizardContainer = sender as Wizard;

            _presenter.InitializeView();

            errorProvider.Clear();

            //Workaround for bug in Infragistics where Multi-select still seems to be allowed
            gridSelected.DisplayLayout.Override.SelectTypeRow = SelectType.Single;

            // Input boxes are emptied on every showing, while the grid keeps its rows.
            txtUsername.Clear();
            txtPassword.Clear();
            txtManifestPath.Clear();
            txtKey.Clear();

            txtUsername.Focus();

            errorProvider.Clear();

            // Validation controls are rebuilt each time the page is shown, after the error icons
            // have been cleared.
            _presenter.ConstructValidationControls();

            // The path box is multiline, so its error icon is pinned to the bottom right corner.
            errorProvider.SetIconAlignment(txtManifestPath, ErrorIconAlignment.BottomRight);
        }

        // This is a trigger to encourage SCSF to create an underlying presenter object if a view is created in the Designer
        // It really just sets the member variable in the ViewPart
        [CreateNew]
        public SavepointManifestSelectView_Presenter Presenter
        {
            // Injected through the CreateNew attribute; the back reference lets the presenter call
            // methods on this view.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #region Event Handlers and Public Methods

        /// <summary>
        /// Raw, untrimmed text is captured before validation; if the presenter rejects the input,
        /// the handler leaves before the button is disabled.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            string username = txtUsername.Text;
            string password = txtPassword.Text;
            string savepointLocation = txtManifestPath.Text;

            bool valid = _presenter.ValidateInput();

            if (!valid)
            {
                return;
            }

            // Disable the Add Button to prevent Duplicate Savepoints
            btnAdd.Enabled = false;

            // Every return inside this try still runs the finally block, which re-enables Add
            // unless IsPhysical has been set.
            try
            {
                // Set the cursor to a WaitCursor as this really is a busy process.
                Cursor.Current = Cursors.WaitCursor;

                SavePointDTO sp;

                //Try to Get the Saveponit Manifest Details
                try
                {
                    // Synchronous fetch using the entered path and credentials; a null result is
                    // treated as an unreadable manifest.
                    sp = _presenter.GetSavePointFromManifestRepository(savepointLocation, username, password);

                    if (sp == null)
                    {
                        ShowInvalidManifest();
                        return;
                    }
                }
                catch (Exception x)
                {
                    // An exception whose message contains the text 2916 is reported as a
                    // credentials problem on both the username and password boxes; any other
                    // exception marks the path box instead.
                    if (x.Message.Contains(2916.ToString()))
                    {
                        ShowInvalidCredentials();
                    }
                    else
                    {
                        ShowInvalidManifest();
                    }
                    return;
                }
                // Clear error flags
                errorProvider.Clear();

                // Check if this manifest is encrypted  and verify that the encryption key is correct
                if (_presenter.ManifestHasKey(sp.ManifestFileDTO))
                {
                    // Only encrypted manifests need the key; a wrong key leaves an error on the
                    // key box and returns without adding anything.
                    if (_presenter.VerifyEncryptionKey(sp.ManifestFileDTO, txtKey.Text))
                    {
                        // Key is correct.) Continue
                        btnAdd.Focus();
                    }
                    else
                    {
                        // Key is incorrect. Inform the user.
                        errorProvider.SetError(txtKey,
                            ixleVanCommonStrings.JobWizardSavepointIsEncryptedError);

                        return;
                    }
                }
                else
                {
                    // Manifest is not encrypted. Ignore the user input in [Encryption Password]
                    txtKey.Clear();
                }

                // If we could, add to repository list. Otherwise, do nothing - user is alerted by status box.
                if (sp != null)
                {
                    // We need to store the filename for the wizard as well.
                    sp.FileName = savepointLocation;
                    // The file name is set first, and credentials are stored under the savepoint's
                    // repository ID before the grid row is added.
                    UpdateRepositoryCredentials(sp);

                    // Add savepoint to the list of available savepoints
                    List<GridSavepoint> list = SelectedSavepoints;
                    // SelectedSavepoints returns the grid's bound list, so this adds to it in
                    // place; a savepoint whose manifest ID is already listed is not added again.
                    AddSavePointToGridList(list, new GridSavepoint(sp));

                    // Rebinding rebuilds the columns and remove buttons, then runs presenter
                    // validation on the full list.
                    SetSelectedData(list);
                    errorProvider.Clear();

                    // If this is a physical DTO, we can only have one. Therefore
                    // we must disable the 'Add' button.
                    if (sp is PhysicalSavePointDTO)
                    {
                        // Within this view, only this handler sets IsPhysical, and it only sets it
                        // to true; from then on the finally block keeps Add disabled.
                        IsPhysical = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures after the fetch are logged; unless the 2916 text is present, the error
                // is shown on the Browse button.
                Logger.Get().WriteError(ex);

                if (ex.Message.Contains(2916.ToString()))
                {
                    ShowInvalidCredentials();
                }
                else
                {
                    errorProvider.SetError(btnBrowse, ixleVanCommonStrings.ErrorManifestRead);
                }
            }
            finally
            {
                // Make sure the cursor is back to the default cursor.
                Cursor.Current = Cursors.Default;

                // The cursor is restored on every path. Add stays disabled only for a physical
                // savepoint, otherwise it is re-enabled and focused.
                if (IsPhysical)
                {
                    btnAdd.Enabled = false;
                }
                else
                {
                    btnAdd.Enabled = true;
                    btnAdd.Focus();
                }
            }
        }


        /// <summary>
        /// Unlike Add, Browse trims the inputs. The current path text is passed to the share dialog
        /// together with the credentials and the manifest filter.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string host = txtManifestPath.Text.Trim();
            string username = txtUsername.Text.Trim();
            string password = txtPassword.Text.Trim();

            // Add is re-enabled, which clears a disable left by ShowMismathcedManifest.
            btnAdd.Enabled = true;

            using (BrowseWindowsShareFilesDialog bffd =
                new BrowseWindowsShareFilesDialog(username, password, host, FileFilter, FileDescription, false))
            {
                bffd.ShowDialog();

                if (bffd.DialogResult == DialogResult.OK)
                {
                    if (bffd.SelectedFiles.Count > 0)
                    {
                        errorProvider.Clear();

                        // Only the first selected file is used: its path is written to the path
                        // box and the presenter starts fetching it in the background.
                        SetLocation(bffd.SelectedFiles[0]);
                        _presenter.AsyncSavepointRetrieval(bffd.SelectedFiles[0], username, password);

                        // Show the status box while waiting for results
                        _statusBox.ClearStatusMessages();

                        // The status box's Buttons control is hidden if it exists, so the user
                        // cannot dismiss the box while the check runs.
                        ControlCollection controls = _statusBox.Controls;
                        System.Windows.Forms.Control[] ca = controls.Find(ButtonsString, false);

                        if (ca.Length > 0)
                        {
                            System.Windows.Forms.Control control = _statusBox.Controls.Find(ButtonsString, false)[0];
                            control.Visible = false;
                        }
                        // A single status line with the connecting animation is shown under an
                        // empty Guid key.
                        _statusBox.UpdateStatusMessage(Guid.Empty,
                                                       Properties.Resources.ConnectingAnimation16x16,
                                                       ixleVanCommonStrings.CheckingManifest,
                                                       null);
                        try
                        {
                            // ShowDialog blocks here until a presenter callback, marshalled onto
                            // the UI thread, closes the box; if showing fails, the box is closed
                            // instead.
                            _statusBox.ShowDialog();
                        }
                        catch (Exception)
                        {
                            _statusBox.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The bound item is read before the row is deleted. Its repository entry is then dropped,
        /// and the remaining list is revalidated so the Next button reflects the removal.
        /// </summary>
        private void gridSelected_ClickCellButton(object sender, CellEventArgs e)
        {
            GridSavepoint gridSvp = e.Cell.Row.ListObject as GridSavepoint;
            e.Cell.Row.Delete();

            if(gridSvp != null && gridSvp.DTO != null)
            {
                _presenter.DeleteRepo(gridSvp.DTO.RepositoryID);
            }
           
            List<GridSavepoint> grid = SelectedSavepoints;
            _presenter.ValidateData(grid);
        }

        #endregion

        #region Private Methods and Parameters

        /// <summary>
        /// The grid's data source is returned if it is a GridSavepoint list; otherwise an empty
        /// list is bound and returned, so callers always change the live data source.
        /// </summary>
        internal List<GridSavepoint> SelectedSavepoints
        {
            get
            {
                List<GridSavepoint> list = gridSelected.DataSource as List<GridSavepoint>;
                if (list == null)
                {
                    gridSelected.DataSource = list = new List<GridSavepoint>();
                }
                return list;
            }
        }
        /// <summary>
        /// A new case-insensitive pattern is built on every read; for example
        /// "Host01.Manifest.metadata" and "host01.manifest.METADATA" both match, but
        /// "Host01.Manifest.metadata.bak" does not because of the end anchor.
        /// </summary>
        private Regex FileFilter
        {
            get { return new Regex(@".*[.]Manifest.metadata$", RegexOptions.IgnoreCase); }
        }
        private string FileDescription
        {
            get { return ".metadata"; }
        }

        /// <summary>
        /// Shared by both credential boxes. Validation is cancelled only when the sender is null,
        /// so focus normally leaves either box and Validated follows.
        /// </summary>
        private void txtPassword_Validating(object sender, CancelEventArgs e)
        {
            if (sender != null)
            {
                e.Cancel = false;
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// With a savepoint, its repository's credentials are updated from the text boxes. With
        /// null, the single selected grid row is updated instead, and only when a selection exists
        /// and both username and password are non-empty.
        /// </summary>
        private void UpdateRepositoryCredentials(SavePointDTO sp)
        {
            if (sp == null)
            {
                if (!(gridSelected.Selected == null || txtUsername.Text.Equals(string.Empty) || txtPassword.Text.Equals(string.Empty)))
                {
                    if (gridSelected.Selected.Rows.Count.Equals(1))
                    {
                        GridSavepoint gridSvp = gridSelected.Selected.Rows[0].ListObject as GridSavepoint;
                        if (gridSvp != null && gridSvp.DTO != null)
                        {
                            _presenter.UpdateRepoCredentials(gridSvp.DTO.RepositoryID, txtUsername.Text, txtPassword.Text, txtKey.Text);
                        }
                    }
                }
            }
            else
            {
                _presenter.UpdateRepoCredentials(sp.RepositoryID, txtUsername.Text, txtPassword.Text, txtKey.Text);
            }
        }

        /// <summary>
        /// After either credential box is validated, edited credentials are pushed to the selected
        /// row's repository.
        /// </summary>
        private void txtPassword_Validated(object sender, EventArgs e)
        {
            UpdateRepositoryCredentials(null);
        }

        /// <summary>
        /// Refills all four inputs from the presenter's stored credentials and the DTO file name,
        /// but only when exactly one row is selected.
        /// </summary>
        private void PopulateFieldsFromClickedRow()
        {
            if (gridSelected.Selected != null)
            {
                if (gridSelected.Selected.Rows.Count.Equals(1))
                {
                    GridSavepoint gridSvp = gridSelected.Selected.Rows[0].ListObject as GridSavepoint;
                    if (gridSvp != null && gridSvp.DTO != null)
                    {
                        string username, password, enc;
                        _presenter.GetRepoCredentials(gridSvp.DTO.RepositoryID, out username, out password, out enc);

                        txtUsername.Text = username;
                        txtPassword.Text = password;
                        txtManifestPath.Text = gridSvp.DTO.FileName;
                        txtKey.Text = enc;
                    }
                }
            }
        }

        /// <summary>
        /// Clear and re-build gridSelected with saved saveponts
        /// </summary>
        /// <param name="list">Savepoints kept</param>
        internal void SetSelectedData(List<GridSavepoint> list)
        {
            // Columns are reconfigured between BeginUpdate and EndUpdate so the grid repaints
            // once, then DataBind applies the list before the unbound button column is added.
            gridSelected.BeginUpdate();

            // reset data
            gridSelected.DataSource = list;

            gridSelected.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            //hide all columns
            gridSelected.HideAllColumnsInAllBands();
            gridSelected.SetupColumn(0, NameString, ixleVanCommonStrings.MachineName, 140, 0);
            gridSelected.SetupColumn(0, OriginalString, ixleVanCommonStrings.SizeMB, 80, 1);
            gridSelected.SetupColumn(0, StartedString, ixleVanCommonStrings.CreatedOn, 130, 2);
            gridSelected.SetupColumn(0, SpaceSavingTechTypeIDString, ixleVanCommonStrings.Type, 70, 3);
            gridSelected.SetupColumn(0, SavePointLocationString, ixleVanCommonStrings.Location, 150, 4);

            gridSelected.EndUpdate();
            gridSelected.DataBind();

            //Add a RemoveSavePoint Column for the Delete Button
            gridSelected.DisplayLayout.Bands[0].Columns.Insert(5, RemoveSavePointString);
            gridSelected.DisplayLayout.Bands[0].Columns[RemoveSavePointString].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            gridSelected.DisplayLayout.Bands[0].Columns[RemoveSavePointString].ButtonDisplayStyle =
                ButtonDisplayStyle.Always;
            gridSelected.DisplayLayout.Bands[0].Columns[RemoveSavePointString].Width = 40;
            gridSelected.DisplayLayout.Bands[0].Columns[RemoveSavePointString].Header.Caption = string.Empty;
            gridSelected.DisplayLayout.Bands[0].Columns[RemoveSavePointString].CellButtonAppearance =
                new Infragistics.Win.Appearance
                    {
                        BackColor = Color.LightCoral,
                        BorderColor = Color.Blue
                    };
            gridSelected.SuppressHeaderContextMenu = true;

            //Change all the RemoveSavePoint cells to read "Remove"
            foreach (UltraGridRow ugRow in gridSelected.Rows)
            {
                ugRow.Cells[RemoveSavePointString].Value = ixleVanCommonStrings.Remove;
            }

            // Ends with validation, so every rebind can change whether Next is enabled.
            _presenter.ValidateData(list);
        }

        /// <summary>
        /// May be called from a worker thread; it re-invokes itself on the UI thread before
        /// touching the text box.
        /// </summary>
        internal void SetLocation(string location)
        {
            if (InvokeRequired)
            {
                Invoke(new SingleArgumentDelegate<string>(SetLocation), new object[] { location });
                return;
            }
            txtManifestPath.Text = location;
        }

        internal void DisplayErrorMessage(string errorText)
        {
            // An empty string hides the shell message; any other text shows it.
            IJobWizardModuleShellView shell = (IJobWizardModuleShellView)_wizardContainer.ParentForm;
            if (shell != null)
            {
                shell.ShowWizardMessage = errorText != string.Empty;
                shell.WizardMessage = errorText;
            }
        }

        /// <summary>
        /// Must run after ShowView has set the wizard container; it sets the header and makes the
        /// key box and its label visible.
        /// </summary>
        internal void Initialize()
        {
            _wizardContainer.PageTitle = MANIFEST_PAGE_TITLE;

            _wizardContainer.PageDescription = MANIFEST_PAGE_DESCRIPTION;

            txtKey.Visible = true;

            label4.Visible = true;
        }

        /// <summary>
        /// The flag is true when an existing entry has the same ManifestFileDTO ID, and the new
        /// savepoint is added only when no match is found; an empty list always receives it.
        /// </summary>
        internal void AddSavePointToGridList(List<GridSavepoint> list, GridSavepoint savePoint)
        {
            // Store Validity of this savepoint. It is false until otherwise determined.
            bool savepointIsValid = false;

            foreach (GridSavepoint gridSavepoint in list)
            {
                if (gridSavepoint.DTO.ManifestFileDTO.ID == savePoint.DTO.ManifestFileDTO.ID)
                {
                    savepointIsValid = true;
                }
            }

            if (!savepointIsValid)
            {
                list.Add(savePoint);
            }
        }

        #endregion

        /// <summary>
        /// Called by presenter validation to block the user from moving past this page.
        /// </summary>
        public void InvalidSettings()
        {
            _wizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            _wizardContainer.NextEnabled = true;
        }

        /// <summary>
        /// Unlike the callbacks below, this does not marshal to the UI thread, so it is only called
        /// from the UI thread.
        /// </summary>
        public void CloseStatusBox()
        {
            _statusBox.Close();
        }

        /// <summary>
        /// Presenter callback for a manifest that needs no key; it closes the status box on the UI
        /// thread.
        /// </summary>
        public void KeyNotRequired()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(KeyNotRequired));
                return;
            }
            _statusBox.Close();
        }

        /// <summary>
        /// Resets all four inputs and error icons and re-enables Add, but leaves IsPhysical and the
        /// grid unchanged.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtKey.Text = string.Empty;
            txtUsername.Text = string.Empty;
            txtPassword.Text = string.Empty;
            txtManifestPath.Text = string.Empty;
            btnAdd.Enabled = true;
            errorProvider.Clear();
        }

        /// <summary>
        /// Closing the status box releases the ShowDialog call in btnBrowse_Click before the
        /// credential errors are set.
        /// </summary>
        public void ShowInvalidCredentials()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(ShowInvalidCredentials));
                return;
            }

            _statusBox.Close();
            errorProvider.SetError(txtPassword, ixleVanCommonStrings.CheckCredentials);
            errorProvider.SetError(txtUsername, ixleVanCommonStrings.CheckCredentials);
        }

        /// <summary>
        /// Closes the status box and flags the path box as an invalid manifest location.
        /// </summary>
        public void ShowInvalidManifest()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(ShowInvalidManifest));
                return;
            }

            _statusBox.Close();
            errorProvider.SetError(txtManifestPath,
                                     ixleVanCommonStrings.InvalidManifestLocation);
        }


        /// <summary>
        /// Picks the error text from the presenter's physical or virtual savepoint state and
        /// disables Add until Browse or Clear re-enables it.
        /// </summary>
        public void ShowMismathcedManifest()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(ShowMismathcedManifest));
                return;
            }
            _statusBox.Close();

            if (_presenter.IsPhysicalSavepoint())
            {
                errorProvider.SetError(txtManifestPath, ixleVanCommonStrings.InvalidPhysicalManifestLocation);
            }
            else
            {
                errorProvider.SetError(txtManifestPath, ixleVanCommonStrings.InvalidVirtualManifestLocation);
            }
            btnAdd.Enabled = false;
        }

        /// <summary>
        /// Public flag read by btnAdd_Click's finally block to decide whether Add stays disabled.
        /// </summary>
        public bool IsPhysical;

        /// <summary>
        /// Any click on the grid reloads the input boxes from the selected row.
        /// </summary>
        private void gridSelected_Click(object sender, EventArgs e)
        {
            PopulateFieldsFromClickedRow();
        }

        /// <summary>
        /// Disposes designer components such as the errorProvider and the grid; the shared status
        /// box is not one of them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout and appearance. The captions set here are overwritten with localized
        /// strings by the constructor, and event handlers for the grid, buttons and credential
        /// boxes are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavepointManifestSelectView));
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.gridSelected = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.btnClear = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.txtKey = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.btnAdd = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.btnBrowse = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.txtManifestPath = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.txtPassword = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.txtUsername = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManifestPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridSelected);
            this.groupBox2.Location = new System.Drawing.Point(0, 254);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(634, 201);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.Text = "Selected Savepoints";
            // 
            // gridSelected
            // 
            this.gridSelected.Anchor = System.Windows.Forms.AnchorStyles.None;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            this.gridSelected.DisplayLayout.Appearance = appearance1;
            this.gridSelected.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridSelected.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSelected.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.Lavender;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance2.BorderColor = System.Drawing.Color.Blue;
            this.gridSelected.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.Lavender;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance3.BorderColor = System.Drawing.Color.Blue;
            this.gridSelected.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridSelected.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridSelected.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridSelected.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridSelected.DisplayLayout.MaxColScrollRegions = 1;
            this.gridSelected.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridSelected.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridSelected.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridSelected.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.gridSelected.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridSelected.DisplayLayout.Override.CellAppearance = appearance6;
            this.gridSelected.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridSelected.DisplayLayout.Override.CellPadding = 0;
            appearance7.BackColor = System.Drawing.Color.White;
            appearance7.BackColor2 = System.Drawing.Color.Lavender;
            appearance7.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance7.BorderColor = System.Drawing.Color.Blue;
            this.gridSelected.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            appearance8.TextHAlignAsString = "Left";
            this.gridSelected.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.gridSelected.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridSelected.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridSelected.DisplayLayout.Override.RowAlternateAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.gridSelected.DisplayLayout.Override.RowAppearance = appearance10;
            this.gridSelected.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridSelected.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.gridSelected.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridSelected.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridSelected.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridSelected.Location = new System.Drawing.Point(6, 19);
            this.gridSelected.Name = "gridSelected";
            this.gridSelected.Size = new System.Drawing.Size(622, 176);
            this.gridSelected.TabIndex = 14;
            this.gridSelected.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridSelected_ClickCellButton);
            this.gridSelected.Click += new System.EventHandler(this.gridSelected_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Username";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Controls.Add(this.txtKey);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.btnBrowse);
            this.groupBox1.Controls.Add(this.txtManifestPath);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtUsername);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(634, 248);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Browse for Savepoint";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(539, 210);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(80, 25);
            this.btnClear.TabIndex = 10;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(125, 172);
            this.txtKey.Name = "txtKey";
            this.txtKey.NullText = "Key to decrypt the savepoint";
            appearance12.ForeColor = System.Drawing.Color.Silver;
            this.txtKey.NullTextAppearance = appearance12;
            this.txtKey.PasswordChar = '*';
            this.txtKey.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtKey.Size = new System.Drawing.Size(418, 21);
            this.txtKey.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 172);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 31);
            this.label4.TabIndex = 7;
            this.label4.Text = "E&ncryption Password";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(453, 210);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 25);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(549, 101);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(72, 25);
            this.btnBrowse.TabIndex = 6;
            this.btnBrowse.Text = "Bro&wse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtManifestPath
            // 
            this.txtManifestPath.Location = new System.Drawing.Point(125, 101);
            this.txtManifestPath.Multiline = true;
            this.txtManifestPath.Name = "txtManifestPath";
            this.txtManifestPath.NullText = "\\\\Server\\Directory path to Savepoint manifest file";
            appearance13.ForeColor = System.Drawing.Color.Silver;
            this.txtManifestPath.NullTextAppearance = appearance13;
            this.txtManifestPath.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtManifestPath.Size = new System.Drawing.Size(418, 56);
            this.txtManifestPath.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 37);
            this.label3.TabIndex = 4;
            this.label3.Text = "&Manifest Path";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(125, 64);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.NullText = "Password to access Savepoint directory";
            appearance14.ForeColor = System.Drawing.Color.Silver;
            this.txtPassword.NullTextAppearance = appearance14;
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtPassword.Size = new System.Drawing.Size(418, 21);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.Validating += new System.ComponentModel.CancelEventHandler(this.txtPassword_Validating);
            this.txtPassword.Validated += new System.EventHandler(this.txtPassword_Validated);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Password";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(125, 28);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.NullText = "Domain\\Username to access Savepoint directory";
            appearance15.ForeColor = System.Drawing.Color.Silver;
            this.txtUsername.NullTextAppearance = appearance15;
            this.txtUsername.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtUsername.Size = new System.Drawing.Size(418, 21);
            this.txtUsername.TabIndex = 1;
            this.txtUsername.Validating += new System.ComponentModel.CancelEventHandler(this.txtPassword_Validating);
            this.txtUsername.Validated += new System.EventHandler(this.txtPassword_Validated);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // SavepointManifestSelectView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "SavepointManifestSelectView";
            this.Size = new System.Drawing.Size(634, 455);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManifestPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
