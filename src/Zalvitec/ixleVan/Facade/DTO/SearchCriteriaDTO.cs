/*
 * Serializable search request: free text plus lists of cabinet names, cabinet item names and
 * catalog ids, all null until set.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class SearchCriteriaDTO : DTOBase
    {
        public string SearchText { get; set; }
        public List<string> EntityCabinetNames { get; set; }
        public List<string> EntityCabinetItemNames { get; set; }
        public List<Guid> CatalogIds { get; set; }
                             
    }
}
