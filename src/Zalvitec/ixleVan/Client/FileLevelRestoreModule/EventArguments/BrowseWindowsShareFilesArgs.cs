using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.EventArguments
{
    /// <summary>
    /// the class for the Windows share, holds the Location, Username and Password
    /// of the window share location.
    /// </summary>
    public class BrowseWindowsShareFilesArgs : GenericWorkitemInputArgs
    {
        /// <summary>
        /// Nothing is validated; null or empty values are stored as given.
        /// </summary>
        public BrowseWindowsShareFilesArgs(string location, string userName, string password)
        {
            Location = location;
            UserName = userName;
            Password = password;
        }

        /// <summary>
        /// Location stays settable after construction, but the credentials are fixed once set.
        /// </summary>
        public string Location { get; set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
    }
}
