/*
 * A dialog view for entering or editing the connection settings of an NVSD repository: name,
 * description, host, credentials, target directory, port and timeout. Every field edit calls
 * ValidateParameters, which asks the presenter to check the values and marks bad fields with an
 * error provider. Update fills the fields from a repository DTO and loads free space and dedup
 * ratio behind a wait form. UpdateControlForEditMode then locks the host, directory and port. The
 * view runs either in a form, which saves through buttonOK, or in a wizard page, which shows
 * btnAdd and publishes event-broker topics that move the default role between btnAdd and the
 * wizard's Next button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Interfaces;
using System.Globalization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    [SmartPart]
    public partial class AddNVSDRepositoryDialogView : AddNVSDRepoDesigner, IAddRepositoryView
    {
        #region Constructor

        public AddNVSDRepositoryDialogView()
        {
            InitializeComponent();

            // SetError looks up each validation result key in this map to find the control to
            // mark, so every key the presenter can report needs an entry here.
            _mapValidationParamToControl[RepositoryNameString] = this.tbRepoName;
            _mapValidationParamToControl[HostNameString] = this.tbHostName;
            _mapValidationParamToControl[TargetDirectoryString] = this.cbTargetDirectory;
            _mapValidationParamToControl[UserNameString] = this.tbUserName;
            _mapValidationParamToControl[PasswordString] = this.tbPassword;
            _mapValidationParamToControl[PortString] = this.nudPort;
            _mapValidationParamToControl[TimeoutString] = this.nudTimeOut;
           
            this.buttonOK.DialogResult = DialogResult.None; // the presenter closes the dialog once the repository is added
            // buttonOK shares btnAdd's handler, so the form host and the wizard host run the same
            // validate-then-save path.
            this.buttonOK.Click += new System.EventHandler(this.btnAdd_Click);
            // The name box has its own handler because it also moves the default-button role; the
            // other fields only revalidate through ValueChanged.
            this.tbRepoName.TextChanged += new System.EventHandler(this.tbRepoName_TextChanged);
            this.tbHostName.TextChanged += new EventHandler(ValueChanged);
            this.cbTargetDirectory.TextChanged += new EventHandler(ValueChanged);
            this.tbUserName.TextChanged += new EventHandler(ValueChanged);
            this.tbPassword.TextChanged += new EventHandler(ValueChanged);
            // The encryption key and confirm boxes of the child control trigger validation like
            // the main fields.
            this.encryptionPasswordControl.txtConfirmKey.TextChanged += new EventHandler(ValueChanged);
            this.encryptionPasswordControl.txtEncryptionKey.TextChanged += new EventHandler(ValueChanged);
            // Keeps the encryption text boxes lined up with the name box whenever the table layout
            // moves it.
            this.tbRepoName.LocationChanged+=new EventHandler(tbRepoName_LocationChanged);
            this.nudTimeOut.ValueChanged += new EventHandler(ValueChanged);
            this.nudPort.ValueChanged += new EventHandler(ValueChanged);


            Header.Description = ixleVanCommonStrings.NVSDRepoDescription;
            Header.Title = ixleVanCommonStrings.NVSDRepoTitle;
            this.btnAdd.Text = ixleVanCommonStrings.AmpSave;
            this.lblRepoName.Text = ixleVanCommonStrings.AmpRepoName;
            this.tbRepoName.NullText = ixleVanCommonStrings.IdentifiesTheRepository;
            lblDescription.Text = ixleVanCommonStrings.AmpDescription;
            tbDescription.NullText = ixleVanCommonStrings.OptionalDescription;
            lblHostName.Text = ixleVanCommonStrings.DNSNameOrAmpIP;
            tbHostName.NullText = ixleVanCommonStrings.NVSDRepoLocation;
            lblUserName.Text = ixleVanCommonStrings.AmpAUserName;
            cbTargetDirectory.NullText = ixleVanCommonStrings.NVSDRepoDirectory;
            lblPassword.Text = ixleVanCommonStrings.AmpPassword;
            tbUserName.NullText = ixleVanCommonStrings.NVSDRepoUserName;
            lblTargetDirectory.Text = ixleVanCommonStrings.AmpTargetDirectory;
            tbPassword.NullText = ixleVanCommonStrings.Password;
            lblPort.Text = ixleVanCommonStrings.AmpOPort;
            lblTimeOut.Text = ixleVanCommonStrings.AmpMTimeoutSeconds;
            lblFreeSpace.Text = ixleVanCommonStrings.FreeSpace;
            lblDedupRatio.Text = ixleVanCommonStrings.DedupRatio;

            Title = ixleVanCommonStrings.NVSDRepoAdd;

            // Reset runs last so the view starts with cleared fields and DisplayValidationErrors
            // set back to true.
            this.Reset();
        }

        /// <summary>
        /// Select the tbRepoName automatically
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // Until the view sits inside a form, there is nothing to focus or adjust.
            if (this.ParentForm == null)
                return;
            this.tbRepoName.Select();
            
            // A wizard page offers no buttonOK, so btnAdd becomes the in-page save button. It
            // stays non-default until the name is edited or edit mode is entered.
            if (FindRootParent(this) is Zalvitec.Windows.Forms.Wizard.WizardPage)
            {
                btnAdd.Visible = true;
                this.tbRepoName.Focus();
                this.btnAdd.Text = ixleVanCommonStrings.AmpSave;
                this.btnAdd.NotifyDefault(false);
                this.btnAdd.ShowOutline = false;   
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter clicks buttonOK only in a form and only if it is enabled. In a wizard it
            // clicks btnAdd only if btnAdd is enabled and currently default. Any other key or case
            // goes to the base handling.
            if (keyData == Keys.Return)
            {
                if (FindRootParent(this) is System.Windows.Forms.Form && this.buttonOK.Enabled)
                {
                    this.buttonOK.PerformClick();
                    return true;
                }
                if ((FindRootParent(this) is Zalvitec.Windows.Forms.Wizard.WizardPage) &&
                    (this.btnAdd.Enabled) &&
                    (this.btnAdd.IsDefault))
                {
                    this.btnAdd.PerformClick();
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion Constructor

        #region Implementation of IAddRepositoryView

        // Note: Many of the properties are defined in the designer class

        /// <summary>
        /// Reset the appropriate control
        /// </summary>
        public void Reset()
        {
            // Callers may be on another thread, so the method re-enters itself through Invoke and
            // returns, and the body runs once on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new EmptyDelegate(this.Reset));
                return;
            }

            // The resets below raise TextChanged and thus ValidateParameters. Turning this flag
            // off suppresses the presenter's error markers for the empty fields, but the
            // duplicate-name marker does not check it.
            DisplayValidationErrors = false;
            this.errorProviderNVSDRepositoryDialog.Clear();
            this.tbRepoName.Focus();
            this.tbRepoName.Reset();
            this.tbDescription.Reset();
            this.tbHostName.Reset();
            this.tbPassword.Reset();
            this.cbTargetDirectory.Reset();
            this.tbUserName.Reset();
            // Undoes the port lock that edit mode applies.
            this.nudPort.Enabled = true;
            this.nudTimeOut.Enabled = true;            
            this.tbFreeSpace.Reset();
            this.tbFreeSpace.ReadOnly = true;
            this.tbDedupRatio.Reset();
            this.tbDedupRatio.ReadOnly = true;
            this.encryptionPasswordControl.Reset();
            this.btnAdd.Text = ixleVanCommonStrings.AmpSave;
            DisplayValidationErrors = true;

            // In a wizard, btnAdd gives up the default role and SelectedNext is published, so the
            // wizard's Next button becomes the default again.
            if (FindRootParent(this) is Zalvitec.Windows.Forms.Wizard.WizardPage)
            {
                this.btnAdd.NotifyDefault(false);
                this.btnAdd.ShowOutline = false;
                if (ShowNextSelected != null)
                {
                    ShowNextSelected(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Update control from DTO
        /// </summary>
        /// <param name="dto"></param>
        public void Update(RepositoryDTO dto)
        {
            // The DTO is cast to NVSDRepositoryDTO, so any other repository DTO type throws
            // InvalidCastException. Each Text assignment raises TextChanged and so triggers
            // validation.
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<RepositoryDTO>(this.Update), new object[] { dto });
            }
            else
            {
                // Read in the property values from the data transfer object
                NVSDRepositoryDTO nvsdRepoDto = (NVSDRepositoryDTO)dto;
                this.tbRepoName.Text = dto.Name;
                this.tbDescription.Text = dto.Description;
                this.tbUserName.Text = dto.UserName;
                this.tbPassword.Text = dto.UserPassword;
                this.tbHostName.Text = dto.HostName;
                this.cbTargetDirectory.Text = dto.TargetDirectory;
                this.nudPort.Text = nvsdRepoDto.Port.ToString();
                this.nudTimeOut.Text = nvsdRepoDto.Timeout.ToString(CultureInfo.CurrentCulture);

                this.encryptionPasswordControl.Update(dto);

                // SetFreeSpace and SetDedupRatio check InvokeRequired, so they update the
                // read-only boxes on the UI thread whichever thread runs this delegate.
                WaitForm.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes, () => 
                {
                    SetFreeSpace(this.Presenter.GetFreeSpace(nvsdRepoDto));
                    SetDedupRatio(this.Presenter.GetDedupRatio(nvsdRepoDto));

                });
                
               
            }
        }

        /// <summary>
        /// Marshals to the UI thread if needed, then shows the presenter's free-space text in its
        /// read-only box.
        /// </summary>
        private void SetFreeSpace(string val)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<string>(SetFreeSpace), new object[] { val });
                return;
            }

            this.tbFreeSpace.Text = val;
        }

        /// <summary>
        /// Same marshalling pattern as SetFreeSpace, for the dedup ratio box.
        /// </summary>
        private void SetDedupRatio(string val)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<string>(SetDedupRatio), new object[] { val });
                return;
            }

            this.tbDedupRatio.Text = val;
        }

        /// <summary>
        /// Update control for edit mode
        /// </summary>
        public void UpdateControlForEditMode()
        {
            // Edit mode locks host, directory and port; name, description, credentials and timeout
            // stay editable.
            if (this.InvokeRequired)
            {
                this.Invoke(new EmptyDelegate(this.UpdateControlForEditMode));
            }
            else
            {
                this.buttonOK.Text = ixleVanCommonStrings.AmpUpdate;
                this.btnAdd.Text = ixleVanCommonStrings.AmpUpdate;
                this.tbHostName.ReadOnly = true;
                this.cbTargetDirectory.ReadOnly = true;
                this.nudPort.Enabled = false;
                this.nudTimeOut.Enabled = true;
                // Swaps the localized "Add" word in the title for "Edit"; a title without that
                // word stays unchanged.
                Title = Title.Replace(ixleVanCommonStrings.Add, ixleVanCommonStrings.Edit);
                this.tbRepoName.Focus();
                // Whether the encryption settings may change is decided by the presenter for the
                // DTO being edited.
                encryptionPasswordControl.AllowChangingEncryption(Presenter.AllowChangingEncryption(Presenter.RepositoryDTO));

                // In a wizard, btnAdd becomes the default and UnselectedNext is published, so
                // Enter saves the edit instead of moving to the next page.
                if (FindRootParent(this) is Zalvitec.Windows.Forms.Wizard.WizardPage)
                {
                    this.btnAdd.NotifyDefault(true);
                    this.btnAdd.ShowOutline = true;
                    if (ShowNextUnselected != null)
                    {
                        ShowNextUnselected(this, new EventArgs());
                    }
                    this.tbRepoName.Focus();
                }
            }
        }

        /// <summary>
        /// Sets the directory text and revalidates. The combo's TextChanged also calls
        /// ValueChanged, so validation can run twice.
        /// </summary>
        public void SetLocation(string location)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<string>(this.SetLocation), location);
            }
            else
            {
                this.cbTargetDirectory.Text = location;
                this.ValidateParameters();
            }
        }

        /// <summary>
        /// Returns true only when the trimmed name is not a duplicate and the presenter's
        /// validation passes. All markers are cleared first so stale errors from earlier edits
        /// disappear.
        /// </summary>
        public bool ValidateParameters()
        {
            errorProviderNVSDRepositoryDialog.Clear();
            // The duplicate-name marker is set whatever DisplayValidationErrors holds.
            bool hasDuplicateName = Presenter.CheckForDuplicateRepository(tbRepoName.Text.Trim());
            if (hasDuplicateName)
            {
                errorProviderNVSDRepositoryDialog.SetError(tbRepoName, ixleVanCommonStrings.ValidateDuplicateRepoName);
            }

            string directory = cbTargetDirectory.Text.Trim();
            if (!string.IsNullOrEmpty(directory))
            {
                // A leading slash is added, so "data" becomes "/data". An empty directory is
                // passed on as empty.
                if (directory[0] != '/')
                    directory = string.Format("/{0}", directory);

                directory.TrimEnd('/');
            }

            // Text values are trimmed. Port is cast to int and timeout to short; the timeout's
            // designer maximum of 999 fits in a short.
            ValidationResults results = Presenter.ValidateRepositoryParameters(tbRepoName.Text.Trim(),
                                                                   tbDescription.Text.Trim(),
                                                                   tbHostName.Text.Trim(),
                                                                   tbUserName.Text.Trim(),
                                                                   tbPassword.Text.Trim(),
                                                                   directory,
                                                                   (int)nudPort.Value,
                                                                   (short)nudTimeOut.Value);

            // If not valid, then show the error
            if (!results.IsValid&& DisplayValidationErrors)
            {
                // Markers from the presenter's results appear only while DisplayValidationErrors
                // is true, which Reset turns off while it clears the fields.
                SetError(results);
            }

            return (!hasDuplicateName && results.IsValid);
        }

        /// <summary>
        /// For each result, the message comes from the resource named "AddNVSDValidate" plus the
        /// result key; for a key K that is "AddNVSDValidateK". A missing resource throws
        /// NotImplementedException. If two results map to one control, the later message replaces
        /// the earlier one.
        /// </summary>
        private void SetError(ValidationResults results)
        {
            if (results.IsValid)
                return;

            foreach (ValidationResult result in results)
            {
                string validateString = ixleVanCommonStrings.ResourceManager.GetString(
                    $"AddNVSDValidate{result.Key}", ixleVanCommonStrings.Culture);
                if (validateString == null)
                    throw new NotImplementedException(
                        string.Format(CultureInfo.CurrentCulture, 
                        "Resource '{0} not found.", "Validate" + result.Key));
                errorProviderNVSDRepositoryDialog.SetError(_mapValidationParamToControl[result.Key], validateString);
            }
        }

        #endregion Implementation of IAddRepositoryView

        #region Private Methods

        /// <summary>
        /// Each encryption box gets the name box's size and a left edge of tbRepoName.Left plus
        /// tableLayoutPanel1.Left. With the designer values 39 and 8, that edge is at 47.
        /// </summary>
        private void tbRepoName_LocationChanged(object sender, EventArgs e)
        {
            this.encryptionPasswordControl.txtEncryptionKey.Size = this.tbRepoName.Size;
            this.encryptionPasswordControl.txtEncryptionKey.Left = this.tbRepoName.Left + this.tableLayoutPanel1.Left;
            this.encryptionPasswordControl.txtConfirmKey.Size = this.tbRepoName.Size;
            this.encryptionPasswordControl.txtConfirmKey.Left = this.tbRepoName.Left + this.tableLayoutPanel1.Left;
        }

        /// <summary>
        /// Handled on the UI thread; focus moves to the name box only when the wizard switches to
        /// the NVSD type.
        /// </summary>
        [EventSubscription("RepositoryTypeChangedFromWizard", ThreadOption.UserInterface)]
        public void RepositoryTypeChangedFromWizard(object sender, RepositoryTypeChangedEventArgs e)
        {
            if (e.RepositoryType == RepositoryTypes.NVSD)
                this.tbRepoName.Focus();
        }

        /// <summary>
        /// Nothing is sent unless validation passes. When the license check reports no pro license,
        /// the warning is shown after the add or update request has already been made.
        /// </summary>
        void btnAdd_Click(object sender, EventArgs e)
        {
            if (ValidateParameters())
            {
                // Send the request off to create or edit the repository
                this.Presenter.AddOrUpdateRepository();
                //If standard, show license error message on click of add
                if (!Presenter.RepositoryService.IsLicensePro())
                    MessageBox.Show(ixleVanCommonStrings.RepoTypeNotSuppotedWarning, ixleVanCommonStrings.RepoTypeNotSuppoted,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Any name edit makes the save button the default: btnAdd plus an UnselectedNext notice in
        /// a wizard, buttonOK in a form.
        /// </summary>
        private void tbRepoName_TextChanged(object sender, EventArgs e)
        {
            if ((FindRootParent(this) is Zalvitec.Windows.Forms.Wizard.WizardPage))
            {
                this.btnAdd.NotifyDefault(true);
                this.btnAdd.ShowOutline = true;
                if (ShowNextUnselected != null)
                {
                    ShowNextUnselected(this, new EventArgs());
                }
            }
            else
            {
                this.buttonOK.NotifyDefault(true);
                this.buttonOK.ShowOutline = true;
            }
            // Validation is skipped when the text equals Presenter.Validator.RepositoryName.
            if (tbRepoName.Text != Presenter.Validator.RepositoryName)
            {
                this.ValidateParameters();
            }
        }

        /// <summary>
        /// Before the list opens, the fields are validated and the directory list is reloaded from
        /// the presenter, with a wait cursor shown during the fetch.
        /// </summary>
        private void cbTargetDirectory_BeforeDropDown(object sender, CancelEventArgs e)
        {
            ValidateParameters();
            Cursor = Cursors.WaitCursor;
            List<string> repositories = Presenter.GetRepositories();
            this.cbTargetDirectory.DataSource = repositories;
            Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// Published on the global broker topic when the view's save button takes the default role
        /// away from the wizard's Next button.
        /// </summary>
        [EventPublication("Global::ixleVan/Client/UnselectedNext", PublicationScope.Global)]
        public event EventHandler ShowNextUnselected;
        
        /// <summary>
        /// Published when the view gives the default role back to Next, as Reset does in a wizard.
        /// </summary>
        [EventPublication("Global::ixleVan/Client/SelectedNext", PublicationScope.Global)]
        public event EventHandler ShowNextSelected;
        /// <summary>
        /// Shared handler for field change events: it revalidates all fields, not just the one that
        /// changed.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            ValidateParameters();
        }

        #endregion Private Methods
    }
}
