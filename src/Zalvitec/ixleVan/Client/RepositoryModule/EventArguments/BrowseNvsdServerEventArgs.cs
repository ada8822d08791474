/*
 * Passes one selected location string to handlers of an NVSD server browse; it is set once, in the
 * constructor.
 */
using System;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class BrowseNvsdServerEventArgs : EventArgs
    {
        public string SelectedLocation { get; private set; }

        public BrowseNvsdServerEventArgs(string location)
        {
            SelectedLocation = location;
        }
    }
}
