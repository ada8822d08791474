/*
 * Does the reverse of JobTemplateFactory: maps a JobTemplate to the DTO type that matches its
 * runtime subclass through DescriptorMapper.ToDTO. Any other template falls back to the base
 * JobTemplateDTO.
 */
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.JobService
{
    public class JobTemplateDTOFactory
    {
        public static JobTemplateDTO Create(JobTemplate job)
        {
            if (job is BackupJobTemplate)
            {
                return DescriptorMapper.ToDTO<BackupJobTemplateDTO>(job);
            }
            else if (job is RestoreJobTemplate)
            {
                return DescriptorMapper.ToDTO<RestoreJobTemplateDTO>(job);
            }
            else if (job is ReplicationJobTemplate)
            {
                return DescriptorMapper.ToDTO<ReplicationJobTemplateDTO>(job);
            }
            else
            {
                // A null job also ends up here, because every is test fails on null.
                return DescriptorMapper.ToDTO<JobTemplateDTO>(job);
            }
        }
    }
}
