using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;

namespace Zalvitec.ixleVan.Facade.Interfaces.Cataloging
{
    /// <summary>
    /// The engine-side ActivateCatalog takes one save point id, not an array of catalog ids, and
    /// returns the catalogs directly rather than an activation result.
    /// </summary>
    public interface ICatalogEngine : IEngine
    {
        /// <summary>
        /// Do not use when calling through the services.  Only used for async catalog mounting!
        /// </summary>
        List<CatalogDTO> ActivateCatalog(Guid savePointID);
    }
}
