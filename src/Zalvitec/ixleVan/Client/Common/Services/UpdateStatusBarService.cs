/*
 * Publishes status-bar text as a global event-broker topic. SetStatus sends the given text and
 * ClearStatus sends an empty string. Both skip raising the event when nothing is subscribed, and
 * handlers always receive a null sender.
 */
using System;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class UpdateStatusBarService
    {
        #region EventHandlers

        /// <summary>
        /// Global scope delivers the topic to subscribers in any work item, not only in this
        /// publisher's work item.
        /// </summary>
        [EventPublication("Global::ixleVan//UpdateStatus", PublicationScope.Global)]
        public event EventHandler<UpdateStatusEventArgs> StatusUpdated;

        #endregion

        #region Public Methods

        public void SetStatus(string status)
        {
            if (StatusUpdated != null)
                StatusUpdated(null, new UpdateStatusEventArgs(status));
        }

        public void ClearStatus()
        {
            if (StatusUpdated != null)
                StatusUpdated(null, new UpdateStatusEventArgs(string.Empty));
        }

        #endregion
    }
}
