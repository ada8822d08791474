/*
 * A shared client constant: a two-character arrow used as a separator.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    public static class Constants
    {
        public const string REPO_VM_SEPARATOR = "->";
    }
}
