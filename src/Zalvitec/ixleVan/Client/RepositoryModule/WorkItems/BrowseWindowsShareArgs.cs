/*
 * Input for the share browse dialog: the location, which stays settable afterwards, plus the user
 * name and password, which only the constructor sets.
 */
namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    using Zalvitec.ixleVan.Client.Common;

    public class BrowseWindowsShareArgs : GenericWorkitemInputArgs
    {
        public string Location { get; set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        public BrowseWindowsShareArgs(string location, string userName, string password)
        {
            Location = location;
            UserName = userName;
            Password = password;
        }
    }
}
