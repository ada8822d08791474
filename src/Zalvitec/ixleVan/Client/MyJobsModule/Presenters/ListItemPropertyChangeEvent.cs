/*
 * Wraps one CurrentTasksListItem, passed in as sender, in EventArgs so that an event handler can
 * read it back through a get-only property.
 */
using System;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Presenters
{
    public class ListItemPropertyChangeEventArg: EventArgs
    {
        /// <summary>
        /// Set once in the constructor and never changed; a null sender is stored as given.
        /// </summary>
        private readonly CurrentTasksListItem _currentTasksListingItem;

        public CurrentTasksListItem CurrentTasksListingItem
        {
            get { return _currentTasksListingItem; }
        }

        public ListItemPropertyChangeEventArg(CurrentTasksListItem sender)
        {
            _currentTasksListingItem = sender;
        }
    }
}
