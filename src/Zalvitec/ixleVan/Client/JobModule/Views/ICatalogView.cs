using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.JobModule.Views
{
    /// <summary>
    /// The catalog settings page, as its presenter (CatalogPresenter) uses it.
    /// </summary>
    public interface ICatalogView
    {
        void SetData(ConfigOptionsCatalogDTO catalogDto);
        ConfigOptionsBaseDTO GetData();
        void SetServiceProperties(bool serviceAvailable, IEnumerable<string> queueContent);
    }
}
