/*
 * Combines the report provider and service contracts with a settable IJobService reference.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    public interface IReportService : IReportProvider, IService
    {
        IJobService JobService  { get; set; }    
    }
}
