/*
 * Base presenter for repository views. It adds a required IRepositoryProvider that the CompositeUI
 * container injects through ServiceDependency, and view handling stays in GenericPresenterBase.
 */
#region

using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Windows.Forms.Interfaces;

#endregion

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public abstract class RepositoryPresenterBase<TView> : GenericPresenterBase<TView>
        where TView : IBaseView
    {
        protected RepositoryPresenterBase(WorkItem workitem) : base(workitem)
        {
        }

        [ServiceDependency(Required = true)]
        public IRepositoryProvider RepositoryService { get; set; }
    }
}
