/*
 * Attaches itself as a child of the given root work item when constructed; when run starts, it
 * gets or creates the task failover shell view under a fixed smart-part name and shows it as a
 * dialog.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.WorkItems
{
    public class TaskFailoverWorkItem : WorkItem
    {
        private TaskFailoverShellView _view;

        public TaskFailoverWorkItem(WorkItem rootWorkItem)
        {
            rootWorkItem.WorkItems.Add(this);
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            // Must run before ShowViewAsDialog, which uses _view without a null check.
            AddSmartParts();
            ShowViewAsDialog();
        }

        private void ShowViewAsDialog()
        {
            _view.ShowDialog();
        }

        public void AddSmartParts()
        {
            // Reuses a view already registered under this name, so repeated calls don't add a
            // second one.
            _view = SmartParts.Get<TaskFailoverShellView>(Constants.SmartPartNames.TASK_FAILOVER_SHELL_VIEW);
            if (_view == null)
                _view = SmartParts.AddNew<TaskFailoverShellView>(Constants.SmartPartNames.TASK_FAILOVER_SHELL_VIEW);
        }      
    }
}
