/*
 * Extends the base view contract with a way to enable or disable the OK button.
 */
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces
{
    public interface IVADConfiguration : IBaseView
    {
        void SetOKButton(bool enable);
    }
}
