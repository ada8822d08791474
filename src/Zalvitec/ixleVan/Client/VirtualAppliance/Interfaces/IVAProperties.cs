/*
 * Describes the appliance properties view used by the add, edit and deployment flows. Callers
 * initialize it with a configuration list and a flag for dialog buttons, then pick a layout
 * through one of the setup or update methods. Name and IP address can be read and written; root
 * password and cluster default can only be read.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces
{
    internal interface IVAProperties : IBaseView
    {
        void InitializeView(List<VirtualApplianceConfigDTO> configDtos, bool showDialogButtons);
        void ValidateVA();
        void EnableClusterDefault(bool enable);
        string IPAddress { get; set; }
        string VAName { get; set; }
        string RootPassword { get; }
        bool ClusterDefault { get; }
        void SetupViewForDeploymentWizard(VADeploymentDTO dto);
        void SetupViewForVAConfiguration(VADeploymentDTO dto);
        void UpdateControlLayoutForEditVA();
        void UpdateControlForAddVA();

    }
}
