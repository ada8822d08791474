using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces
{
    /// <summary>The startup wizard's page for the ESX hosts and vCenters (the inventory's connections).</summary>
    public interface IHostAndVCInformationView : IWizardPageView
    {
        void ShowAddDialog(ConnectionTypes type);
        void ShowModifyDialog<TDTO>(ConnectionModifyEventArgs<TDTO> args) where TDTO : DTOBase;
        void ModifyVCConnectionStatus(ConnectionModifyEventArgs<InventoryNodeDTO> args);
        void ModifyHostConnectionStatus(ConnectionModifyEventArgs<HostConnectionDTO> args);
        void ShowHostsLoadingWaitImage(string data);
    }
}
