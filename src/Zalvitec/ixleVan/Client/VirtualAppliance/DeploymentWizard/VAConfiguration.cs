// The appliance's deployment options (missing in the first commit), shown by VADConfigurationPresenter beside the
// appliance's properties: CPUs, memory, a scratch disk for replication and its size, use for Linux file-level restore,
// DHCP or a static address, the appliance's root password, the datastore and network of the host it goes to (a datastore chosen is published as
// DatastoreChangedEvent, which lets the wizard go on). The controls edit the VADeploymentDTO that InitializeFromWorkItem hands in.
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    [SmartPart]
    public class VAConfiguration : UserControl
    {
        private readonly NumericUpDown _cpu = new NumericUpDown { Minimum = 1, Maximum = 8 };
        private readonly NumericUpDown _memory = new NumericUpDown { Minimum = 256, Maximum = 4096, Increment = 256 };
        private readonly CheckBox _replication = new CheckBox { AutoSize = true, Text = ixleVanCommonStrings.VADScratchDiskForReplication };
        private readonly NumericUpDown _scratchSize = new NumericUpDown { Minimum = 1, Maximum = 2048 };
        private readonly CheckBox _flr = new CheckBox { AutoSize = true, Text = ixleVanCommonStrings.VADUseVAForLFLR };
        private readonly RadioButton _dhcp = new RadioButton { AutoSize = true, Text = ixleVanCommonStrings.VADUseDHCP };
        private readonly RadioButton _static = new RadioButton { AutoSize = true, Text = ixleVanCommonStrings.VADUseStaticIP };
        private readonly ComboBox _datastore = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 200 };
        private readonly ComboBox _network = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 200 };
        private readonly TextBox _password = new TextBox { PasswordChar = '*', Width = 200 };
        private VADeploymentDTO _dto;

        [EventPublication("Global::ixleVan//Client//DatastoreChangedEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> DatastoreChanged;

        public VAConfiguration()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            table.Controls.Add(new Label { Text = ixleVanCommonStrings.VADCPUAllocation, AutoSize = true }, 0, 0);
            table.Controls.Add(_cpu, 1, 0);
            table.Controls.Add(new Label { Text = ixleVanCommonStrings.VADMemory, AutoSize = true }, 0, 1);
            table.Controls.Add(_memory, 1, 1);
            table.Controls.Add(_replication, 0, 2);
            table.Controls.Add(_scratchSize, 1, 2);
            table.Controls.Add(_flr, 0, 3);
            table.SetColumnSpan(_flr, 2);
            table.Controls.Add(_dhcp, 0, 4);
            table.Controls.Add(_static, 1, 4);
            table.Controls.Add(new Label { Text = ixleVanCommonStrings.VADVADatastore, AutoSize = true }, 0, 5);
            table.Controls.Add(_datastore, 1, 5);
            table.Controls.Add(new Label { Text = ixleVanCommonStrings.VADAssignNetwork, AutoSize = true }, 0, 6);
            table.Controls.Add(_network, 1, 6);
            table.Controls.Add(new Label { Text = ixleVanCommonStrings.RootPassword, AutoSize = true }, 0, 7);
            table.Controls.Add(_password, 1, 7);
            Controls.Add(table);

            _cpu.ValueChanged += (s, e) => { if (_dto != null) _dto.CPUAllocation = (int)_cpu.Value; };
            _memory.ValueChanged += (s, e) => { if (_dto != null) _dto.MemorySizeInMB = (long)_memory.Value; };
            _replication.CheckedChanged += (s, e) =>
                {
                    _scratchSize.Enabled = _replication.Checked;
                    if (_dto != null) _dto.ReplicationVA = _replication.Checked;
                };
            _scratchSize.ValueChanged += (s, e) => { if (_dto != null) _dto.ScratchDiskSizeInKB = (long)_scratchSize.Value * 1024L * 1024L; };
            _flr.CheckedChanged += (s, e) => { if (_dto != null) _dto.UseVAForFLR = _flr.Checked; };
            _dhcp.CheckedChanged += (s, e) => { if (_dto != null) _dto.UseDHCP = _dhcp.Checked; };
            _datastore.SelectedIndexChanged += (s, e) =>
                {
                    if (_dto == null) return;
                    _dto.VADatastore = _datastore.SelectedItem as DatastoreDTO;
                    if (DatastoreChanged != null) DatastoreChanged(this, new DataEventArgs<bool>(_dto.VADatastore == null));
                };
            _network.SelectedIndexChanged += (s, e) => { if (_dto != null) _dto.SelectedNetwork = _network.SelectedItem as NetworkDTO; };
            _password.TextChanged += (s, e) => { if (_dto != null) _dto.Password = _password.Text; };
        }

        public void InitializeFromWorkItem(VADeploymentDTO dto, VADeploymentInputArgs args)
        {
            _dto = null;
            _memory.Maximum = args != null && args.VASupportsLargeMemory ? 16384 : 4096;
            _cpu.Value = Math.Max(_cpu.Minimum, Math.Min(_cpu.Maximum, dto.CPUAllocation));
            _memory.Value = Math.Max(_memory.Minimum, Math.Min(_memory.Maximum, dto.MemorySizeInMB));
            _replication.Checked = dto.ReplicationVA;
            _scratchSize.Enabled = dto.ReplicationVA;
            _scratchSize.Value = Math.Max(_scratchSize.Minimum, Math.Min(_scratchSize.Maximum, dto.ScratchDiskSizeInKB / (1024L * 1024L)));
            _flr.Checked = dto.UseVAForFLR;
            _dhcp.Checked = dto.UseDHCP;
            _static.Checked = !dto.UseDHCP;
            _datastore.Items.Clear();
            _network.Items.Clear();
            if (dto.SelectedHostNodeDTO != null)
            {
                if (dto.SelectedHostNodeDTO.Datastores != null) _datastore.Items.AddRange(dto.SelectedHostNodeDTO.Datastores.ToArray());
                if (dto.SelectedHostNodeDTO.Networks != null) _network.Items.AddRange(dto.SelectedHostNodeDTO.Networks.ToArray());
            }
            _password.Text = dto.Password ?? string.Empty;
            _dto = dto;
            dto.CPUAllocation = (int)_cpu.Value;
            dto.MemorySizeInMB = (long)_memory.Value;
            _datastore.SelectedItem = dto.VADatastore;
            _network.SelectedItem = dto.SelectedNetwork;
        }
    }
}
