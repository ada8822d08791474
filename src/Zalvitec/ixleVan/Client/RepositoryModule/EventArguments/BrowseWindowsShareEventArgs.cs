/*
 * Passes one selected location string to handlers of a Windows share browse; it is set once, in
 * the constructor.
 */
using System;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class BrowseWindowsShareEventArgs : EventArgs
    {
        public string SelectedLocation { get; private set; }

        public BrowseWindowsShareEventArgs(string location)
        {
            SelectedLocation = location;
        }
    }
}
