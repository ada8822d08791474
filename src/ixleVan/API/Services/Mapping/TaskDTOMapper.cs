using System;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Services.JobService;
using Task = ixleVan.API.Services.JobService.Task;

namespace ixleVan.API.Services.Mapping
{
	public class TaskDTOMapper : DescriptorDTOMapper
	{
		/// <summary>
		/// Maps a Task instance to a TaskDTO instance.
		/// </summary>
		/// <typeparam name="T">Must be of type JobTaskDTO.</typeparam>
		/// <param name="descriptor">A Task instance.</param>
		/// <returns>Returns a JobTaskDTO instance.</returns>
		public override T ToDTO<T>(object descriptor)
		{
			// T must be JobTaskDTO or a subclass. Otherwise the cast yields null and an
			// ArgumentException is thrown.
			T taskDTO = GetReturnObject<T>();
			JobTaskDTO jobTaskDTO = taskDTO as JobTaskDTO;
			Task task = descriptor as Task;
			if (jobTaskDTO == null || task == null)
				throw new ArgumentException("Can only convert from Task to JobTaskDTO.");

			jobTaskDTO.ParentJobID = task.ParentJobID;
			jobTaskDTO.Status = DescriptorMapper.ToDTO<JobTaskStatusDTO>(task.Status);
			jobTaskDTO.TaskName = task.TaskName;

			jobTaskDTO.FinishedOn = task.FinishedOn;
			jobTaskDTO.RunImmediateIgnoreLocks = task.RunImmediateIgnoreLocks;
			jobTaskDTO.StartedOn = task.StartedOn;
			jobTaskDTO.Step = task.Step;
			jobTaskDTO.TaskName = task.TaskName;
			jobTaskDTO.TaskPriority = task.TaskPriority;
			jobTaskDTO.MachineName = task.VmName;
			jobTaskDTO.MachineUUID = task.VmUUID;

			// task.Id must be a GUID string. A null Id or a malformed one throws here instead of
			// producing a DTO.
			jobTaskDTO.ID = new Guid( task.Id );

			return taskDTO;
		}

		/// <summary>
		/// Maps a JobTaskDTO instance to a Task instance.
		/// </summary>
		/// <typeparam name="T">Must be of handle type Task.</typeparam>
		/// <param name="dto">A JobTaskDTO instance.</param>
		/// <returns>Returns a JobTask instance.</returns>
		public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
		{
			JobTaskDTO jobTask = dto as JobTaskDTO;
			// The returned object is built for T and must be a Task. A DTO that is not a
			// JobTaskDTO also fails.
			Task task = GetReturnObject<T>() as Task;
			if (jobTask == null || task == null)
				throw new ArgumentException();

			task.TaskName = jobTask.TaskName;
			task.ParentJobID = jobTask.ParentJobID;
			// The status is mapped through the shared mapper, so the nested conversion rules apply
			// here too.
			task.Status = DescriptorMapper.FromDTO<global::ixleVan.API.Services.JobService.TaskStatus>(jobTask.Status, thin);

			task.FinishedOn = jobTask.FinishedOn;
			task.RunImmediateIgnoreLocks = jobTask.RunImmediateIgnoreLocks;
			task.StartedOn = jobTask.StartedOn;
			task.Step = jobTask.Step;
			task.TaskName = jobTask.TaskName;
			task.TaskPriority = jobTask.TaskPriority;
			task.VmName = jobTask.MachineName;
			task.VmUUID = jobTask.MachineUUID;

            // Guid.ToString() gives the hyphenated 36-character form, such as
            // "00000000-0000-0000-0000-000000000000". This form parses back in ToDTO.
            task.Id = jobTask.ID.ToString();
			
			return task as T;
		}
	}
}
