/*
 * Saves restore job templates and loads them by template id, by template version id, as every
 * version, or as all current templates. Two translation overloads assemble a template from its
 * db-side records.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IRestoreTemplateDataManager
    {
        /// <summary>
        /// Takes the base type, so any subtype of RestoreJobTemplateBaseDTO can be passed to this
        /// one method.
        /// </summary>
        void Save(RestoreJobTemplateBaseDTO bizDTO);

        RestoreJobTemplateBaseDTO GetCurrentRestoreJobTemplateByTemplateId(Guid templateId);

        RestoreJobTemplateBaseDTO GetRestoreJobTemplateByTemplateVersionId(Guid templateVersionId);

        List<RestoreJobTemplateBaseDTO> GetAllRestoreTemplatesByTemplateId(Guid templateId);
        List<RestoreJobTemplateBaseDTO> GetAllCurrentRestoreTemplates(bool includeDeleted);

        /// <summary>
        /// This overload takes VirtualSavePointDTO items and fills a RestoreJobTemplateDTO in
        /// place.
        /// </summary>
        void TranslateFromDbToBiz(TemplateDTO fromDbTemplateDTO, TemplateVersionDTO fromDbTemplateVersionDTO, List<NotificationDTO> fromDbNotificationDTOs, RecurrenceDTO fromDbRecurrenceDTO, RestoreTemplateDTO fromDbRestoreTemplateDTO, List<RestoreTemplateTaskDTO> fromDbRestoreTemplateTaskDTOs, List<VirtualSavePointDTO> fromBizSavePointDTOs, List<VmDeviceMappingDTO> fromDbVmDeviceMappingDTOs, RestoreJobTemplateDTO toBizRestoreJobTemplateDTO);
        /// <summary>
        /// Takes the same record arguments as the overload above, but with PhysicalSavePointDTO
        /// items and a PhysicalRestoreJobTemplateDTO target. The compiler picks between the two
        /// overloads from the static types of these arguments.
        /// </summary>
        void TranslateFromDbToBiz(TemplateDTO fromDbTemplateDTO, TemplateVersionDTO fromDbTemplateVersionDTO, List<NotificationDTO> fromDbNotificationDTOs, RecurrenceDTO fromDbRecurrenceDTO, RestoreTemplateDTO fromDbRestoreTemplateDTO, List<RestoreTemplateTaskDTO> fromDbRestoreTemplateTaskDTOs, List<PhysicalSavePointDTO> fromBizSavePointDTOs, List<VmDeviceMappingDTO> fromDbVmDeviceMappingDTOs, PhysicalRestoreJobTemplateDTO toBizRestoreJobTemplateDTO);
    }
}
