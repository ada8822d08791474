/*
 * Defines the search view: it is loaded with saved search templates plus connection and repository
 * tables, refreshed with result items for a template type, and shown the selected repository or
 * inventory node.
 */
using System.Collections.Generic;
using System.Data;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Interfaces
{
    public interface ISearchActivity:IMyJobsView
    {
        void LoadDTOLists(List<JobSearchTemplateDTO> jobSearchTemplateDTOList, DataTable connectionTbl, DataTable repositoryTbl, MyJobsChangeViewEventArgs e);
        void Refresh(JobBindingList<SearchJobListItem> itemList, JobSearchTemplateType jobSearchTemplateType);
        void Clear();
        void ClearBindingList();
        /// <summary>
        /// The four ShowSelected methods each take a different DTO: repository, host, virtual
        /// machine or virtual center root node.
        /// </summary>
        void ShowSelectedRepo(RepositoryDTO selectedRepository);
        void ShowSelectedInventoryHost(HostSystemNodeDTO selectedHost);
        void ShowSelectedInventoryVM(VirtualMachineNodeDTO selectedVM);
        void ShowSelectedInventoryVC(VirtualCenterRootNodeDTO selectedVC);
    }
}
