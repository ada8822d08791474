using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants;
using Zalvitec.ixleVan.Client.JobModule.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.JobModule.WorkItems
{
    using Resources = Zalvitec.ixleVan.Client.JobModule.Properties.Resources;
    /// <summary>
    /// Options, job management: the "My Jobs" node of the options tree with its pages (job configuration: resources and
    /// timeouts; transport failover; catalog) and the settings they read and save.
    /// </summary>
    public class JobManagementWorkItemController : WorkItemController
    {
        private const string ShowJobConfigurationCommand = CommandNames.SHOW_JOB_CONFIGURATION;
        private const string ShowTaskFailoverCommand = CommandNames.SHOW_TASKFAILOVER;
        private const string ShowCatalogCommand = CommandNames.SHOW_CATALOG;

        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService { get; set; }

        [ServiceDependency]
        public ICatalogProvider CatalogService { get; set; }

        public override void Run()
        {
        }

        public ConfigOptionsTimeoutDTO GetTimeoutDTO()
        {
            return ConfigOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.Timeout) as ConfigOptionsTimeoutDTO;
        }

        public void SaveTimeoutData(ConfigOptionsTimeoutDTO dto)
        {
            ConfigOptionsService.SaveConfigOptions(dto);
        }

        public ConfigOptionsResourcesDTO GetResourcesDTO()
        {
            return ConfigOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.Resources) as ConfigOptionsResourcesDTO;
        }

        public void SaveResourcesData(ConfigOptionsResourcesDTO dto)
        {
            ConfigOptionsService.SaveConfigOptions(dto);
        }

        public ConfigOptionsCatalogDTO GetCatalogDTO()
        {
            return ConfigOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.Catalog) as ConfigOptionsCatalogDTO;
        }

        public void SaveCatalogDTO(ConfigOptionsCatalogDTO dto)
        {
            ConfigOptionsService.SaveConfigOptions(dto);
        }

        /// <summary>
        /// Whether the catalog service answers.
        /// </summary>
        public bool GetServiceAvailability()
        {
            try
            {
                return CatalogService.ServiceAvailable();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The catalog service's queue (the catalogs waiting to be captured).
        /// </summary>
        public IEnumerable<string> GetServiceQueue()
        {
            try
            {
                return CatalogService.GetServiceQueueContent();
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        [CommandHandler(ShowJobConfigurationCommand)]
        public void ShowJobConfigurationHandler(object sender, EventArgs e)
        {
            Show<JobConfigurationView>(ViewNames.CONFIGURATION_VIEW);
        }

        [CommandHandler(ShowTaskFailoverCommand)]
        public void ShowTaskFailoverHandler(object sender, EventArgs e)
        {
            Show<FailoverSettingsView>(ViewNames.TASKFAILOVER_VIEW).InitializeViewAsInConfig();
        }

        [CommandHandler(ShowCatalogCommand)]
        public void ShowCatalogHandler(object sender, EventArgs e)
        {
            Show<CatalogView>(ViewNames.CATALOG_VIEW);
        }

        /// <summary>
        /// Adds the job management node and its pages to the options tree.
        /// </summary>
        [EventSubscription("AddJobNodesToOptionsTreeJob", ThreadOption.UserInterface)]
        public void AddJobNodesToOptionsTreeHandler(object sender, DataEventArgs<string> e)
        {
            OptionsTreeGroup node = new OptionsTreeGroup(WorkItem, NodeNames.JOB_MANAGEMENT, ShowJobConfigurationCommand,
                                                         (int)TreeNodeDisplayOrder.JobManagement, Resources.Job16x16);
            node.AddChild(new OptionsTreeGroup(WorkItem, NodeNames.JOB_CONFIGURATION, ShowJobConfigurationCommand, 0, Resources.Resources16x16));
            node.AddChild(new OptionsTreeGroup(WorkItem, NodeNames.TASK_FAILOVER, ShowTaskFailoverCommand, 1, Resources.lanfailover16x16));
            node.AddChild(new OptionsTreeGroup(WorkItem, NodeNames.CATALOG, ShowCatalogCommand, 2, Resources.Catalog16x16));
            WorkItem.Parent.UIExtensionSites[e.Data].Add(node);
        }

        private TView Show<TView>(string id) where TView : class
        {
            TView view = WorkItem.SmartParts.Get<TView>(id);
            if (view == null)
            {
                view = WorkItem.SmartParts.AddNew<TView>(id);
            }
            WorkItem.Workspaces[WorkspaceNames.CONFIG_OPTIONS_DETAIL_WORKSPACE].Show(view);
            return view;
        }
    }
}
