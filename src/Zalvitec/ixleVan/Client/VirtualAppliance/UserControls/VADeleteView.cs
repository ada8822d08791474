using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.UserControls
{
    /// <summary>
    /// Asks to confirm the removal of the virtual appliances (listed) and whether their virtual machines are deleted too.
    /// </summary>
    public class VADeleteView : Form
    {
        private readonly CheckBox checkBoxDeleteVM = new CheckBox();

        public VADeleteView(List<VirtualApplianceConfigDTO> configDtos)
        {
            Text = ixleVanCommonStrings.RemoveVA;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 250);

            var list = new ListBox { Dock = DockStyle.Fill };
            foreach (VirtualApplianceConfigDTO dto in configDtos)
                list.Items.Add(dto.VAName);
            checkBoxDeleteVM.Text = ixleVanCommonStrings.VirtualApplianceDeleteVM;
            checkBoxDeleteVM.Dock = DockStyle.Bottom;
            checkBoxDeleteVM.Height = 48;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = ixleVanCommonStrings.Cancel, DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = ixleVanCommonStrings.OK, DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(list);
            Controls.Add(checkBoxDeleteVM);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Whether the virtual machines of the appliances are deleted too.</summary>
        public bool DeleteVM
        {
            get { return checkBoxDeleteVM.Checked; }
        }
    }
}
