// The repository tree's presenter (missing in the first commit): written from RepositoryView's calls, the repository
// provider, and the topics the module's controllers subscribe (local://AddRepository, local://EditRepository,
// Global://SelectedRepositoryChanged) and the remove / refresh dialogs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class RepositoryPresenter : IDisposable
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IRepositoryProvider RepositoryService { get; set; }

        public IRepositoryView View { get; set; }

        [EventPublication("local://AddRepository", PublicationScope.WorkItem)]
        public event EventHandler<AddRepositoryEventArgs> AddRepository;

        [EventPublication("local://EditRepository", PublicationScope.WorkItem)]
        public event EventHandler<EditRepositoryEventArgs> EditRepository;

        [EventPublication("local://AddWizRepository", PublicationScope.Global)]
        public event EventHandler<AddRepositoryEventArgs> AddWizRepository;

        [EventPublication("Global://SelectedRepositoryChanged", PublicationScope.Global)]
        public event EventHandler<RepositoryDTOEventArgs> SelectedRepositoryChanged;

        [EventPublication("Global::ixleVan/Client/ChangeView", PublicationScope.Global)]
        public event EventHandler<MyJobsChangeViewEventArgs> ChangeView;

        public void InitializeView()
        {
            View.UpdateData(RepositoryListWorkItemController.RefreshRepositoryList(GetRepositories()));
            ShowDefaultToolSetting();
        }

        private Dictionary<string, BindingList<RepositoryDTO>> GetRepositories()
        {
            var repositories = new Dictionary<string, BindingList<RepositoryDTO>>();
            foreach (RepositoryDTO dto in RepositoryService.GetAll())
            {
                string key = dto.Type.ToString();
                if (!repositories.ContainsKey(key))
                {
                    repositories[key] = new BindingList<RepositoryDTO>();
                }
                repositories[key].Add(dto);
            }
            return repositories;
        }

        public void OnAddRepository(RepositoryTypes type)
        {
            if (AddRepository != null)
            {
                AddRepository(this, new AddRepositoryEventArgs(type));
            }
            InitializeView();
        }

        public void NewRepository(RepositoryTypes type)
        {
            if (AddWizRepository != null)
            {
                AddWizRepository(this, new AddRepositoryEventArgs(type));
            }
        }

        public void OnEdit(BindingList<RepositoryTree> items)
        {
            RepositoryTree item = items.FirstOrDefault(x => x.RepositoryDTO != null);
            if (item == null)
            {
                return;
            }
            if (EditRepository != null)
            {
                EditRepository(this, new EditRepositoryEventArgs(RepositoryService.GetByID(item.RepositoryDTO.ID)));
            }
            InitializeView();
        }

        public void OnRemove(BindingList<RepositoryTree> items)
        {
            foreach (RepositoryTree item in items.Where(x => x.RepositoryDTO != null).ToList())
            {
                List<JobTemplateDTO> jobs = RepositoryService.GetAssociatedJobs(item.RepositoryDTO.ID);
                using (var workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<RemoveRepositoryWorkItemController>>())
                {
                    if (workItem.Controller.ShowDialog(new RemoveRepoStartupArgs(item, jobs)) != DialogResult.OK)
                    {
                        continue;
                    }
                    object deleteSavePoints = workItem.State["DeleteSavePoints"];
                    RepositoryDTO repository = item.RepositoryDTO;
                    // the removal runs beside the status box, which the view shows modally until the removal closes it
                    System.Threading.ThreadPool.QueueUserWorkItem(state =>
                    {
                        try
                        {
                            if (deleteSavePoints is bool && (bool)deleteSavePoints)
                            {
                                RepositoryService.DeleteAll(repository);
                            }
                            RepositoryService.Remove(repository.ID);
                        }
                        catch (Exception ex)
                        {
                            Zalvitec.Logging.Logger.Get().WriteError(ex);
                        }
                        finally
                        {
                            View.RemovingRepository(StatusOperation.End, ixleVanCommonStrings.RemoveRepo);
                        }
                    });
                    View.RemovingRepository(StatusOperation.Start, ixleVanCommonStrings.RemoveRepo);
                }
            }
            InitializeView();
        }

        public void Refresh(BindingList<RepositoryTree> items)
        {
            foreach (RepositoryTree item in items.Where(x => x.RepositoryDTO != null))
            {
                var presenter = new RefreshRepositoryConfirmDialogViewPresenter(WorkItem) { RepositoryService = RepositoryService, Repo = item.RepositoryDTO };
                using (var view = new RefreshRepositoryConfirmDialogView(presenter))
                {
                    presenter.View = view;
                    presenter.ShowView();
                }
                WorkItem.Items.Remove(presenter);
            }
        }

        public void ViewHistory(RepositoryDTO dto)
        {
            WorkItem.RootWorkItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.SearchActivity, dto)); // the job search, the repository chosen
            }
        }

        public void ViewHistory(ActivityTypes type)
        {
            WorkItem.RootWorkItem.Services.Get<SwitchSelectedGroup>().SwitchGroup("MyJobs");
            if (ChangeView != null)
            {
                ChangeView(this, new MyJobsChangeViewEventArgs(type));
            }
        }

        public void OnSelectedNodeChanged(RepositoryTree item, int level, bool isWizard)
        {
            if (item == null)
            {
                ShowDefaultToolSetting();
                return;
            }
            bool isRepository = item.RepositoryDTO != null && item.NodeType == RepositoryTreeNodeType.ItemNode;
            if (isRepository)
            {
                View.EnableRepositoryRemove();
                View.EnableRepositoryEdit();
                View.EnableRepositoryRefresh();
                View.EnableRepositoryDelete();
            }
            else
            {
                View.DisableRepositoryRemove();
                View.DisableRepositoryEdit();
                View.DisableRepositoryRefresh();
                View.DisableRepositoryDelete();
            }
            View.EnableRepositoryAddNew();
            View.EnableViewHistory();

            var repositories = new List<RepositoryDTO>();
            if (item.RepositoryDTO != null)
            {
                repositories.Add(item.RepositoryDTO);
            }
            else if (item.Children != null)
            {
                repositories.AddRange(item.Children.Where(x => x.RepositoryDTO != null).Select(x => x.RepositoryDTO));
            }
            if (SelectedRepositoryChanged != null)
            {
                SelectedRepositoryChanged(this, new RepositoryDTOEventArgs(repositories, item.NodeType, isWizard));
            }
        }

        public void ShowDefaultToolSetting()
        {
            View.DisableRepositoryRemove();
            View.DisableRepositoryEdit();
            View.DisableRepositoryRefresh();
            View.DisableRepositoryDelete();
            View.EnableRepositoryAddNew();
            View.EnableViewHistory();
        }

        [EventSubscription("Global::ixleVan//RepositoryChanged", ThreadOption.UserInterface)]
        public void RepositoryChangedHandler(object sender, RepositoryEventArgs e)
        {
            InitializeView();
        }

        public void Dispose()
        {
            if (WorkItem != null)
            {
                WorkItem.Items.Remove(this);
            }
        }
    }
}
