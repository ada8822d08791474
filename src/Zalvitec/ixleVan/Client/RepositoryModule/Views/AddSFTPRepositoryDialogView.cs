// The SFTP add/edit repository dialog: the first commit holds only its designer base (AddSFTPRepoDesigner); written from
// its presenter (the validator's parameters, AddOrUpdateRepository) and the NFS and NVSD dialogs beside it.
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    [SmartPart]
    public class AddSFTPRepositoryDialogView : AddSFTPRepoDesigner, IAddRepositoryView
    {
        private readonly TableLayoutPanel _table;
        private readonly ErrorProvider _errorProvider = new ErrorProvider();
        private System.Windows.Forms.TextBox tbRepoName;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.TextBox tbHostName;
        private System.Windows.Forms.TextBox tbTargetDirectory;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.TextBox tbTimeout;
        private Zalvitec.ixleVan.Client.RepositoryModule.Controls.EncryptionPasswordControl encryptionPasswordControl;

        public AddSFTPRepositoryDialogView()
        {
            Size = new System.Drawing.Size(410, 517);
            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            GroupBox.Controls.Add(_table);
            tbRepoName = AddRow(RepositoryNameString, ixleVanCommonStrings.AmpRepoName);
            tbDescription = AddRow("Description", ixleVanCommonStrings.AmpDescription);
            tbHostName = AddRow(HostNameString, "HostName");
            tbTargetDirectory = AddRow(TargetDirectoryString, "TargetDirectory");
            tbUserName = AddRow(UserNameString, "UserName");
            tbPassword = AddRow(PasswordString, "Password");
            tbPort = AddRow(PortString, "Port");
            tbTimeout = AddRow(TimeoutString, "Timeout");
            tbPassword.UseSystemPasswordChar = true;
            tbPort.Text = "22";
            tbTimeout.Text = "600";
            encryptionPasswordControl = new Zalvitec.ixleVan.Client.RepositoryModule.Controls.EncryptionPasswordControl { Dock = DockStyle.Top };
            GroupBox.Controls.Add(encryptionPasswordControl);
            encryptionPasswordControl.BringToFront();

            tbRepoName.TextChanged += ValueChanged;
            tbHostName.TextChanged += ValueChanged;
            tbTargetDirectory.TextChanged += ValueChanged;
            tbUserName.TextChanged += ValueChanged;
            tbPassword.TextChanged += ValueChanged;
            tbPort.TextChanged += ValueChanged;
            tbTimeout.TextChanged += ValueChanged;
            buttonOK.DialogResult = DialogResult.None;
            buttonOK.Click += btnAdd_Click;

            Header.Title = ixleVanCommonStrings.SFTP;
            Title = ixleVanCommonStrings.Add + " " + ixleVanCommonStrings.SFTP;
        }

        private System.Windows.Forms.TextBox AddRow(string key, string caption)
        {
            int row = _table.RowCount++;
            _table.Controls.Add(new System.Windows.Forms.Label { Text = caption.Replace("&", string.Empty), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            var textBox = new System.Windows.Forms.TextBox { Dock = DockStyle.Fill };
            _table.Controls.Add(textBox, 1, row);
            _mapValidationParamToControl[key] = textBox;
            return textBox;
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            ValidateParameters();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (ValidateParameters())
            {
                Presenter.AddOrUpdateRepository();
            }
        }

        private static int? ParsePort(string text)
        {
            int port;
            return int.TryParse(text.Trim(), out port) ? port : (int?)null;
        }

        private static short ParseTimeout(string text)
        {
            short timeout;
            return short.TryParse(text.Trim(), out timeout) ? timeout : (short)0;
        }

        #region Implement IAddRepositoryView

        public void Reset()
        {
            if (InvokeRequired)
            {
                Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.EmptyDelegate(Reset));
            }
            else
            {
                DisplayValidationErrors = false;
                _errorProvider.Clear();
                tbRepoName.Text = string.Empty;
                tbDescription.Text = string.Empty;
                tbHostName.Text = string.Empty;
                tbTargetDirectory.Text = string.Empty;
                tbUserName.Text = string.Empty;
                tbPassword.Text = string.Empty;
                tbPort.Text = "22";
                tbTimeout.Text = "600";
                encryptionPasswordControl.Reset();
                DisplayValidationErrors = true;
            }
        }

        public void Update(RepositoryDTO dto)
        {
            if (InvokeRequired)
            {
                Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.SingleArgumentDelegate<RepositoryDTO>(Update), new object[] { dto });
            }
            else
            {
                SFTPRepositoryDTO repo = (SFTPRepositoryDTO)dto;
                tbRepoName.Text = repo.Name;
                tbDescription.Text = repo.Description;
                tbHostName.Text = repo.HostName;
                tbTargetDirectory.Text = repo.TargetDirectory;
                tbUserName.Text = repo.UserName;
                tbPassword.Text = repo.UserPassword;
                tbPort.Text = repo.Port.ToString();
                tbTimeout.Text = repo.Timeout.ToString();
                encryptionPasswordControl.Update(dto);
            }
        }

        public void UpdateControlForEditMode()
        {
            if (InvokeRequired)
            {
                Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.EmptyDelegate(UpdateControlForEditMode));
            }
            else
            {
                buttonOK.Text = ixleVanCommonStrings.AmpUpdate;
                tbHostName.ReadOnly = true;
                tbTargetDirectory.ReadOnly = true;
                Title = Title.Replace(ixleVanCommonStrings.Add, ixleVanCommonStrings.Edit);
                encryptionPasswordControl.AllowChangingEncryption(Presenter.AllowChangingEncryption(Presenter.RepositoryDTO));
            }
        }

        public void SetLocation(string location)
        {
            if (InvokeRequired)
            {
                Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.SingleArgumentDelegate<string>(SetLocation), new object[] { location });
            }
            else
            {
                tbHostName.Text = location;
                ValidateParameters();
            }
        }

        public bool ValidateParameters()
        {
            _errorProvider.Clear();
            bool hasDuplicateRepositoryName = Presenter.CheckForDuplicateRepository(tbRepoName.Text.Trim());
            if (hasDuplicateRepositoryName)
            {
                _errorProvider.SetError(tbRepoName, ixleVanCommonStrings.ValidateDuplicateRepoName);
            }
            ValidationResults results = Presenter.ValidateRepositoryParameters(tbRepoName.Text.Trim(), tbDescription.Text.Trim(), tbHostName.Text.Trim(), tbTargetDirectory.Text.Trim(), tbUserName.Text.Trim(), tbPassword.Text, ParsePort(tbPort.Text), ParseTimeout(tbTimeout.Text), encryptionPasswordControl.EncryptionKey);
            if (!results.IsValid && DisplayValidationErrors)
            {
                foreach (ValidationResult result in results)
                {
                    Control control;
                    if (result.Key != null && _mapValidationParamToControl.TryGetValue(result.Key, out control))
                    {
                        _errorProvider.SetError(control, result.Message);
                    }
                }
            }
            EncryptionKeyValidationResult encryptionValidation = Presenter.ValidateEncryptionKey(encryptionPasswordControl.EncryptionKey, encryptionPasswordControl.ConfirmKey, encryptionPasswordControl.IsEncryptionEnabled);
            if (DisplayValidationErrors)
            {
                encryptionPasswordControl.SetError(encryptionValidation);
            }
            return !hasDuplicateRepositoryName && results.IsValid && encryptionValidation == EncryptionKeyValidationResult.OK;
        }

        #endregion
    }
}
