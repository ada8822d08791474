/*
 * Passes one selected location string to handlers of a DDBoost server browse; it is set once, in
 * the constructor.
 */
using System;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class BrowseDDBoostServerEventArgs : EventArgs
    {
        public string SelectedLocation { get; private set; }

        public BrowseDDBoostServerEventArgs(string location)
        {
            SelectedLocation = location;
        }
    }
}
