/*
 * Converts a SearchCriteriaDTO into a catalog-service SearchCriteria by copying the search text
 * and the two name collections. Only the DTO-to-descriptor direction is implemented.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.CatalogService;
using SearchCriteria = ixleVan.API.Services.CatalogService.SearchCriteria;

namespace ixleVan.API.Services.Mapping
{
    class SearchCriteriaDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            // The type check runs before GetReturnObject, so a wrong input fails before any return
            // object is obtained.
            if(!(dto is SearchCriteriaDTO))
            {
                throw new ArgumentException("Can only convert types of SearchCriteriaDTO to SearchCriteria");
            }

            var returnValue = GetReturnObject<T>();
            
            SearchCriteria descriptor = returnValue as SearchCriteria;
            SearchCriteriaDTO searchForm = dto as SearchCriteriaDTO;

            // This rejects a return object that is not a SearchCriteria, which happens when T does
            // not match.
            if (descriptor == null || searchForm == null)
                throw new ArgumentException("Can only operate on SearchCriteria and SearchCriteriaDTOs.");

            descriptor.SearchText = searchForm.SearchText;
            descriptor.EntityCabinetNames = searchForm.EntityCabinetNames;
            descriptor.EntityCabinetItemNames = searchForm.EntityCabinetItemNames;

            return descriptor as T;
        }
    }
}
