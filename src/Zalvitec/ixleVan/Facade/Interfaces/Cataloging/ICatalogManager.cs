using System;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Facade.Interfaces.Cataloging
{
    /// <summary>
    /// This combines the provider, catalog and manager contracts, so an implementation must also
    /// supply Start, Stop and Status from IManager.
    /// </summary>
    public interface ICatalogManager : ICatalogProvider, ICatalog, IManager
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
