/*
 * Converts a Job into the DTO type that matches its runtime subtype, handing the actual mapping to
 * DescriptorMapper.
 */
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.JobService.Backup;
using ixleVan.API.Services.JobService.Replication;
using ixleVan.API.Services.JobService.Restore;
using ixleVan.API.Services.Mapping;

namespace ixleVan.API.Services.JobService
{
    public class JobDTOFactory
    {
        public static JobDTO Create(Job job)
        {
            // The type checks run in order and the first match wins; a null job matches none of
            // them.
            if (job is BackupJob)
            {
                return DescriptorMapper.ToDTO<BackupJobDTO>(job);
            }
            if (job is ReplicationJob)
            {
                return DescriptorMapper.ToDTO<ReplicationJobDTO>(job);
            }
            if (job is RestoreJob)
            {
                return DescriptorMapper.ToDTO<RestoreJobDTO>(job);
            }

            // Any other Job, or a null one, falls back to the base JobDTO mapping.
            return DescriptorMapper.ToDTO<JobDTO>(job);
        }
    }
}
