/*
 * Fills a Catalog from a CatalogDTO by copying the active flag and the catalog, save point and
 * disk identifiers.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.CatalogService;

namespace ixleVan.API.Services.Mapping
{
    public class CatalogDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            // Checked before any instance is made, so the later null test only catches a T whose
            // instance is not a Catalog.
            if (!(dto is CatalogDTO))
                throw new ArgumentException("Can only convert types of CatalogDTO to Catalog");
            
            T result = GetReturnObject<T>();
            Catalog desc = result as Catalog;
            CatalogDTO foreignDTO = dto as CatalogDTO;

            if (desc == null || foreignDTO == null)
                throw new ArgumentException("Can only operate on Catalog and CatalogDTOs.");

            desc.Active = foreignDTO.Active;
            desc.CatalogId = foreignDTO.CatalogId;
            desc.SavePointId = foreignDTO.SavePointId;
            desc.DiskVarId = foreignDTO.DiskVarId;

            return (result as T);
        }
    }
}
