/*
 * Feeds a database options dialog from the general work item controller and forwards purge
 * requests to its job service. The work item supplies the controller at construction. The View
 * setter must run before InitializeView, which reads the controller's database DTO and hands the
 * view a clone.
 */
using System;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters
{
    public class DatabasePresenter : PresenterBase
    {
        private GeneralWorkItemController _controller;
        private IDialogView _view = null;

        [InjectionConstructor]
        public DatabasePresenter([ServiceDependency] ControlledWorkItem<GeneralWorkItemController> workItem)
        {
            _controller = workItem.Controller;
        }

        public GeneralWorkItemController Controller
        {
            get;
            set;
        }

        public IDialogView View
        {
            set { _view = value; }
        }

        public void InitializeView()
        {
            ConfigOptionsDatabaseDTO opts = _controller.GetDatabaseDTO();
            if (opts != null)
            {
                // Cloning gives the view its own copy, so edits in the dialog do not change the
                // DTO object the controller returned.
                ConfigOptionsDatabaseDTO viewDTO = opts.Clone() as ConfigOptionsDatabaseDTO;
                _view.SetData(viewDTO);
            }
        }

        public void PurgeData(DateTime dateTime)
        {
            // The cutoff is passed straight through, with no range check at this level.
            _controller.JobService.PurgeData(dateTime);
        }
    }
}
