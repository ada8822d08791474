using System;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Facade.Interfaces.Cataloging
{
    public interface ICatalogService : ICatalogProvider, ICatalog, IService
    {
        /// <summary>
        /// Removes catalogs and returns true or false depending on if it could find the Catalogs that are to be deleted
        /// </summary>
        bool DeleteCatalog(Guid[] catalogIds);

        /// <summary>
        /// Used to delete Catalog manager data
        /// </summary>
        bool DeleteCatalogManagerDataByCatalogIds(Guid[] catalogIds);
    }
}
