/*
 * Builds a Job from a facade JobDTO. It tests the DTO's runtime type and asks DescriptorMapper for
 * the matching Job subclass. A null DTO returns null before any mapping is attempted.
 */
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.JobService.Backup;
using ixleVan.API.Services.JobService.Replication;
using ixleVan.API.Services.JobService.Restore;
using ixleVan.API.Services.Mapping;

namespace ixleVan.API.Services.JobService
{
    public class JobFactory
    {
        public static Job Create(JobDTO dto, bool thin)
        {
            if (dto == null)
                return null;

            if (dto is BackupJobDTO)
            {
                return DescriptorMapper.FromDTO<BackupJob>(dto, thin);
            }
            else if (dto is RestoreJobDTO)
            {
                return DescriptorMapper.FromDTO<RestoreJob>(dto, thin);
            }
            else if (dto is ReplicationJobDTO)
            {
                return DescriptorMapper.FromDTO<ReplicationJob>(dto, thin);
            }

            // A DTO that is none of the three subtypes is mapped against the base Job type.
            return DescriptorMapper.FromDTO<Job>(dto, thin);
        }
    }
}
