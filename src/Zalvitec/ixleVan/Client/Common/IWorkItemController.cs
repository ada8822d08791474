/*
 * The contract for a controller whose work starts with one Run call.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    public interface IWorkItemController
    {
        void Run();
    }
}
