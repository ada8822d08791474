// The host credentials list (missing in the first commit; its designer base HostCredentialViewDesignerSupport is in
// HostCredentialView.Designer.cs): the ESX hosts HostCredentialPresenter lists, with a check box, their credential and
// licence images, host name, vCenter and status, in a grid; the startup wizard's host page shows it without buttons.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public class HostCredentialView : HostCredentialViewDesignerSupport, IHostCredentialView
    {
        private readonly DataGridView _grid = new DataGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
        private readonly Label _wait = new Label { Dock = DockStyle.Bottom, Height = 20, Visible = false };
        private BindingList<HostCredentialItem> _hosts;

        public HostCredentialView()
        {
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsChecked", Width = 24 });
            _grid.Columns.Add(new DataGridViewImageColumn { DataPropertyName = "HostCredsImage", Width = 24 });
            _grid.Columns.Add(new DataGridViewImageColumn { DataPropertyName = "HostLicenseImage", Width = 24 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "HostName", HeaderText = ixleVanCommonStrings.Host, ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Vc", HeaderText = ixleVanCommonStrings.VirtualCenter, ReadOnly = true, Width = 160 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Status", HeaderText = ixleVanCommonStrings.Status, ReadOnly = true, Width = 200 });
            GroupBox.Controls.Add(_grid);
            GroupBox.Controls.Add(_wait);
        }

        public void Initialize(BindingList<HostCredentialItem> hosts)
        {
            _hosts = hosts;
            _grid.DataSource = hosts;
        }

        public void InitializeForWizard(BindingList<HostCredentialItem> hosts)
        {
            Initialize(hosts);
            Header.Visible = false;
            ShowAddButton(ConnectionTypes.Host);
        }

        // The wizard's list has no OK / Cancel: its one button adds a connection (CredentialPresenterBase.ShowAddDialog).
        private void ShowAddButton(ConnectionTypes type)
        {
            buttonCancel.Visible = false;
            buttonOK.Text = ixleVanCommonStrings.Add;
            buttonOK.DialogResult = DialogResult.None;
            buttonOK.Enabled = true;
            buttonOK.Click -= AddClicked;
            buttonOK.Click += AddClicked;
            buttonOK.Tag = type;
        }

        private void AddClicked(object sender, System.EventArgs e)
        {
            Presenter.ShowAddDialog((ConnectionTypes)buttonOK.Tag);
        }

        public void SortGrid()
        {
            _grid.Sort(_grid.Columns[3], ListSortDirection.Ascending);
        }

        public List<HostCredentialItem> GetSelectedItems()
        {
            _grid.EndEdit();
            return _hosts == null ? new List<HostCredentialItem>() : _hosts.Where(x => x.IsChecked).ToList();
        }

        public void ModifyHostItemStatus(HostCredentialItem itemToModify, HostConnectionDTO dto, string status, AsyncResultArgs state)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => ModifyHostItemStatus(itemToModify, dto, status, state)));
                return;
            }
            itemToModify.Status = status;
            itemToModify.IsError = state != null && (state.ResultState == AsyncResultArgs.ResultStates.Failed || state.ResultState == AsyncResultArgs.ResultStates.Exception);
            if (dto != null && !itemToModify.IsError)
            {
                itemToModify.NodeDTO = dto;
            }
            _grid.Refresh();
        }

        public void SetErrorRowsChecked()
        {
            if (_hosts == null)
            {
                return;
            }
            foreach (HostCredentialItem item in _hosts)
            {
                item.IsChecked = item.IsError;
            }
            _grid.Refresh();
        }

        public void SetCredentialImage()
        {
            _grid.Refresh();
        }

        public void ShowHostsLoadingWaitImage(bool visible, string data)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => ShowHostsLoadingWaitImage(visible, data)));
                return;
            }
            _wait.Text = data;
            _wait.Visible = visible;
        }

        public void UpdateHostImages(HostCredentialItem item)
        {
            if (item != null)
            {
                item.UpdateHostImages(null);
            }
            else if (_hosts != null)
            {
                foreach (HostCredentialItem host in _hosts)
                {
                    host.UpdateHostImages(null);
                }
            }
            _grid.Refresh();
        }

        public void ShowNextButtonEnabled(bool enabled)
        {
            if (buttonOK.DialogResult != DialogResult.None)
            {
                buttonOK.Enabled = enabled;
            }
        }
    }
}
