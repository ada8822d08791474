/*
 * Builds a CatalogSearch result from a CatalogSearchDTO, copying the match details and location
 * fields. The class has no access modifier, so it is visible only inside its assembly.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using ixleVan.API.Services.CatalogService;
using ixleVan.API.Services.Common.Enumerations;

namespace ixleVan.API.Services.Mapping
{
    class CatalogSearchDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            if (!(dto is CatalogSearchDTO))
                throw new ArgumentException("Can only convert types of CatalogSearchDTO to CatalogSearch");

            T result = GetReturnObject<T>();
            CatalogSearch desc = result as CatalogSearch;
            CatalogSearchDTO foreignDTO = dto as CatalogSearchDTO;

            if (desc == null || foreignDTO == null)
                throw new ArgumentException("Can only operate on CatalogSearch and CatalogSearchDTOs.");

            desc.Match = foreignDTO.Match;
            desc.Modified = foreignDTO.Modified;
            desc.Size = foreignDTO.Size.ToString();
            desc.Repo = foreignDTO.Repo;
            desc.Machine = foreignDTO.Machine;
            desc.Location = foreignDTO.Location;
            desc.CatalogId = foreignDTO.CatalogId;

            // The match type crosses enum families by name: the DTO value's name is parsed as
            // CatalogMatchTypes and the result is cast to CatalogMatchType. A name absent from
            // CatalogMatchTypes throws ArgumentException.
            desc.MatchType = (CatalogMatchType) Enum.Parse(typeof(CatalogMatchTypes),foreignDTO.MatchType.ToString());
            
            return (result as T);
        }
    }
}
