/*
 * Lets a presenter fetch the configurations of the appliances selected in the view and ask the
 * view to refresh its state.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces
{
    internal interface IVAConfiguration
    {
        List<VirtualApplianceConfigDTO> GetSelectedVirtualAppliances();
        void UpdateViewState();
    }
}
