#region Using directives

using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.JobModule.Views;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;

#endregion

namespace Zalvitec.ixleVan.Client.JobModule.Presenters
{
	/// <summary>
	/// Shows the catalog options and service status, and saves catalog settings when the options
	/// dialog is confirmed.
	/// </summary>
	public class CatalogPresenter : PresenterBase
	{
		#region Private Members

		private ICatalogView _view;
		private readonly JobManagementWorkItemController _controller;

		#endregion

		#region Public Properties

		/// <summary>
		/// Property that gets or sets the interface view for logic
		/// to be handled from
		/// </summary>
		public ICatalogView View
		{
			set
			{
				// A null assignment is ignored and the earlier view stays attached. With no view
				// set, InitializeView and the handlers throw.
				if (value != null)
				{
					_view = value;
				}
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Overriden constructor for this view that takes all the 
		/// necessary objects needed.
		/// </summary>
		/// <param name="workItem">Controlled Work Item</param>
		public CatalogPresenter([ServiceDependency]
            ControlledWorkItem<JobManagementWorkItemController> workItem)
		{
			_controller = workItem.Controller;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the Catalog DTO from the controller and calls
		/// SetData of the view to build the controls
		/// </summary>
		public void InitializeView()
		{
            _view.SetData(_controller.GetCatalogDTO());
			RefreshServiceStatus();
		}

        /// <summary>
        /// Can be called on its own to update availability and queue without reloading the catalog
        /// data.
        /// </summary>
        public void RefreshServiceStatus()
        {
            _view.SetServiceProperties(_controller.GetServiceAvailability(), _controller.GetServiceQueue());
        }

		#endregion

		#region Event Sink Methods

		/// <summary>
		/// This event listener's the SaveConfigOptionsData
		/// event which is raised when OK of the ConfigOptions
		/// dialog fires.
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="e">Empty EventArgs</param>
		[EventSubscription("SaveConfigOptionsData", ThreadOption.UserInterface)]
		public void SaveConfigDataHandler(object sender, EventArgs e)
		{
            ConfigOptionsBaseDTO configDataDto = _view.GetData();

			//Determine Which Config DTO it is
            if (configDataDto.ConfigOptionsType == Facade.Enumerations.ConfigOptionsTypes.Catalog)
			{
                _controller.SaveCatalogDTO((ConfigOptionsCatalogDTO)configDataDto);
			}
		}

		#endregion
	}
}
