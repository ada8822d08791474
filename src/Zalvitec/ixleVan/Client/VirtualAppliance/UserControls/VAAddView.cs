// The add-virtual-appliance dialog (missing in the first commit): the inventory tree to pick the appliance's virtual
// machine (VAAddPresenter.ShowInventory) beside the appliance's properties (VAPropertiesView); OK saves the
// configuration through VAAddPresenter.SaveVaConfiguration, whose validation errors the dialog shows.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.UserControls
{
    [SmartPart]
    internal class VAAddView : GenericBaseView<VAAddPresenter, IVAAddView>, IVAAddView
    {
        private readonly VAPropertiesView _vaProperties = new VAPropertiesView { Dock = DockStyle.Fill };
        private readonly Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace _inventoryWorkspace =
            new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace { Dock = DockStyle.Left, Width = 260 };

        public VAAddView()
        {
            GroupBox.Controls.Add(_vaProperties);
            GroupBox.Controls.Add(_inventoryWorkspace);
            Header.Title = ixleVanCommonStrings.VAAddView;
            Title = ixleVanCommonStrings.VAAddView;
            buttonOK.DialogResult = DialogResult.None;
            buttonOK.Click += (s, e) => Save();
            Size = new System.Drawing.Size(720, 480);
        }

        public VAPropertiesView VAProperties
        {
            get { return _vaProperties; }
        }

        public void InitializeView()
        {
            Presenter.ShowInventory(_inventoryWorkspace);
        }

        public void ShowError(string error)
        {
            MessageBox.Show(this, error, ixleVanCommonStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Save()
        {
            try
            {
                Presenter.SaveVaConfiguration(new VirtualApplianceConfigDTO
                    {
                        VAName = _vaProperties.VAName,
                        IPAdress = _vaProperties.IPAddress,
                        IPAddressOverriden = _vaProperties.OverrideIP,
                        RootPassword = _vaProperties.RootPassword,
                        ClusterDefault = _vaProperties.ClusterDefault,
                        HostName = _vaProperties.Presenter.VirtualMachineNodeDTO == null ? null : _vaProperties.Presenter.VirtualMachineNodeDTO.ParentHostSystemNodeDTO.Name
                    });
                Close(DialogResult.OK);
            }
            catch (VirtualApplianceValidationException ex)
            {
                ShowError(ex.Message);
            }
        }
    }
}
