// The appliance configuration view (missing in the first commit): the appliance's properties and its deployment
// options (VAConfiguration), in the two workspaces VADConfigurationPresenter.AddViews fills. In the deployment wizard
// it is a page's content; opened on a deployed appliance (Edit) it is a dialog whose OK saves the appliance, its
// Linux file-level restore choice, and reconfigures it when its settings changed.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    [SmartPart]
    public class VADConfiguration : GenericBaseView<VADConfigurationPresenter, IVADConfiguration>, IVADConfiguration
    {
        private readonly DeckWorkspace _propertiesWorkspace = new DeckWorkspace { Dock = DockStyle.Top, Height = 200 };
        private readonly DeckWorkspace _optionsWorkspace = new DeckWorkspace { Dock = DockStyle.Fill };

        public VADConfiguration()
        {
            GroupBox.Controls.Add(_optionsWorkspace);
            GroupBox.Controls.Add(_propertiesWorkspace);
            Header.Title = ixleVanCommonStrings.VAConfigureEdit;
            Title = ixleVanCommonStrings.VAConfigureEdit;
            buttonOK.DialogResult = DialogResult.None;
            buttonOK.Click += (s, e) => Save();
            Size = new System.Drawing.Size(600, 520);
        }

        public override void Initialize()
        {
            base.Initialize();
            Presenter.AddViews(_propertiesWorkspace, _optionsWorkspace);
            var args = Presenter.InputArgs as VADeploymentInputArgs;
            bool dialog = args != null && args.Mode == AddEditMode.Edit;
            Header.Visible = dialog;
            Buttons.Visible = dialog;
        }

        // VADConfigurationPresenter.Initialize does not call the view's (it needs the views AddViews makes): they are
        // made as the view loads, in the wizard's page and in the Edit dialog alike.
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            Initialize();
        }

        public void SetOKButton(bool enable)
        {
            buttonOK.Enabled = enable;
        }

        private void Save()
        {
            Presenter.SaveVirtualAppliance();
            Presenter.SaveLinuxFLROption();
            Presenter.StartReconfiguration();
            Close(DialogResult.OK);
        }
    }
}
