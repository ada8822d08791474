/*
 * Carries the save-point rows a double-click acted on to event handlers, returning the same list
 * instance it was given, typed as IList.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class AfterRowDoubleClickEventArgs : EventArgs
    {
        private readonly List<SavePointItem> _item;

        public AfterRowDoubleClickEventArgs(List<SavePointItem> item)
        {
            _item = item;
        }

        public IList<SavePointItem> Item
        {
            get { return _item; }
        }
    }
}
