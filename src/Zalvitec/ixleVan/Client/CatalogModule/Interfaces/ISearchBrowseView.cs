/*
 * Declares the contract a catalog search view implements to redisplay a bound list of catalog
 * items.
 */
using Zalvitec.ixleVan.Client.CatalogModule.Components;
using Zalvitec.ixleVan.Client.CatalogModule.Items;

namespace Zalvitec.ixleVan.Client.CatalogModule.Interfaces
{
    public interface ISearchBrowseView
    {
        void Refresh(CatalogBindingList<CatalogListItem> itemList);
    }
}
