/*
 * Relays the Windows share picked in the browse view: OnSelectWindowsShare wraps the location in
 * BrowseWindowsShareEventArgs and publishes it on the BrowseWindowsShare topic for subscribers to
 * receive.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class BrowseWindowsSharePresenter : GenericPresenterBase<IBrowseWindowsShareView>
    {
        #region Constructors

        public BrowseWindowsSharePresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }
        #endregion

        #region User Interface Methods

        public void OnSelectWindowsShare(string location)
        {
            WindowsShareSelected(this, new BrowseWindowsShareEventArgs(location));
        }

        #endregion

        #region Events

        /// <summary>
        /// Global scope lets subscribers outside this presenter's work item receive the selection.
        /// </summary>
        [EventPublication(EventTopicNames.BrowseWindowsShare, PublicationScope.Global)]
        public event EventHandler<EventArgs> WindowsShareSelected;

        #endregion
    }
}
