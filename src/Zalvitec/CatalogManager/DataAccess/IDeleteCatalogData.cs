/*
 * Contract for removing catalog data: a whole catalog, or its search or path data by catalog ID,
 * or entries selected by parent folder FRN or by file token.
 */
using Zalvitec.CatalogManager.CoreLibrary;
using Zalvitec.CatalogManager.CoreLibrary.Results;

namespace Zalvitec.CatalogManager.DataAccess
{
    public interface IDeleteCatalogData
    {
        ActionResult DeleteCatalog(int catalogID);
        ActionResult DeleteCatalogSearchData(int catalogID);
        ActionResult DeleteCatalogPathData(int catalogID);
        ActionResult DeleteCatalogEntriesByParentFolder(int parentFRN);
        DeleteTokenResult DeleteCatalogEntriesByFile(string fileToken);
    }
}
