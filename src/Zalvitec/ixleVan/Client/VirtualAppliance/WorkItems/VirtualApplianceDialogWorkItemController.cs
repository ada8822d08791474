using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems
{
    /// <summary>
    /// Shared base for appliance dialog controllers that ties a view, its presenter and the view
    /// contract to a list of appliance configurations. The constraints require the view to
    /// implement its own contract, and the list type to be a configuration list with a
    /// parameterless constructor.
    /// </summary>
    public class VirtualApplianceDialogWorkItemController<TView, TPresenter, TIView, TVirtualApplianceConfigDTOList> : GenericWorkItemControllerBase<TView, TPresenter, TIView>
        where TView : GenericBaseView<TPresenter, TIView>, TIView
        where TPresenter : GenericPresenterBase<TIView>
        where TIView : IBaseView
        where TVirtualApplianceConfigDTOList : List<VirtualApplianceConfigDTO>, new()
    {
        public override string GetDefaultID
        {
            // Empty by default; concrete dialog controllers override it with their own ID.
            get { return String.Empty; }
        }
    }
}
