/*
 * Holds the local URI name of the repository menu drop-down extension site.
 */
namespace Zalvitec.ixleVan.Client.RepositoryModule.Constants
{
    public static class LocalUIExtensionSiteNames
    {
        public const string REPOSITORY_MENU_DROPDOWN = "local://RepositoryMenuDropDown";
    }
}
