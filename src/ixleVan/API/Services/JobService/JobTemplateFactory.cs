/*
 * Maps a JobTemplateDTO to the JobTemplate subclass that matches its runtime type, passing the
 * thin flag through to DescriptorMapper.
 */
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.JobService
{
    public class JobTemplateFactory
    {
        public static JobTemplate Create(JobTemplateDTO dto, bool thin)
        {
            if (dto is BackupJobTemplateDTO)
            {
                return DescriptorMapper.FromDTO<BackupJobTemplate>(dto, thin);
            }
            else if (dto is RestoreJobTemplateDTO)
            {
                return DescriptorMapper.FromDTO<RestoreJobTemplate>(dto, thin);
            }
            else if (dto is ReplicationJobTemplateDTO)
            {
                return DescriptorMapper.FromDTO<ReplicationJobTemplate>(dto, thin);
            }
            else
            {
                // Unlike JobFactory, there is no base-type fallback here. A null DTO, or a DTO of
                // any other type, returns null, so callers must check the result.
                return null;
            }
        }
    }
}
