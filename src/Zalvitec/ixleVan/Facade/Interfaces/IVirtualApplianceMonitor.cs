/*
 * Monitor whose contract is only Start and Stop.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IVirtualApplianceMonitor
    {
        void Start();
        void Stop();
    }
}
