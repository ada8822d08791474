/*
 * Saves lists of TemplateTransportDTO records, deletes one, and lists those tied to a template
 * version id.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using TemplateTransportDTO = Zalvitec.ixleVan.Facade.DTO.TemplateTransportDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface ITemplateTransportDataManager
    {
        /// <summary>
        /// Save only accepts a list, so a single record is saved by wrapping it in a list.
        /// </summary>
        void Save(List<TemplateTransportDTO> bizDtos);

        void Delete(TemplateTransportDTO bizDTO);

        List<TemplateTransportDTO> SelectByTemplateVersionId(Guid templateVersionId);
    }
}
