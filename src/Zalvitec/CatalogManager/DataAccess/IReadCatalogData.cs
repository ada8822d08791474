/*
 * Read-only contract over catalog data: searching by criteria, reporting a flag per cabinet ID,
 * mapping a cabinet to its catalog IDs and a catalog back to its cabinet, and listing distinct
 * parent FRNs.
 */
using System;
using System.Collections.Generic;
using Zalvitec.CatalogManager.CoreLibrary.WCF;
using Zalvitec.CatalogManager.CoreLibrary.Results;


namespace Zalvitec.CatalogManager.DataAccess
{
    public interface IReadCatalogData
    {
        List<SearchResult> Search(SearchCriteria criteria);
        Dictionary<Guid, bool> GetCatalogStatus(List<Guid> cabinetIDs);
        List<int> GetCatalogForCabinet(Guid cabinetID);
        Guid? GetCabinetForCatalog(int catalogID);
        ParentFrnResults GetDistinctParentFRNs();
    }
}
