/*
 * Hooks into Infragistics UI element creation for a week view; this part only declines to take
 * over child element creation.
 */
using Infragistics.Win;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    public partial class UltraWeekViewCustomText : Infragistics.Win.IUIElementCreationFilter
    {
        #region IUIElementCreationFilter Members

        public bool BeforeCreateChildElements(UIElement parent)
        {
            // Returning false lets the control build child elements as usual.
            return false;
        }

        #endregion
    }
}
