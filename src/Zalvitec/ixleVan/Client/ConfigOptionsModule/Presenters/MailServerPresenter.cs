/*
 * Presents the mail server settings. InitializeView asks the configuration provider for the email
 * options and hands the view the result of Clone() rather than the object the provider returned.
 * Validate runs the DTO's own validation on whatever the view currently holds. Either the
 * SaveMailServerData or the SaveConfigOptionsData broker event writes the view's DTO back to the
 * provider and then persists it. The provider arrives through property injection and must be set
 * before any of these run.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters
{
    public class MailServerPresenter : PresenterBase
    {
        #region Class Fields

        private IConfigurationOptionsProvider _configOptionsService;
        private IMailServerView _view;
        #endregion

        #region Constructors

        [InjectionConstructor]
        public MailServerPresenter([ServiceDependency] ControlledWorkItem<GeneralWorkItemController> workItem)
        {
        }
        #endregion

        #region Presenter state management

        public GeneralWorkItemController Controller { get; set; }

        public IMailServerView View
        {
            set { _view = value; }
        }
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            set { _configOptionsService = value; }
        }
        #endregion

        #region Presenter Event Handlers

        public void InitializeView()
        {
            // If the provider returns nothing, or an object of another type, the view is given no
            // data.
            var dto = _configOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.Email) as ConfigOptionsEmailDTO;
            if (dto != null)
            {
                var clonedDto = dto.Clone() as ConfigOptionsEmailDTO;
                _view.SetData(clonedDto);
            }
        }
        public Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults Validate()
        {
            var dto = (ConfigOptionsEmailDTO)_view.GetData();
            return dto.Validate();
        }

        #endregion
        #region EventSubscriptions

        [EventSubscription("SaveMailServerData", ThreadOption.UserInterface)]
        [EventSubscription("SaveConfigOptionsData", ThreadOption.UserInterface)]
        public void SaveConfigDataHandler(object sender, EventArgs e)
        {
            var dto = _view.GetData() as ConfigOptionsEmailDTO;
            if (dto != null)
            {
                // Order matters: the provider first takes the edited DTO and is then told to write
                // its options to the database. A null or non-email DTO from the view saves
                // nothing.
                _configOptionsService.SaveConfigOptions(dto);
                _configOptionsService.SaveConfigOptionsToDB();
            }
        }
        #endregion
    }
}
