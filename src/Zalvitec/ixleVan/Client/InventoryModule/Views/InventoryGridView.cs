// The vCenter list (missing in the first commit): the vCenters InventoryGridView_Presenter lists, with a check box,
// name, host count and status, in a grid; the startup wizard's vCenter page shows it without buttons.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public class InventoryGridView : GenericBaseView<InventoryGridView_Presenter, IInventoryGridView>, IInventoryGridView
    {
        private readonly DataGridView _grid = new DataGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
        private BindingList<InventoryVCItem> _items;

        public InventoryGridView()
        {
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Checked", Width = 24 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "VirtualCenterName", HeaderText = ixleVanCommonStrings.VirtualCenter, ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "HostCount", HeaderText = ixleVanCommonStrings.Hosts, ReadOnly = true, Width = 80 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Status", HeaderText = ixleVanCommonStrings.Status, ReadOnly = true, Width = 200 });
            GroupBox.Controls.Add(_grid);
        }

        public void Initialize(BindingList<InventoryVCItem> virtualcenters)
        {
            SetData(virtualcenters);
        }

        public void InitializeForWizard(BindingList<InventoryVCItem> mainlist)
        {
            SetData(mainlist);
            Header.Visible = false;
            // The wizard's list has no OK / Cancel: its one button adds a vCenter (CredentialPresenterBase.ShowAddDialog).
            buttonCancel.Visible = false;
            buttonOK.Text = ixleVanCommonStrings.Add;
            buttonOK.DialogResult = DialogResult.None;
            buttonOK.Click -= AddClicked;
            buttonOK.Click += AddClicked;
        }

        private void AddClicked(object sender, System.EventArgs e)
        {
            Presenter.ShowAddDialog(ConnectionTypes.VirtualCenter);
        }

        public void SetData(BindingList<InventoryVCItem> mainlist)
        {
            _items = mainlist;
            _grid.DataSource = mainlist;
        }

        public void RefreshRows()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(RefreshRows));
                return;
            }
            _grid.Refresh();
        }

        public List<InventoryVCItem> GetSelectedItems()
        {
            _grid.EndEdit();
            return _items == null ? new List<InventoryVCItem>() : _items.Where(x => x.Checked).ToList();
        }

        public void ModifyVCItemStatus(InventoryNodeDTO dto, string status, AsyncResultArgs state)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => ModifyVCItemStatus(dto, status, state)));
                return;
            }
            if (_items == null)
            {
                return;
            }
            foreach (InventoryVCItem item in _items.Where(x => x.NodeDTO != null && dto != null && x.NodeDTO.ConnectionName == dto.ConnectionName))
            {
                item.Status = status;
                item.IsError = state != null && (state.ResultState == AsyncResultArgs.ResultStates.Failed || state.ResultState == AsyncResultArgs.ResultStates.Exception);
            }
            _grid.Refresh();
        }

        public void SyncToolbarButtons()
        {
            if (buttonOK.DialogResult != DialogResult.None)
            {
                buttonOK.Enabled = _items != null && _items.Count > 0;
            }
        }
    }
}
