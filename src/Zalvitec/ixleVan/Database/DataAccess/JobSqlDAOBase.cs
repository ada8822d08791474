namespace Zalvitec.ixleVan.Database.DataAccess
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using Zalvitec.DataAccess;
	using Zalvitec.ixleVan.Database.DataFacade;

	
	/// <summary>
	/// Concrete SqlDAO JobSqlDAO generated from stored procedures.
	/// </summary>
	public abstract class JobSqlDAOBase : DAOBase<JobDTO>
	{
		#region Parameters and Member Variables

		/// <summary>
		/// Parameter JobIdParameter for method vz_JobInsert
		/// Parameter JobIdParameter for method vz_JobSelectByJobId
		/// Parameter JobIdParameter for method vz_JobUpdate
		/// Parameter JobIdParameter for method vz_JobDelete
		/// </summary>
		protected const string JOBID_PARAMETER = "@JobId";

		/// <summary>
		/// Parameter TemplateVersionIdParameter for method vz_JobInsert
		/// Parameter TemplateVersionIdParameter for method vz_JobSelectByTemplateVersionId
		/// Parameter TemplateVersionIdParameter for method vz_JobUpdate
		/// </summary>
		protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";

		/// <summary>
		/// Parameter JobStateIdParameter for method vz_JobInsert
		/// Parameter JobStateIdParameter for method vz_JobSelectByJobStateId
		/// Parameter JobStateIdParameter for method vz_JobUpdate
		/// </summary>
		protected const string JOBSTATEID_PARAMETER = "@JobStateId";

		/// <summary>
		/// Parameter JobStatusIdParameter for method vz_JobInsert
		/// Parameter JobStatusIdParameter for method vz_JobSelectByJobStatusId
		/// Parameter JobStatusIdParameter for method vz_JobUpdate
		/// </summary>
		protected const string JOBSTATUSID_PARAMETER = "@JobStatusId";

		/// <summary>
		/// Parameter JobTypeIdParameter for method vz_JobInsert
		/// Parameter JobTypeIdParameter for method vz_JobSelectByJobTypeId
		/// Parameter JobTypeIdParameter for method vz_JobUpdate
		/// </summary>
		protected const string JOBTYPEID_PARAMETER = "@JobTypeId";

		/// <summary>
		/// Parameter StartTimeParameter for method vz_JobInsert
		/// Parameter StartTimeParameter for method vz_JobSelectByStartTimeAndEndTime
		/// Parameter StartTimeParameter for method vz_JobUpdate
		/// </summary>
		protected const string STARTTIME_PARAMETER = "@StartTime";

		/// <summary>
		/// Parameter EndTimeParameter for method vz_JobInsert
		/// Parameter EndTimeParameter for method vz_JobSelectByStartTimeAndEndTime
		/// Parameter EndTimeParameter for method vz_JobUpdate
		/// </summary>
		protected const string ENDTIME_PARAMETER = "@EndTime";

		/// <summary>
		/// Parameter ErrorParameter for method vz_JobInsert
		/// Parameter ErrorParameter for method vz_JobUpdate
		/// </summary>
		protected const string ERROR_PARAMETER = "@Error";

		protected const string CUTOFFDATE_PARAMETER = "@CutoffDate";

		/// <summary>
		/// Ordinal positions of each column in the current result set. FillGeneratedColumns writes
		/// them and the Populate methods read them. They start at 0 and every query on this
		/// instance overwrites them, so two overlapping reads on one instance would share the same
		/// values.
		/// </summary>
		protected int jobIdColumn;
		protected int templateVersionIdColumn;
		protected int jobStateIdColumn;
		protected int jobStatusIdColumn;
		protected int jobTypeIdColumn;
		protected int startTimeColumn;
		protected int endTimeColumn;
		protected int errorColumn;

		#endregion


		#region Constructors


		/// <summary>
		/// The constructor is internal, so only types in this assembly can derive from this
		/// abstract class.
		/// </summary>
		internal JobSqlDAOBase()
		{
		}


		#endregion


		#region DB Call Methods


		/// <summary>
		/// Call vz_JobInsert
		/// </summary>
		public override void Insert(JobDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobInsert");

			// The caller supplies JobId from the DTO, so the key is chosen on the client side and
			// nothing is read back after the insert.
			database.AddInParameter(dbCommand, JOBID_PARAMETER, DbType.Guid, dto.JobId);
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
			// State, status and type ids are sent as DbType.Byte, so each value must lie in the
			// range 0–255.
			database.AddInParameter(dbCommand, JOBSTATEID_PARAMETER, DbType.Byte, dto.JobStateId);
			database.AddInParameter(dbCommand, JOBSTATUSID_PARAMETER, DbType.Byte, dto.JobStatusId);
			database.AddInParameter(dbCommand, JOBTYPEID_PARAMETER, DbType.Byte, dto.JobTypeId);
			database.AddInParameter(dbCommand, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
			database.AddInParameter(dbCommand, ENDTIME_PARAMETER, DbType.DateTime, dto.EndTime);
			database.AddInParameter(dbCommand, ERROR_PARAMETER, DbType.String, dto.Error);

			// When a current transaction exists, the command runs inside it and commits or rolls
			// back with the other work in that transaction. Otherwise it runs on its own.
			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			// This line is reached only if ExecuteNonQuery did not throw, so a failed insert
			// leaves the DTO's state flag unchanged.
			dto.MarkOld();
		}


		/// <summary>
		/// Call vz_JobSelectByJobId
		/// </summary>
		public JobDTO SelectByJobId(Guid jobId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobSelectByJobId");
			
			database.AddInParameter(dbCommand, JOBID_PARAMETER, DbType.Guid, jobId);

			// The reader is disposed when the using block exits, including on the return inside
			// it.
			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				// Column positions must be resolved before any row is read, because the Populate
				// methods index by these fields.
				FillGeneratedColumns(dataReader);
				// Returns null when no row matches. If the procedure yields several rows, only the
				// first is used.
				return PopulateGeneratedDTO(dataReader);
			}
		}


		/// <summary>
		/// Call vz_JobSelectAll
		/// </summary>
		public List<JobDTO> SelectAll()
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobSelectAll");


			List<JobDTO> dtoList;
			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				// A result with no rows gives an empty list, never null.
				dtoList = PopulateGeneratedDTOList(dataReader);
			}

			return dtoList;
		}


		/// <summary>
		/// Call vz_JobSelectByJobStateId
		/// </summary>
		public List<JobDTO> SelectByJobStateId(Byte jobStateId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobSelectByJobStateId");
			
			// The value is passed as Byte, the same width used on insert and update.
			database.AddInParameter(dbCommand, JOBSTATEID_PARAMETER, DbType.Byte, jobStateId);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				return PopulateGeneratedDTOList(dataReader);
			}
		}


		/// <summary>
		/// Call vz_JobSelectByJobStatusId
		/// </summary>
		public List<JobDTO> SelectByJobStatusId(Byte jobStatusId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobSelectByJobStatusId");
			
			database.AddInParameter(dbCommand, JOBSTATUSID_PARAMETER, DbType.Byte, jobStatusId);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				return PopulateGeneratedDTOList(dataReader);
			}
		}


		/// <summary>
		/// Call vz_JobSelectByJobTypeId
		/// </summary>
		public List<JobDTO> SelectByJobTypeId(Byte jobTypeId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobSelectByJobTypeId");
			
			database.AddInParameter(dbCommand, JOBTYPEID_PARAMETER, DbType.Byte, jobTypeId);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				return PopulateGeneratedDTOList(dataReader);
			}
		}


		/// <summary>
		/// Call vz_JobSelectByTemplateVersionId
		/// </summary>
		public List<JobDTO> SelectByTemplateVersionId(Guid templateVersionId)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobSelectByTemplateVersionId");
			
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				return PopulateGeneratedDTOList(dataReader);
			}
		}


		/// <summary>
		/// Call vz_JobSelectByStartTimeAndEndTime
		/// </summary>
		public List<JobDTO> SelectByStartTimeAndEndTime(DateTime startTime, DateTime endTime)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobSelectByStartTimeAndEndTime");
			
			database.AddInParameter(dbCommand, STARTTIME_PARAMETER, DbType.DateTime, startTime);
			// Both bounds are sent exactly as given. Which rows match is decided by the procedure.
			database.AddInParameter(dbCommand, ENDTIME_PARAMETER, DbType.DateTime, endTime);

			using (INullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				FillGeneratedColumns(dataReader);
				return PopulateGeneratedDTOList(dataReader);
			}
		}


		/// <summary>
		/// Call vz_JobUpdate
		/// </summary>
		public override void Update(JobDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobUpdate");

			// Every column is sent, not only the ones that changed, with JobId identifying the
			// row.
			database.AddInParameter(dbCommand, JOBID_PARAMETER, DbType.Guid, dto.JobId);
			database.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
			database.AddInParameter(dbCommand, JOBSTATEID_PARAMETER, DbType.Byte, dto.JobStateId);
			database.AddInParameter(dbCommand, JOBSTATUSID_PARAMETER, DbType.Byte, dto.JobStatusId);
			database.AddInParameter(dbCommand, JOBTYPEID_PARAMETER, DbType.Byte, dto.JobTypeId);
			database.AddInParameter(dbCommand, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
			database.AddInParameter(dbCommand, ENDTIME_PARAMETER, DbType.DateTime, dto.EndTime);
			database.AddInParameter(dbCommand, ERROR_PARAMETER, DbType.String, dto.Error);

			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}

			// This line is reached only when the update did not throw.
			dto.MarkOld();
		}


		/// <summary>
		/// Call vz_JobDelete
		/// </summary>
		public override void Delete(JobDTO dto)
		{
			Database database = GetDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("vz_JobDelete");

			// Only JobId is needed to identify the row to delete.
			database.AddInParameter(dbCommand, JOBID_PARAMETER, DbType.Guid, dto.JobId);

			DbTransaction transaction = database.GetCurrentTransaction();
			if (transaction != null)
			{
				database.ExecuteNonQuery(dbCommand, transaction);
			}
			else
			{
				using (DbConnection connection = database.CreateConnection())
				{
					connection.Open();
					database.ExecuteNonQuery(dbCommand);
				}
			}
			
			// After a successful delete the DTO is flagged new again, which reverses the MarkOld
			// that Insert and the loaders apply.
			dto.MarkNew();
		}


		#endregion
		#region PopulateGeneratedDTO


		/// <summary>
		/// Creates a list of JobDTO objects from a populated INullableDataReader, filling generated columns.
		/// </summary>
		protected List<JobDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
		{
			List<JobDTO> dtoList = new List<JobDTO>();

			while (rdr.Read())
			{
				// Argument order must match the JobDTO constructor. StartTime is read as non-null,
				// while EndTime and Error use the nullable getters.
				JobDTO dto = new JobDTO(
					rdr.GetGuid(this.jobIdColumn),
					rdr.GetGuid(this.templateVersionIdColumn),
					rdr.GetByte(this.jobStateIdColumn),
					rdr.GetByte(this.jobStatusIdColumn),
					rdr.GetByte(this.jobTypeIdColumn),
					rdr.GetDateTime(this.startTimeColumn),
					rdr.GetNullableDateTime(this.endTimeColumn),
					rdr.GetNullableString(this.errorColumn));

				// Rows loaded from the database are flagged old, the same as after Insert or
				// Update.
				dto.MarkOld();
				dtoList.Add(dto);
			}

			return dtoList;
		}


		/// <summary>
		/// Creates a JobDTO object from a populated INullableDataReader, filling generated columns.
		/// </summary>
		protected JobDTO PopulateGeneratedDTO(INullableDataReader rdr)
		{
			// Stays null when the reader returns no row.
			JobDTO dto = null;
			if (rdr.Read())
			{
				dto = new JobDTO(
					rdr.GetGuid(this.jobIdColumn),
					rdr.GetGuid(this.templateVersionIdColumn),
					rdr.GetByte(this.jobStateIdColumn),
					rdr.GetByte(this.jobStatusIdColumn),
					rdr.GetByte(this.jobTypeIdColumn),
					rdr.GetDateTime(this.startTimeColumn),
					rdr.GetNullableDateTime(this.endTimeColumn),
					rdr.GetNullableString(this.errorColumn));

				dto.MarkOld();
			}

			return dto;
		}


		/// <summary>
		/// Fills generated columns from a populated IDataReader, possibly from a join class.
		/// </summary>
		protected void FillGeneratedColumns(IDataReader rdr)
		{
			// Columns are found by name, not by position. The procedure may therefore return them
			// in any order or add extra joined columns, which simply fall through the switch. A
			// column missing from the result keeps the index stored last, which is 0 initially.
			for(int i = 0; i < rdr.FieldCount; i++)
			{
				// A string switch compares names exactly, so the case of each column name must
				// match.
				switch (rdr.GetName(i))
				{
					case "JobId":
						this.jobIdColumn = i;
						break;
					case "TemplateVersionId":
						this.templateVersionIdColumn = i;
						break;
					case "JobStateId":
						this.jobStateIdColumn = i;
						break;
					case "JobStatusId":
						this.jobStatusIdColumn = i;
						break;
					case "JobTypeId":
						this.jobTypeIdColumn = i;
						break;
					case "StartTime":
						this.startTimeColumn = i;
						break;
					case "EndTime":
						this.endTimeColumn = i;
						break;
					case "Error":
						this.errorColumn = i;
						break;
				}
			}
		}


		#endregion
	}
}
