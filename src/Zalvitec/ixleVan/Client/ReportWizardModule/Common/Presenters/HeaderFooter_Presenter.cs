/*
 * Presenter for the header and footer page: it adds itself to the work item's Items when
 * constructed and only stores the IHeaderFooter view in the base class's shared field through a
 * write-only property.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
    public class HeaderFooter_Presenter : wizardPagePresenter
    {
        [InjectionConstructor]
        public HeaderFooter_Presenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        #region public methods
        internal IHeaderFooter View
        {
            set
            {
                this._view = value;
            }
        }
        #endregion
    }
}
