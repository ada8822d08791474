/*
 * A form view that gathers the details of a Network File Share repository: name, description,
 * host, export directory, target directory and an encryption key. It hands duplicate checks,
 * validation and saving to its Presenter. Edits to every field except the description rerun
 * ValidateParameters, which places error icons through an ErrorProvider. The view works either as
 * a dialog, using buttonOK, or inside a wizard page, where OnParentChanged shows btnAdd and the
 * global ShowNextSelected and ShowNextUnselected events are raised. Public view methods re-enter
 * themselves on the UI thread through Invoke before they touch any control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Interfaces;
using System.Globalization;

using Infragistics.Win.UltraWinEditors;
namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    [SmartPart]
    public class AddNFSRepositoryDialogView : AddNFSRepoDesigner, IAddRepositoryView
    {
        /// <summary>
        /// Shows the next unselected view.
        /// </summary>
        [EventPublication("Global::ixleVan/Client/UnselectedNext", PublicationScope.Global)]
        public event EventHandler ShowNextUnselected;
        /// <summary>
        /// Shows the next selected view.
        /// </summary>
        [EventPublication("Global::ixleVan/Client/SelectedNext", PublicationScope.Global)]
        public event EventHandler ShowNextSelected;
        /// <summary>
        /// Initializes a new instance of the <see cref="AddNFSRepositoryDialogView"/> class.
        /// </summary>
        public AddNFSRepositoryDialogView()
        {
            // InitializeComponent has to run first, because the map entries and event hookups
            // below use controls that it creates.
            InitializeComponent();
            // SetError looks up each validation result key in this map to find which text box
            // should carry the error icon.
            _mapValidationParamToControl[RepositoryNameString] = tbRepoName;
            _mapValidationParamToControl[HostNameString] = tbHostName;
            _mapValidationParamToControl[ExportDirectoryString] = tbExportDirectory;
            _mapValidationParamToControl[TargetDirectoryString] = tbTargetDirectory;

            buttonOK.DialogResult = DialogResult.None; // the presenter closes the dialog once the repository is added
            // In dialog mode the OK button follows the same validate-then-save path that btnAdd
            // follows in a wizard.
            buttonOK.Click += btnAdd_Click;
            tbRepoName.TextChanged += tbRepoName_TextChanged;
            tbHostName.TextChanged += ValueChanged;
            tbTargetDirectory.TextChanged += ValueChanged;
            tbExportDirectory.TextChanged += ValueChanged;
            // Both key boxes revalidate, so a mismatch error appears or clears as the user types
            // in either box.
            encryptionPasswordControl.txtConfirmKey.TextChanged += ValueChanged;
            encryptionPasswordControl.txtEncryptionKey.TextChanged += ValueChanged;
            tbRepoName.LocationChanged += tbRepoName_LocationChanged;

            //need to set strings here for language support
            Header.Description = ixleVanCommonStrings.NFSRepoDescription;
            Header.Title = ixleVanCommonStrings.NFSRepoTitle;

            btnAdd.Text = ixleVanCommonStrings.AmpSave;

            lblRepoName.Text = ixleVanCommonStrings.AmpRepoName;
            tbRepoName.NullText = ixleVanCommonStrings.IdentifiesTheRepository;

            lblDescription.Text = ixleVanCommonStrings.AmpDescription;
            tbDescription.NullText = ixleVanCommonStrings.OptionalDescription;

            lblHostName.Text = ixleVanCommonStrings.DNSNameOrAmpIP;
            tbHostName.NullText = ixleVanCommonStrings.NFSRepoLocation;

            lblExportDirectory.Text = ixleVanCommonStrings.AmpExportDirectory;
            tbExportDirectory.NullText = ixleVanCommonStrings.NFSRepoDirectory;

            lblTargetDirectory.Text = ixleVanCommonStrings.AmpTargetDirectory;
            tbTargetDirectory.NullText = ixleVanCommonStrings.NFSRepoMountpointDirectory;

            this.Title = ixleVanCommonStrings.NFSRepoAdd;
        }
        /// <summary>
        /// The key boxes live in encryptionPasswordControl, outside tableLayoutPanel1, so the
        /// table's Left is added to line them up with the name box. The group box then grows to the
        /// table's bottom plus 3 px: for Top 11 and Height 161 that gives 175.
        /// </summary>
        private void tbRepoName_LocationChanged(object sender, EventArgs e)
        {
            encryptionPasswordControl.txtEncryptionKey.Size = tbRepoName.Size;
            encryptionPasswordControl.txtEncryptionKey.Left = tbRepoName.Left + tableLayoutPanel1.Left;
            encryptionPasswordControl.txtConfirmKey.Size = tbRepoName.Size;
            encryptionPasswordControl.txtConfirmKey.Left = tbRepoName.Left + tableLayoutPanel1.Left;
            grpBoxMainNFS.Height = tableLayoutPanel1.Height + tableLayoutPanel1.Top + 3;
        }
        /// <summary>
        /// This shared TextChanged handler ignores the boolean result; it only refreshes the error
        /// icons.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            this.ValidateParameters();
        }
        /// <summary>
        /// The Presenter is disposed together with the view's components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (Presenter != null)
                {
                    Presenter.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// ParentForm is null while the view is detached, so layout waits until it is hosted. In a
        /// wizard, btnAdd is pinned 10 px from the bottom-right corner: a width of 410 with a 75 px
        /// button gives Left 325, and a height of 380 with a 26 px button gives Top 344.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (ParentForm == null)
                return;
            tbRepoName.Select();
            if (FindRootParent(this) is Windows.Forms.Wizard.WizardPage)
            {
                tbRepoName.Focus();
                btnAdd.Visible = true;
                btnAdd.Left = this.Width - btnAdd.Width - 10;
                btnAdd.Top = this.Height - btnAdd.Height - 10;
            }
        }

        #region Implement IAddRepositoryView
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            if (InvokeRequired)
            {
                // Invoke blocks until Reset has run again on the UI thread.
                this.Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.EmptyDelegate(Reset));
            }
            else
            {
                // Clearing the text boxes fires TextChanged and so ValidateParameters. The flag
                // hides parameter and encryption errors during that time, but the duplicate-name
                // check is not gated by it.
                DisplayValidationErrors = false;
                errorProviderNFSRepositoryDialog.Clear();

                tbRepoName.Reset();
                tbDescription.Reset();
                tbHostName.Reset();
                tbTargetDirectory.Reset();
                tbExportDirectory.Reset();
                encryptionPasswordControl.Reset();
                btnAdd.Text = ixleVanCommonStrings.AmpSave;
                DisplayValidationErrors = true;

                // After a reset inside a wizard, btnAdd stops being the default button, so Enter
                // no longer triggers it in ProcessCmdKey.
                if (FindRootParent(this) is Windows.Forms.Wizard.WizardPage)
                {
                    btnAdd.NotifyDefault(false);
                    btnAdd.ShowOutline = false;
                    if (ShowNextSelected != null)
                    {
                        ShowNextSelected(this, new EventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException for any DTO that is not an NFSRepositoryDTO. The
        /// name and export directory come from the NFS type; the other fields come from the base
        /// DTO.
        /// </summary>
        public void Update(RepositoryDTO dto)
        {
            if (InvokeRequired)
            {
                this.Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.SingleArgumentDelegate<RepositoryDTO>(Update), new object[] { dto });
            }
            else
            {
                NFSRepositoryDTO repo = (NFSRepositoryDTO)dto;
                tbRepoName.Text = repo.Name;
                tbDescription.Text = dto.Description;
                tbHostName.Text = dto.HostName;
                tbExportDirectory.Text = repo.ExportDirectory;
                tbTargetDirectory.Text = dto.TargetDirectory;
                encryptionPasswordControl.Update(dto);
                encryptionPasswordControl.Update(dto);
            }
        }
        /// <summary>
        /// Edit mode locks the host and both directories, so only the name, description and
        /// encryption settings can change.
        /// </summary>
        public void UpdateControlForEditMode()
        {
            if (InvokeRequired)
            {
                this.Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.EmptyDelegate(UpdateControlForEditMode));
            }
            else
            {
                buttonOK.Text = ixleVanCommonStrings.AmpUpdate;
                btnAdd.Text = ixleVanCommonStrings.AmpUpdate;

                this.tbHostName.ReadOnly = true;
                this.tbTargetDirectory.ReadOnly = true;
                this.tbExportDirectory.ReadOnly = true;
                // Replace swaps every occurrence of the localized Add text in the title for the
                // Edit text.
                this.Title = this.Title.Replace(ixleVanCommonStrings.Add, ixleVanCommonStrings.Edit);
                // The Presenter decides, from its current RepositoryDTO, whether the encryption
                // settings may still be changed.
                encryptionPasswordControl.AllowChangingEncryption(this.Presenter.AllowChangingEncryption(this.Presenter.RepositoryDTO));

                if (FindRootParent(this) is Windows.Forms.Wizard.WizardPage)
                {
                    btnAdd.NotifyDefault(true);
                    btnAdd.ShowOutline = true;
                    if (ShowNextUnselected != null)
                    {
                        ShowNextUnselected(this, new EventArgs());
                    }
                }
            }
        }

        public void SetLocation(string location)
        {
            if (InvokeRequired)
            {
                this.Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.SingleArgumentDelegate<string>(SetLocation), new object[] { location });
            }
            else
            {
                // The host is set from outside and then validated straight away, so any error on
                // it is refreshed.
                this.tbHostName.Text = location;
                ValidateParameters();
            }
        }

        /// <summary>
        /// All three checks always run, so every problem is shown at once. The method returns true
        /// only when the name is not a duplicate, the parameter results are valid and the key check
        /// returns OK. Text values are trimmed before they are checked.
        /// </summary>
        public bool ValidateParameters()
        {
            // Old icons are cleared first, so a field that has become valid loses its error.
            errorProviderNFSRepositoryDialog.Clear();

            bool hasDuplicateRepositoryName = this.Presenter.CheckForDuplicateRepository(tbRepoName.Text.Trim());
            if (hasDuplicateRepositoryName)
            {
                errorProviderNFSRepositoryDialog.SetError(this.tbRepoName, ixleVanCommonStrings.ValidateDuplicateRepoName);
            }

            ValidationResults results = this.Presenter.ValidateRepositoryParameters(tbRepoName.Text.Trim(), tbDescription.Text.Trim(), tbHostName.Text.Trim(), tbTargetDirectory.Text.Trim(), tbExportDirectory.Text.Trim(), encryptionPasswordControl.txtEncryptionKey.Text.Trim());
            if (!results.IsValid && DisplayValidationErrors)
            {
                SetError(results);
            }
            EncryptionKeyValidationResult encryptionValidation = this.Presenter.ValidateEncryptionKey(encryptionPasswordControl.EncryptionKey, encryptionPasswordControl.ConfirmKey, encryptionPasswordControl.IsEncryptionEnabled);
            if (DisplayValidationErrors)
            {
                encryptionPasswordControl.SetError(encryptionValidation);
            }
            return hasDuplicateRepositoryName == false && results.IsValid && encryptionValidation == EncryptionKeyValidationResult.OK;
        }
        /// <summary>
        /// Each result key is turned into a resource name: a key such as HostName looks up
        /// AddNFSValidateHostName in the current culture. If no such resource exists,
        /// NotImplementedException is thrown instead of showing an empty message.
        /// </summary>
        private void SetError(ValidationResults results)
        {
            if (results.IsValid)
            {
                return;
            }
            foreach (ValidationResult result in results)
            {
                string controlResourceName = string.Format("AddNFSValidate{0}", result.Key);

                string errorMessage = ixleVanCommonStrings.ResourceManager.GetString(controlResourceName, ixleVanCommonStrings.Culture);
                if (errorMessage == null)
                {
                    throw new NotImplementedException(string.Format(CultureInfo.CurrentCulture, "Resource '{0} not found.", "Validate" + result.Key));
                }

                errorProviderNFSRepositoryDialog.SetError(_mapValidationParamToControl[result.Key], errorMessage);
            }
        }

        /// <summary>
        /// Delivered on the UI thread. It focuses the name box only when the wizard switches to the
        /// NFS type.
        /// </summary>
        [EventSubscription("RepositoryTypeChangedFromWizard", ThreadOption.UserInterface)]
        public void RepositoryTypeChangedFromWizard(object sender, RepositoryTypeChangedEventArgs e)
        {
            if (e.RepositoryType == RepositoryTypes.NFS)
            {
                tbRepoName.Focus();
            }
        }

        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Invalid input leaves the view open with its error icons shown; AddOrUpdateRepository
            // is never called.
            if (ValidateParameters())
            {
                this.Presenter.AddOrUpdateRepository();
            }
        }
        /// <summary>
        /// In a plain form, Enter clicks buttonOK if it is enabled. In a wizard, Enter clicks
        /// btnAdd only if it is enabled and currently the default, which a name edit or edit mode
        /// sets and Reset clears. Returning true consumes the key; any other case goes to the base
        /// handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                if (FindRootParent(this) is Form && buttonOK.Enabled)
                {
                    buttonOK.PerformClick();
                    return true;
                }
                if (FindRootParent(this) is Windows.Forms.Wizard.WizardPage && btnAdd.Enabled && btnAdd.IsDefault)
                {
                    btnAdd.PerformClick();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Typing a name makes the active button the default and outlined, and in a wizard it also
        /// raises ShowNextUnselected.
        /// </summary>
        private void tbRepoName_TextChanged(object sender, EventArgs e)
        {
            if (FindRootParent(this) is Windows.Forms.Wizard.WizardPage)
            {
                btnAdd.NotifyDefault(true);
                btnAdd.ShowOutline = true;
                if (ShowNextUnselected != null)
                {
                    ShowNextUnselected(this, new EventArgs());
                }
            }
            else
            {
                buttonOK.NotifyDefault(true);
                buttonOK.ShowOutline = true;
            }
            this.ValidateParameters();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// It is set to never blink; Reset and every validation pass clear it.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProviderNFSRepositoryDialog;
        /// <summary>
        /// Hidden by the designer and shown only when the view is hosted in a wizard page.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.Button btnAdd;
        private Zalvitec.Windows.Forms.Controls.Panel panel2;
        private Zalvitec.ixleVan.Client.RepositoryModule.Controls.EncryptionPasswordControl encryptionPasswordControl;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxMainNFS;
        private Zalvitec.Windows.Forms.Controls.TextBox tbDescription;
        private Zalvitec.Windows.Forms.Controls.Label lblDescription;
        private Zalvitec.Windows.Forms.Controls.TextBox tbRepoName;
        private Zalvitec.Windows.Forms.Controls.Label lblRepoName;
        private Zalvitec.Windows.Forms.Controls.TextBox tbHostName;
        private Zalvitec.Windows.Forms.Controls.Label lblHostName;
        private Zalvitec.Windows.Forms.Controls.TextBox tbTargetDirectory;
        private Zalvitec.Windows.Forms.Controls.Label lblTargetDirectory;
        private Zalvitec.Windows.Forms.Controls.TextBox tbExportDirectory;
        private Zalvitec.Windows.Forms.Controls.Label lblExportDirectory;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// The labels sit in column 0 and the text boxes in column 1 across five rows. The
        /// description row takes twice the percentage height of each other row because it is
        /// multiline.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNFSRepositoryDialogView));
            this.errorProviderNFSRepositoryDialog = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnAdd = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.panel2 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.encryptionPasswordControl = new Zalvitec.ixleVan.Client.RepositoryModule.Controls.EncryptionPasswordControl();
            this.grpBoxMainNFS = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbRepoName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblRepoName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbHostName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblHostName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbExportDirectory = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblExportDirectory = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbTargetDirectory = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblTargetDirectory = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderNFSRepositoryDialog)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxMainNFS)).BeginInit();
            this.grpBoxMainNFS.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbRepoName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHostName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbExportDirectory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTargetDirectory)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.panel2);
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GroupBox.Size = new System.Drawing.Size(410, 268);
            // 
            // Header
            // 
            this.Header.Description = "Provide Network File Share details for the repository.";
            this.Header.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Header.Padding = new System.Windows.Forms.Padding(8, 5, 4, 3);
            this.Header.Size = new System.Drawing.Size(410, 64);
            this.Header.TabIndex = 0;
            this.Header.Title = "Network File Share Repository Details";
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 332);
            this.Buttons.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Buttons.Size = new System.Drawing.Size(410, 48);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(26, 10);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonOK.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(107, 10);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonCancel.TabIndex = 1;
            // 
            // errorProviderNFSRepositoryDialog
            // 
            this.errorProviderNFSRepositoryDialog.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderNFSRepositoryDialog.ContainerControl = this;
            this.errorProviderNFSRepositoryDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProviderNFSRepositoryDialog.Icon")));
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(1193, 886);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 26);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "&Save";
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.AutoSize = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.encryptionPasswordControl);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Controls.Add(this.grpBoxMainNFS);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(408, 267);
            this.panel2.TabIndex = 10;
            // 
            // encryptionPasswordControl
            // 
            this.encryptionPasswordControl.ConfirmKey = "";
            this.encryptionPasswordControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.encryptionPasswordControl.EncryptionKey = "";
            this.encryptionPasswordControl.IsEncryptionEnabled = false;
            this.encryptionPasswordControl.Location = new System.Drawing.Point(0, 185);
            this.encryptionPasswordControl.Name = "encryptionPasswordControl";
            this.encryptionPasswordControl.Size = new System.Drawing.Size(408, 70);
            this.encryptionPasswordControl.TabIndex = 1;
            // 
            // grpBoxMainNFS
            // 
            this.grpBoxMainNFS.Controls.Add(this.tableLayoutPanel1);
            this.grpBoxMainNFS.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpBoxMainNFS.Location = new System.Drawing.Point(0, 0);
            this.grpBoxMainNFS.Name = "grpBoxMainNFS";
            this.grpBoxMainNFS.Size = new System.Drawing.Size(408, 185);
            this.grpBoxMainNFS.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tbRepoName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblRepoName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbHostName, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblHostName, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbDescription, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbExportDirectory, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblExportDirectory, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbTargetDirectory, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTargetDirectory, 0, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(26, 11);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.22222F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(369, 161);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // tbRepoName
            // 
            this.tbRepoName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.White;
            this.tbRepoName.Appearance = appearance1;
            this.tbRepoName.BackColor = System.Drawing.Color.White;
            this.tbRepoName.Location = new System.Drawing.Point(70, 3);
            this.tbRepoName.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbRepoName.Name = "tbRepoName";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.tbRepoName.NullTextAppearance = appearance2;
            this.tbRepoName.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.tbRepoName.Size = new System.Drawing.Size(279, 21);
            this.tbRepoName.TabIndex = 0;
            // 
            // lblRepoName
            // 
            this.lblRepoName.AutoSize = true;
            this.lblRepoName.Location = new System.Drawing.Point(3, 3);
            this.lblRepoName.Name = "lblRepoName";
            this.lblRepoName.Size = new System.Drawing.Size(0, 0);
            this.lblRepoName.TabIndex = 1;
            // 
            // tbHostName
            // 
            this.tbHostName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHostName.Location = new System.Drawing.Point(70, 82);
            this.tbHostName.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbHostName.Name = "tbHostName";
            appearance3.ForeColor = System.Drawing.Color.Silver;
            this.tbHostName.NullTextAppearance = appearance3;
            this.tbHostName.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.tbHostName.Size = new System.Drawing.Size(279, 21);
            this.tbHostName.TabIndex = 2;
            // 
            // lblHostName
            // 
            this.lblHostName.AutoSize = true;
            this.lblHostName.Location = new System.Drawing.Point(3, 82);
            this.lblHostName.Name = "lblHostName";
            this.lblHostName.Size = new System.Drawing.Size(0, 0);
            this.lblHostName.TabIndex = 3;
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.BackColor = System.Drawing.Color.White;
            this.tbDescription.Appearance = appearance4;
            this.tbDescription.BackColor = System.Drawing.Color.White;
            this.tbDescription.Location = new System.Drawing.Point(70, 29);
            this.tbDescription.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            appearance5.ForeColor = System.Drawing.Color.Silver;
            this.tbDescription.NullTextAppearance = appearance5;
            this.tbDescription.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.tbDescription.Size = new System.Drawing.Size(279, 47);
            this.tbDescription.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(3, 29);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(61, 14);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description";
            // 
            // tbExportDirectory
            // 
            this.tbExportDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbExportDirectory.Location = new System.Drawing.Point(70, 108);
            this.tbExportDirectory.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbExportDirectory.Name = "tbExportDirectory";
            appearance6.ForeColor = System.Drawing.Color.Silver;
            this.tbExportDirectory.NullTextAppearance = appearance6;
            this.tbExportDirectory.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.tbExportDirectory.Size = new System.Drawing.Size(279, 21);
            this.tbExportDirectory.TabIndex = 3;
            // 
            // lblExportDirectory
            // 
            this.lblExportDirectory.AutoSize = true;
            this.lblExportDirectory.Location = new System.Drawing.Point(3, 108);
            this.lblExportDirectory.Name = "lblExportDirectory";
            this.lblExportDirectory.Size = new System.Drawing.Size(0, 0);
            this.lblExportDirectory.TabIndex = 6;
            // 
            // tbTargetDirectory
            // 
            this.tbTargetDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTargetDirectory.Location = new System.Drawing.Point(70, 134);
            this.tbTargetDirectory.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbTargetDirectory.Name = "tbTargetDirectory";
            appearance7.ForeColor = System.Drawing.Color.Silver;
            this.tbTargetDirectory.NullTextAppearance = appearance7;
            this.tbTargetDirectory.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.tbTargetDirectory.Size = new System.Drawing.Size(279, 21);
            this.tbTargetDirectory.TabIndex = 4;
            // 
            // lblTargetDirectory
            // 
            this.lblTargetDirectory.AutoSize = true;
            this.lblTargetDirectory.Location = new System.Drawing.Point(3, 134);
            this.lblTargetDirectory.Name = "lblTargetDirectory";
            this.lblTargetDirectory.Size = new System.Drawing.Size(0, 0);
            this.lblTargetDirectory.TabIndex = 5;
            // 
            // AddNFSRepositoryDialogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.DoubleBuffered = true;
            this.FormIcon = ((System.Drawing.Icon)(resources.GetObject("$this.FormIcon")));
            this.Name = "AddNFSRepositoryDialogView";
            this.Size = new System.Drawing.Size(410, 380);
            this.Title = "Add Network File Share Repository";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderNFSRepositoryDialog)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxMainNFS)).EndInit();
            this.grpBoxMainNFS.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbRepoName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHostName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbExportDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTargetDirectory)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
