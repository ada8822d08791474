namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the job provider: job templates, jobs and tasks.
    /// </summary>
    public interface IJobService : IJobProvider, IService
    {
    }
}
