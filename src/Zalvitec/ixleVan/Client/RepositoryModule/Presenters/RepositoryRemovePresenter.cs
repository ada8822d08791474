/*
 * Presenter for removing a repository; beyond its base it only initializes its view once the base
 * presenter has handled the work item arguments.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    /// <summary>
    /// Presenter for all repository removal actions.
    /// </summary>
    public class RepositoryRemovePresenter : GenericPresenterBase<IRemoveRepositoryView>
    {
        #region constructors

        public RepositoryRemovePresenter(WorkItem workitem) : base(workitem)
        { }

        #endregion

        #region PresenterBase Overrides

        public override void Initialize(GenericWorkitemInputArgs args)
        {
            // The base call runs first, so the view is initialized only after the arguments have
            // been handled.
            base.Initialize(args);

            View.Initialize();
        }
        #endregion
    }
}
