/*
 * Loads backup tasks for one job, task type and task status through a stored procedure and returns
 * each row as an AllDbBackupTaskDTO that bundles a BackupTaskDTO, a TaskDTO and the repository
 * name. Column positions are resolved once per result set, before any row is read. The inherited
 * generated columns are filled through FillGeneratedColumns, and the RepositoryName ordinal goes
 * into an instance field that GetRepositoryName reads later. Each row is then read from the same
 * reader by three helpers, one of which uses a short-lived TaskSqlDAO to parse the task columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
	/// <summary>
	/// DataAccessObject for BackupTasks.
	/// </summary>
	public class BackupTaskSqlDAO : BackupTaskSqlDAOBase
	{
		protected const string JobIdParameter = "@JobId";
		protected const string TaskStatusIdParameter = "@TaskStatusId";
		protected const string TaskTypeIdParameter = "@TaskTypeId";

		/// <summary>
		/// Ordinal of the RepositoryName column, set by GetGeneratedColumnIds and read by
		/// GetRepositoryName; if a result set has no column of that exact name, it keeps its
		/// earlier value, which is 0 on a new instance.
		/// </summary>
		private int _repositoryNameColumn;

		public IList<AllDbBackupTaskDTO> SelectByJobIdAndTaskTypeIdAndTaskStatusId(Guid jobId, int taskTypeId, int taskStatusId)
		{
			var db = GetDatabase();
			var selectProc = db.GetStoredProcCommand("vz__BackupTaskSelectByJobIdAndTaskTypeIdAndTaskStatusId");
			db.AddInParameter(selectProc, JobIdParameter, DbType.Guid, jobId);
		    db.AddInParameter(selectProc, TaskTypeIdParameter, DbType.Int32, taskTypeId);
		    db.AddInParameter(selectProc, TaskStatusIdParameter, DbType.Int32, taskStatusId);

			// The reader is disposed when the list is returned, and a result with no rows yields
			// an empty list rather than null.
			using (var rdr = new NullableDataReader(db.ExecuteReader(selectProc)))
			{
				// Must run before the first Read so that the column ordinals used by the helpers
				// below are set for this result set.
				GetGeneratedColumnIds(rdr);
				var backupTaskList = new List<AllDbBackupTaskDTO>();

				while (rdr.Read())
				{   
					var backupTaskDto = GetBackupTaskDto(rdr);
					var taskDto = GetTaskDto(rdr);

					var repositoryName = GetRepositoryName(rdr);
					
					backupTaskList.Add(new AllDbBackupTaskDTO(backupTaskDto, taskDto, repositoryName));
				}
				return (backupTaskList);
			}

		}

		private void GetGeneratedColumnIds(IDataReader rdr)
		{
			FillGeneratedColumns(rdr);
			for (var i = 0; i < rdr.FieldCount; i++)
			{
				var name = rdr.GetName(i);
				switch (name)
				{
					// The switch compares names case-sensitively, so the procedure must return a
					// column named exactly RepositoryName.
					case "RepositoryName":
						_repositoryNameColumn = i;
						break;
				}
			}

		}

		private BackupTaskDTO GetBackupTaskDto(INullableDataReader rdr)
		{
			var backupTask = new BackupTaskDTO(rdr.GetGuid(taskIdColumn),
												 rdr.GetNullableGuid(inventorySourceConnectionIdColumn),
												 rdr.GetGuid(repositoryIdColumn), rdr.GetNullableGuid(savePointIdColumn));
			backupTask.MarkOld();
			return backupTask;
		}

		private static TaskDTO GetTaskDto(INullableDataReader rdr)
		{
			TaskDTO taskDto;
			// A TaskSqlDAO is created and disposed for every row, only to parse the task columns
			// from the same reader while it sits on the current row.
			using (var taskSql = new TaskSqlDAO())
			{
				taskDto = taskSql.GetTaskFromReader(rdr);
			}

			taskDto.MarkOld();
			return taskDto;
		}

		private string GetRepositoryName(INullableDataReader rdr)
		{
			return rdr.GetString(_repositoryNameColumn);
		}

		/// <summary>
		/// Denormalizes the BackupTaskDTO. Just has the foreign key from the SQL Back up task table,
		/// but also has a name instead of Gui.
		/// </summary>
		public class AllDbBackupTaskDTO
		{
			public AllDbBackupTaskDTO(BackupTaskDTO backupTaskDto,
					  TaskDTO taskDto,
					  string repositoryName)
			{
				BackupTaskDto = backupTaskDto;
				TaskDto = taskDto;
				RepositoryName = repositoryName;
			}

			public string RepositoryName { get; private set; }

			public BackupTaskDTO BackupTaskDto { get; private set; }

			public TaskDTO TaskDto { get; private set; }
		}
	}
}
