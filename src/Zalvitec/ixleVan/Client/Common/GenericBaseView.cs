/*
 * Base view that holds a presenter typed to the view's interface. The presenter is not created
 * here and must be assigned through the settable property.
 */
using System.Windows.Forms;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Interfaces;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Zalvitec.ixleVan.Client.Common
{
    public class GenericBaseView<TPresenter, TView> : BaseView
        where TPresenter : GenericPresenterBase<TView>
        where TView : IBaseView
    {
        public TPresenter Presenter { get; set; }
    }
}
