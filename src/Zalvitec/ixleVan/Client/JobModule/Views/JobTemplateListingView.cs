using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobModule.Constants;
using Zalvitec.ixleVan.Client.JobModule.Interfaces;
using Zalvitec.ixleVan.Client.JobModule.Presenters;
using Zalvitec.ixleVan.Client.JobModule.UIItems;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobModule.Views
{
    /// <summary>
    /// The job list: the job templates of the selected inventory nodes or backup group, with a context menu of the job
    /// list's actions (the same commands as the toolbar).
    /// </summary>
    [SmartPart]
    public class JobTemplateListingView : UserControl, IJobTemplateListingView
    {
        private readonly Grid _grid = new Grid();
        private readonly ContextMenuStrip _contextMenu = new ContextMenuStrip();
        private readonly Dictionary<JobListWorkItem.JobListAction, ToolStripMenuItem> _menuItems = new Dictionary<JobListWorkItem.JobListAction, ToolStripMenuItem>();
        private JobTemplateListingPresenter _presenter;
        private bool _columnsApplied;

        public JobTemplateListingView()
        {
            _grid.Dock = DockStyle.Fill;
            _grid.ContextMenuStrip = _contextMenu;
            _grid.AfterSelectChange += delegate { _presenter.SelectedJobListingItems = GetSelectedJobListingItems(); };
            _grid.DoubleClickRow += delegate { ExecuteCommand(CommandNames.JOB_LISTING_EDIT); };

            AddMenuItem(JobListWorkItem.JobListAction.Edit, ixleVanCommonStrings.Edit);
            AddMenuItem(JobListWorkItem.JobListAction.Remove, ixleVanCommonStrings.Remove);
            AddMenuItem(JobListWorkItem.JobListAction.EnableDisable, ixleVanCommonStrings.Disable);
            AddMenuItem(JobListWorkItem.JobListAction.RunNow, ixleVanCommonStrings.Run);
            AddMenuItem(JobListWorkItem.JobListAction.Failover, ixleVanCommonStrings.ReplicationButtonFailover);
            AddMenuItem(JobListWorkItem.JobListAction.TestFailover, ixleVanCommonStrings.ReplicationButtonTestFailover);
            AddMenuItem(JobListWorkItem.JobListAction.GoToMyJob, ixleVanCommonStrings.MyJobs);
            Controls.Add(_grid);
        }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [CreateNew]
        public JobTemplateListingPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public List<JobTemplateListingItem> GetSelectedJobListingItems()
        {
            List<JobTemplateListingItem> items = new List<JobTemplateListingItem>();
            foreach (UltraGridRow row in _grid.Selected.Rows)
            {
                JobTemplateListingItem item = row.ListObject as JobTemplateListingItem;
                if (item != null)
                    items.Add(item);
            }
            return items;
        }

        public void RefreshData()
        {
            _grid.DataSource = _presenter.JobTemplateListingItems;
            if (!_columnsApplied)
            {
                _grid.ApplyColumnHeaders(typeof(JobTemplateListingItem));
                _columnsApplied = true;
            }
            _presenter.SelectedJobListingItems = GetSelectedJobListingItems();
        }

        public void RefreshJobList()
        {
            _grid.DataBind();
        }

        public void SelectJobListingNode(Guid jobTemplateId)
        {
            _grid.Selected.Rows.Clear();
            foreach (UltraGridRow row in _grid.Rows)
            {
                JobTemplateListingItem item = row.ListObject as JobTemplateListingItem;
                if (item != null && item.ID == jobTemplateId)
                {
                    row.Selected = true;
                    _grid.ActiveRow = row;
                }
            }
        }

        public void SetContextMenuButtonEnable(JobListWorkItem.JobListAction button, bool enabled)
        {
            ToolStripMenuItem item;
            if (_menuItems.TryGetValue(button, out item))
                item.Enabled = enabled;
        }

        public void SetContextMenuButtonCaption(string caption)
        {
            _menuItems[JobListWorkItem.JobListAction.Failover].Text = caption;
        }

        public void SwitchEnableDisableContextMenuButton(bool enable)
        {
            _menuItems[JobListWorkItem.JobListAction.EnableDisable].Text = enable ? ixleVanCommonStrings.Enable : ixleVanCommonStrings.Disable;
        }

        private void AddMenuItem(JobListWorkItem.JobListAction action, string text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text) { Enabled = false };
            item.Click += delegate
                              {
                                  if (action == JobListWorkItem.JobListAction.GoToMyJob)
                                      _presenter.GoToMyJob();
                                  else
                                      ExecuteCommand(JobListWorkItem.CommandName(action));
                              };
            _menuItems[action] = item;
            _contextMenu.Items.Add(item);
        }

        private void ExecuteCommand(string commandName)
        {
            if (WorkItem != null && WorkItem.Commands.Contains(commandName))
                WorkItem.Commands[commandName].Execute();
        }
    }
}
