// The DDBoost add/edit repository dialog: the first commit holds only its designer base (AddDDBoostRepoDesigner); written from
// its presenter (the validator's parameters, AddOrUpdateRepository) and the NFS and NVSD dialogs beside it.
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    [SmartPart]
    public class AddDDBoostRepositoryDialogView : AddDDBoostRepoDesigner, IAddRepositoryView
    {
        private readonly TableLayoutPanel _table;
        private readonly ErrorProvider _errorProvider = new ErrorProvider();
        private System.Windows.Forms.TextBox tbRepoName;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.TextBox tbStorageUnit;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.TextBox tbPassword;

        public AddDDBoostRepositoryDialogView()
        {
            Size = new System.Drawing.Size(410, 517);
            _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            GroupBox.Controls.Add(_table);
            tbRepoName = AddRow(RepositoryNameString, ixleVanCommonStrings.AmpRepoName);
            tbDescription = AddRow("Description", ixleVanCommonStrings.AmpDescription);
            tbServer = AddRow(ServerString, "Server");
            tbStorageUnit = AddRow(StorageUnitString, "StorageUnit");
            tbUserName = AddRow(UserNameString, "UserName");
            tbPassword = AddRow(PasswordString, "Password");
            tbPassword.UseSystemPasswordChar = true;


            tbRepoName.TextChanged += ValueChanged;
            tbServer.TextChanged += ValueChanged;
            tbStorageUnit.TextChanged += ValueChanged;
            tbUserName.TextChanged += ValueChanged;
            tbPassword.TextChanged += ValueChanged;
            buttonOK.DialogResult = DialogResult.None;
            buttonOK.Click += btnAdd_Click;

            Header.Title = ixleVanCommonStrings.DDB;
            Title = ixleVanCommonStrings.Add + " " + ixleVanCommonStrings.DDB;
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
                tbServer.Text = string.Empty;
                tbStorageUnit.Text = string.Empty;
                tbUserName.Text = string.Empty;
                tbPassword.Text = string.Empty;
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
                DDBoostRepositoryDTO repo = (DDBoostRepositoryDTO)dto;
                tbRepoName.Text = repo.Name;
                tbDescription.Text = repo.Description;
                tbServer.Text = repo.HostName;
                tbStorageUnit.Text = repo.StorageUnit;
                tbUserName.Text = repo.UserName;
                tbPassword.Text = repo.UserPassword;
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
                tbServer.ReadOnly = true;
                tbStorageUnit.ReadOnly = true;
                Title = Title.Replace(ixleVanCommonStrings.Add, ixleVanCommonStrings.Edit);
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
                tbServer.Text = location;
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
            ValidationResults results = Presenter.ValidateRepositoryParameters(tbRepoName.Text.Trim(), tbDescription.Text.Trim(), tbServer.Text.Trim(), tbStorageUnit.Text.Trim(), tbUserName.Text.Trim(), tbPassword.Text);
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
            return !hasDuplicateRepositoryName && results.IsValid;
        }

        #endregion
    }
}
