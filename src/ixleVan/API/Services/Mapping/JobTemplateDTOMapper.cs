using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.Mapping
{
    /// <summary>
    /// Converts a <see cref="Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO"/> to a <see cref="JobTemplate"/>
    /// </summary>
    public abstract class JobTemplateDTOMapper : DescriptorDTOMapper
    {
        /// <summary>
        /// Converts from <param name="dto"/> to <typeparamref name="T"/>
        /// </summary>
        /// <param name="dto">The passed in DTO</param>
        /// <param name="thin">Return the full object or not</param>
        /// <typeparam name="T">The type of <see cref="ixleVan.API.Types.Job.JobTemplate"/> to return</typeparam>
        /// <returns>An instance of the passed in generic</returns>
        /// <exception cref="ArgumentException">If passed in dto is not of type <see cref="Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO"/></exception>
        /// <exception cref="InvalidOperationException">If generic used in assignment is not of type <see cref="JobTemplate"/></exception>
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            JobTemplateDTO foreignDTO = dto as JobTemplateDTO;
            JobTemplate desc = (GetReturnObject<T>()) as JobTemplate;

            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from JobTemplateDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type JobTemplate.");

            desc.CreateDate = foreignDTO.CreatedDate;
            desc.Description = foreignDTO.Description;
            desc.IsCurrent = foreignDTO.IsCurrent;
            desc.IsDeleted = foreignDTO.IsDeleted;
            desc.IsEnabled = foreignDTO.IsEnabled;
            desc.JobName = foreignDTO.Name;
            desc.NotificationList = foreignDTO.NotificationList;

            if (foreignDTO.RecurrenceSchedule != null)
            {
                desc.Schedule = DescriptorDTOMapperFactory.Create(foreignDTO.RecurrenceSchedule).FromDTO<Schedule>(foreignDTO.RecurrenceSchedule, thin);
            }

            desc.TemplateVersionID = foreignDTO.TemplateVersionId;


            desc.Id = foreignDTO.ID.ToString();
            switch (foreignDTO.JobAction)
            {
                case Zalvitec.ixleVan.Facade.Enumerations.JobActionTypes.RunOnSchedule:
                    desc.JobAction = JobActionType.RunOnSchedule;
                    break;
                case Zalvitec.ixleVan.Facade.Enumerations.JobActionTypes.RunNow:
                    desc.JobAction = JobActionType.RunNow;
                    break;
            }
            return (desc as T);
        }

        /// <summary>
        /// Assigns the values of <param name="desc"/> to <param name="foreignDTO"/>, for the ToDTO of each template type
        /// </summary>
        protected static JobTemplateDTO MapToDTO(JobTemplate desc, JobTemplateDTO foreignDTO)
        {
            if (desc == null)
                throw new ArgumentException("Can only convert from JobTemplate.");

            foreignDTO.CreatedDate = desc.CreateDate;
            foreignDTO.Description = desc.Description;
            foreignDTO.IsCurrent = desc.IsCurrent;
            foreignDTO.IsDeleted = desc.IsDeleted;
            foreignDTO.IsEnabled = desc.IsEnabled;
            foreignDTO.Name = desc.JobName;
            foreignDTO.NotificationList = desc.NotificationList;

            if (desc.Schedule != null)
            {
                foreignDTO.RecurrenceSchedule = desc.Schedule.ToDTO<Zalvitec.ixleVan.Facade.Scheduling.RecurrenceDTO>();
            }

            foreignDTO.TemplateVersionId = desc.TemplateVersionID;

            switch (desc.JobAction)
            {
                case JobActionType.RunOnSchedule:
                    foreignDTO.JobAction = Zalvitec.ixleVan.Facade.Enumerations.JobActionTypes.RunOnSchedule;
                    break;
                case JobActionType.RunNow:
                    foreignDTO.JobAction = Zalvitec.ixleVan.Facade.Enumerations.JobActionTypes.RunNow;
                    break;
            }
            return foreignDTO;
        }
    }
}
