/*
 * Declares a view for removing either a connection, shown with its job templates, virtual
 * appliances and connected flag, or a backup group, shown with its job templates.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    public interface IRemoveConnectionView : IBaseView
    {
        void Initialize(ConnectionDTO connection, List<JobTemplateDTO> jobDTOs, List<VirtualApplianceDTO> vaDTOs, bool connected);

        void Initialize(BackupGroupDTO bgdto, List<JobTemplateDTO> jobDTOs);

        void ShowUninstallAgentCheckbox(bool bShow);
    }
}
