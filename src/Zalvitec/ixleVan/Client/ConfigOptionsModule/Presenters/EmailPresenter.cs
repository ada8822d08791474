/*
 * Loads the email options into a dialog view and saves them back when a global save event fires.
 * InitializeView gives the view a clone of the controller's email DTO, and Validate checks
 * whatever the view currently holds. SaveConfigDataHandler subscribes to the topic that
 * OptionsPresenter publishes and passes the view's DTO to the controller.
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
    public class EmailPresenter : PresenterBase
    {
        private GeneralWorkItemController _controller;
        private IDialogView _view = null;

        [InjectionConstructor]
        public EmailPresenter([ServiceDependency] ControlledWorkItem<GeneralWorkItemController> workItem)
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
            ConfigOptionsEmailDTO opts = _controller.GetEmailDTO();
            if (opts != null)
            {
                ConfigOptionsEmailDTO viewDTO = opts.Clone() as ConfigOptionsEmailDTO;
                _view.SetData(viewDTO);
            }
        }

        public Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults Validate()
        {
            // Validates the view's current data, not the DTO loaded at initialization.
            return ((ConfigOptionsEmailDTO)_view.GetData()).Validate();
        }

        #region Handlers
        [EventSubscription("SaveConfigOptionsData", ThreadOption.UserInterface)]
        public void SaveConfigDataHandler(object sender, EventArgs e)
        {
            ConfigOptionsEmailDTO dto = _view.GetData() as ConfigOptionsEmailDTO;
            if (dto != null)
                _controller.SaveEmailData(dto);
        }
        #endregion
    }
}
