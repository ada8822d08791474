/*
 * Shows the preseed candidate virtual machines in a grid sorted by name and exposes the chosen
 * one's node through VirtualMachineNodeDTO. OK stores the selected row's node only after the user
 * answers Yes to a warning. The No Preseed button clears the selection, reuses the OK handler and
 * closes with OK, leaving the property as it was.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Views
{
    public partial class ReplPreseedView : Windows.Forms.Dialogs.MessageDialogBox
    {
        internal ReplPreseedView(List<ReplPreseedListItem> virtualMachineList)
        {
            InitializeComponent();

            Header.Title = ixleVanCommonStrings.ReplicationPreseedDialogTitle;
            Header.Description = ixleVanCommonStrings.ReplicationPreseedDialogDesc;
            Text = ixleVanCommonStrings.ReplicationWizard;

            // Batching the data source and layout changes means the grid is not redrawn between
            // them.
            virtualMachineGrid.BeginUpdate();
            virtualMachineGrid.DataSource = virtualMachineList;
            virtualMachineGrid.ApplyColumnHeaders(typeof(ReplPreseedListItem));
            virtualMachineGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            // The key must match a column produced by binding ReplPreseedListItem.
            virtualMachineGrid.DisplayLayout.Bands[0].Columns["VirtualMachineName"].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;
            virtualMachineGrid.EndUpdate();
            virtualMachineGrid.DataBind();

            virtualMachineGrid.SetupColumn("VirtualMachineName", ixleVanCommonStrings.VirtualMachineName);

            groupBox1.Text = ixleVanCommonStrings.ReplicationPreseedVM_grpTitle;
            buttonClear.Text = ixleVanCommonStrings.ReplicationPreseedVM_btnClear;
            buttonOK.Text = ixleVanCommonStrings.OK;
            buttonCancel.Text = ixleVanCommonStrings.Cancel;
        }

        public VirtualMachineNodeDTO VirtualMachineNodeDTO { get; private set; }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (CustomerCertifiedVm())
            {
                // The grid allows a single selected row, so only row 0 can be chosen; its bound
                // item supplies the node.
                VirtualMachineNodeDTO = virtualMachineGrid.Selected.Rows.Count > 0 ? ((ReplPreseedListItem)virtualMachineGrid.Selected.Rows[0].ListObject).VirtualMachineNodeDTO : null;
            }
        }

        private bool CustomerCertifiedVm()
        {
            // Starting at None means that with no row selected the check fails without prompting.
            DialogResult dr = DialogResult.None;

            if (virtualMachineGrid.Selected.Rows.Count > 0)
            {
                dr = MessageBox.Show(ixleVanCommonStrings.CustomerCertifiedVm, ixleVanCommonStrings.ReplicationWizard, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }

            // Any answer but Yes rejects, including None from an empty selection.
            if (dr != DialogResult.Yes)
            {
                return false;
            }

            return true;
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // With no selection the OK handler neither prompts nor takes a machine.
            virtualMachineGrid.Selected.Rows.Clear();
            buttonOK_Click(sender, e);

            // Reports OK so that choosing no preseed counts as an accepted result.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
