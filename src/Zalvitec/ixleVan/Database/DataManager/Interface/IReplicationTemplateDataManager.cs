/*
 * Saves replication job templates and loads them by template version id, by the current version of
 * a template id, as every version of one template, or as all current templates.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IReplicationTemplateDataManager
    {
        void Save(ReplicationJobTemplateDTO bizDTO);

        ReplicationJobTemplateDTO GetReplicationJobTemplateByTemplateVersionId(Guid templateVersionId);
        ReplicationJobTemplateDTO GetCurrentReplicationJobTemplateByTemplateId(Guid templateId);

        List<ReplicationJobTemplateDTO> GetAllReplicationTemplatesByTemplateId(Guid templateId);
        /// <summary>
        /// includeDeleted is the only argument, so one call covers listings with and without
        /// deleted templates.
        /// </summary>
        List<ReplicationJobTemplateDTO> GetAllCurrentReplicationTemplates(bool includeDeleted);
    }
}
