using System;
using ixleVan.API.Services.JobService;
using ixleVan.API.Services.JobService.Backup;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.Mapping
{
	public class BackupJobDTOMapper : JobDTOMapper
	{
		/// <summary>
		/// Maps a BackupJobDTO instance to a BackupJob instance.
		/// </summary>
		/// <typeparam name="T">Must be of handle type BackupJob.</typeparam>
		/// <param name="dto">A BackupJobDTO instance.</param>
		/// <returns>Returns a BackupJob instance.</returns>
		public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
		{
			BackupJob job = base.FromDTO<BackupJob>(dto, thin);

			Zalvitec.ixleVan.Facade.Jobs.BackupJobDTO jobDTO = dto as Zalvitec.ixleVan.Facade.Jobs.BackupJobDTO;
			if (job == null || jobDTO == null)
				throw new ArgumentException("Can only operate on BackupJobDTO and return BackupJob.");

			// The name is parsed as JobTypes, then cast to JobType by its numeric value. Both
			// enums must therefore share values for each name.
			job.JobType = (JobType)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Enumerations.JobTypes), jobDTO.JobType.ToString());

			// The base mapping always yields a BackupJob, so this is null when T is not compatible
			// with BackupJob.
			return job as T;
		}
	}
}
