using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers.Interfaces
{
    public interface ILegacyJobImporterManager : IManager
    {
    }
}
