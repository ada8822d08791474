/*
 * Wizard page view for report filters: it fills host combo boxes for the source or target side and
 * a repository combo box, and adjusts task status and labels by job type.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    interface IReportFilter : IWizardPageView
    {
        void SetHostComboBox(List<TaskVMDTO> hostDTOs, bool isSource);
        void SetRepositoryComboBox(List<RepositoryDTO> repositoryDtos);
        void ShowHideTaskStatus();
        void SetupLabelsByJobType();
    }

    
}
