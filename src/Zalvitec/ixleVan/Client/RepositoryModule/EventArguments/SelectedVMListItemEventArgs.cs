/*
 * Event data carrying the list of selected repository VM items. The private setter stops handlers
 * from swapping the list.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class SelectedVMListItemEventArgs : EventArgs
    {
        public List<RepositoryVMItem> Selection { get; private set; }

        public SelectedVMListItemEventArgs(List<RepositoryVMItem> newSelection)
        {
            Selection = newSelection;
        }
    }
}
