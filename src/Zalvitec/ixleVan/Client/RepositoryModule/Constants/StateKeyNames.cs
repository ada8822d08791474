/*
 * Holder for state key name constants; it declares none.
 */
namespace Zalvitec.ixleVan.Client.RepositoryModule.Constants
{
    public class StateKeyNames
    {
    }
}
