using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Service.Managers.Interfaces
{
    public interface IConfigurationOptionsManager : IManager, IConfigurationOptionsProvider
    {
    }
}
