/*
 * Controls the appliance properties dialog on top of the shared dialog controller base. The caller
 * sets ShowDialogButtons and ConfigDtos before showing the dialog; the edit handler in
 * VAWorkItemController does this.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.UserControls;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems
{
    internal class VAPropertiesWorkItemController : VirtualApplianceDialogWorkItemController<VAPropertiesView, VAPropertiesPresenter, IVAProperties, List<VirtualApplianceConfigDTO>>
    {
        public bool ShowDialogButtons { get; set; }
        public List<VirtualApplianceConfigDTO> ConfigDtos { get; set; }

        public override string GetDefaultID
        {
            // Fixed ID that replaces the base class's empty default.
            get { return "VAProperties"; }
        }
    }
}
