/*
 * Reads and writes job search template rows through stored procedures, converting each row to and
 * from a JobSearchTemplateDTO. Insert and Update bind every DTO value as a named parameter, and
 * Delete binds only the key. Each write runs in the database's current transaction when there is
 * one and then changes the DTO's state. The select methods each run one procedure and call
 * FillGeneratedColumns to record column ordinals in instance fields. PopulateGeneratedDTO or
 * PopulateGeneratedDTOList then builds DTOs from those ordinals, which requires that order on the
 * same reader.
 */
namespace Zalvitec.ixleVan.Database.DataAccess {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections.Generic;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;
    
    
    /// <summary>
    /// Implements the DAOBase write operations for JobSearchTemplateDTO and adds a query for the
    /// key and for each of the filter columns a template stores, plus a full-table query.
    /// </summary>
    public abstract class JobSearchTemplateSqlDAOBase : DAOBase<JobSearchTemplateDTO> {
        
        /// <summary>
        /// Each constant is the named parameter the stored procedures receive, so a change here
        /// must match the procedure definition; most are also used alone as the single parameter of
        /// one of the lookup methods.
        /// </summary>
        protected const string JOBSEARCHTEMPLATEID_PARAMETER = "@JobSearchTemplateId";
        
        protected const string NAME_PARAMETER = "@Name";
        
        protected const string JOBSEARCHTEMPLATETYPEID_PARAMETER = "@JobSearchTemplateTypeId";
        
        protected const string JOBTYPEID_PARAMETER = "@JobTypeId";
        
        protected const string JOBSTATUSID_PARAMETER = "@JobStatusId";
        
        protected const string TASKSTATUSID_PARAMETER = "@TaskStatusId";
        
        protected const string FROMDATE_PARAMETER = "@FromDate";
        
        protected const string TODATE_PARAMETER = "@ToDate";
        
        protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
        
        protected const string VIRTUALMACHINENAME_PARAMETER = "@VirtualMachineName";
        
        protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
        
        /// <summary>
        /// The ordinal fields are written by FillGeneratedColumns and read by the Populate methods;
        /// each stays 0 on a new instance until a result set contains its column, and otherwise
        /// keeps the value from the last query that did.
        /// </summary>
        protected int jobSearchTemplateIdColumn;
        
        protected int nameColumn;
        
        protected int jobSearchTemplateTypeIdColumn;
        
        protected int jobTypeIdColumn;
        
        protected int jobStatusIdColumn;
        
        protected int taskStatusIdColumn;
        
        protected int fromDateColumn;
        
        protected int toDateColumn;
        
        protected int inventorySourceConnectionIdColumn;
        
        protected int virtualMachineNameColumn;
        
        protected int repositoryIdColumn;
        
        /// <summary>
        /// The internal constructor limits derivation of this abstract class to types in the same
        /// assembly.
        /// </summary>
        internal JobSearchTemplateSqlDAOBase() {
        }
        
        /// <summary>
        /// Binds all eleven template values, including the optional filters, to the insert
        /// procedure; the type ids go as Byte and the connection and repository references as Guid,
        /// matching the getters used in the Populate methods.
        /// </summary>
        public override void Insert(JobSearchTemplateDTO dto) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateInsert");
            database.AddInParameter(cmd, JOBSEARCHTEMPLATEID_PARAMETER, DbType.Guid, dto.JobSearchTemplateId);
            database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
            database.AddInParameter(cmd, JOBSEARCHTEMPLATETYPEID_PARAMETER, DbType.Byte, dto.JobSearchTemplateTypeId);
            database.AddInParameter(cmd, JOBTYPEID_PARAMETER, DbType.Byte, dto.JobTypeId);
            database.AddInParameter(cmd, JOBSTATUSID_PARAMETER, DbType.Byte, dto.JobStatusId);
            database.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Byte, dto.TaskStatusId);
            database.AddInParameter(cmd, FROMDATE_PARAMETER, DbType.DateTime, dto.FromDate);
            database.AddInParameter(cmd, TODATE_PARAMETER, DbType.DateTime, dto.ToDate);
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            database.AddInParameter(cmd, VIRTUALMACHINENAME_PARAMETER, DbType.String, dto.VirtualMachineName);
            database.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
            // With a current transaction, the insert commits or rolls back with the surrounding
            // work; without one, it runs on its own.
            DbTransaction transaction = database.GetCurrentTransaction();
            if ((transaction != null)) {
                database.ExecuteNonQuery(cmd, transaction);
            }
            else {
                // The using block disposes this connection when the call returns or throws.
                using (DbConnection connection = database.CreateConnection()) {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            // Reached only if the insert did not throw, so a failed write leaves the DTO's state
            // as it was.
            dto.MarkOld();
        }
        
        /// <summary>
        /// Returns the template with the given key, or null when the procedure returns no rows;
        /// only the first row is read if more come back.
        /// </summary>
        public JobSearchTemplateDTO SelectByJobSearchTemplateId(System.Guid jobSearchTemplateId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectByJobSearchTemplateId");
            database.AddInParameter(cmd, JOBSEARCHTEMPLATEID_PARAMETER, DbType.Guid, jobSearchTemplateId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                // Ordinals come from this reader's own column list, so they must be refreshed
                // before rows are read even though an earlier query may already have set them.
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTO(rdr);
            }
        }
        
        /// <summary>
        /// Returns every template row, or an empty list; storing the result in a local lets the
        /// reader be disposed before the method returns.
        /// </summary>
        public System.Collections.Generic.List<JobSearchTemplateDTO> SelectAll() {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectAll");
            System.Collections.Generic.List<JobSearchTemplateDTO> functionReturnValue;
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                functionReturnValue = this.PopulateGeneratedDTOList(rdr);
            }
            return functionReturnValue;
        }
        
        /// <summary>
        /// Returns templates whose InventorySourceConnectionId column matches the given id; the
        /// result is empty when none match.
        /// </summary>
        public System.Collections.Generic.List<JobSearchTemplateDTO> SelectByInventorySourceConnectionId(System.Guid inventorySourceConnectionId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectByInventorySourceConnectionId");
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTOList(rdr);
            }
        }
        
        /// <summary>
        /// Filters by the template type id, which every row carries as a non-nullable byte.
        /// </summary>
        public System.Collections.Generic.List<JobSearchTemplateDTO> SelectByJobSearchTemplateTypeId(byte jobSearchTemplateTypeId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectByJobSearchTemplateTypeId");
            database.AddInParameter(cmd, JOBSEARCHTEMPLATETYPEID_PARAMETER, DbType.Byte, jobSearchTemplateTypeId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTOList(rdr);
            }
        }
        
        /// <summary>
        /// Filters by job status id, a column that can be null in a row; the parameter here is a
        /// plain byte, so this method cannot ask for null-status rows.
        /// </summary>
        public System.Collections.Generic.List<JobSearchTemplateDTO> SelectByJobStatusId(byte jobStatusId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectByJobStatusId");
            database.AddInParameter(cmd, JOBSTATUSID_PARAMETER, DbType.Byte, jobStatusId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTOList(rdr);
            }
        }
        
        /// <summary>
        /// Filters by job type id; like the other byte filters, it returns an empty list, not null,
        /// when nothing matches.
        /// </summary>
        public System.Collections.Generic.List<JobSearchTemplateDTO> SelectByJobTypeId(byte jobTypeId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectByJobTypeId");
            database.AddInParameter(cmd, JOBTYPEID_PARAMETER, DbType.Byte, jobTypeId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTOList(rdr);
            }
        }
        
        /// <summary>
        /// Filters by repository id, passed as Guid to match the nullable Guid column read in the
        /// Populate methods.
        /// </summary>
        public System.Collections.Generic.List<JobSearchTemplateDTO> SelectByRepositoryId(System.Guid repositoryId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectByRepositoryId");
            database.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTOList(rdr);
            }
        }
        
        /// <summary>
        /// Filters by task status id; the same FillGeneratedColumns then PopulateGeneratedDTOList
        /// sequence as the other list queries builds the result.
        /// </summary>
        public System.Collections.Generic.List<JobSearchTemplateDTO> SelectByTaskStatusId(byte taskStatusId) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateSelectByTaskStatusId");
            database.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Byte, taskStatusId);
            using (INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd))) {
                this.FillGeneratedColumns(rdr);
                return this.PopulateGeneratedDTOList(rdr);
            }
        }
        
        /// <summary>
        /// Binds the same eleven values as Insert, with JobSearchTemplateId as the key the update
        /// procedure matches on, then uses the same transaction branch and MarkOld step.
        /// </summary>
        public override void Update(JobSearchTemplateDTO dto) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateUpdate");
            database.AddInParameter(cmd, JOBSEARCHTEMPLATEID_PARAMETER, DbType.Guid, dto.JobSearchTemplateId);
            database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
            database.AddInParameter(cmd, JOBSEARCHTEMPLATETYPEID_PARAMETER, DbType.Byte, dto.JobSearchTemplateTypeId);
            database.AddInParameter(cmd, JOBTYPEID_PARAMETER, DbType.Byte, dto.JobTypeId);
            database.AddInParameter(cmd, JOBSTATUSID_PARAMETER, DbType.Byte, dto.JobStatusId);
            database.AddInParameter(cmd, TASKSTATUSID_PARAMETER, DbType.Byte, dto.TaskStatusId);
            database.AddInParameter(cmd, FROMDATE_PARAMETER, DbType.DateTime, dto.FromDate);
            database.AddInParameter(cmd, TODATE_PARAMETER, DbType.DateTime, dto.ToDate);
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            database.AddInParameter(cmd, VIRTUALMACHINENAME_PARAMETER, DbType.String, dto.VirtualMachineName);
            database.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
            DbTransaction transaction = database.GetCurrentTransaction();
            if ((transaction != null)) {
                database.ExecuteNonQuery(cmd, transaction);
            }
            else {
                using (DbConnection connection = database.CreateConnection()) {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            dto.MarkOld();
        }
        
        /// <summary>
        /// Passes only the key to the delete procedure and uses the same transaction branch as the
        /// other writes.
        /// </summary>
        public override void Delete(JobSearchTemplateDTO dto) {
            Database database = base.GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_JobSearchTemplateDelete");
            database.AddInParameter(cmd, JOBSEARCHTEMPLATEID_PARAMETER, DbType.Guid, dto.JobSearchTemplateId);
            DbTransaction transaction = database.GetCurrentTransaction();
            if ((transaction != null)) {
                database.ExecuteNonQuery(cmd, transaction);
            }
            else {
                using (DbConnection connection = database.CreateConnection()) {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            // Runs only after the delete succeeded and puts the DTO back in the new state; it sets
            // no deleted flag on the DTO.
            dto.MarkNew();
        }
        
        /// <summary>
        /// Reads rows until Read returns false and marks each DTO old as it is added, so an empty
        /// result yields an empty list.
        /// </summary>
        protected System.Collections.Generic.List<JobSearchTemplateDTO> PopulateGeneratedDTOList(INullableDataReader rdr) {
            System.Collections.Generic.List<JobSearchTemplateDTO> list = new System.Collections.Generic.List<JobSearchTemplateDTO>();
            while (rdr.Read()) {
                // Only the key, name and template type id are read with non-nullable getters;
                // every filter column (job type, statuses, date range, connection, virtual machine
                // name, repository) may be null, meaning that filter is not set.
                JobSearchTemplateDTO item = new JobSearchTemplateDTO(rdr.GetGuid(this.jobSearchTemplateIdColumn), rdr.GetString(this.nameColumn), rdr.GetByte(this.jobSearchTemplateTypeIdColumn), rdr.GetNullableByte(this.jobTypeIdColumn), rdr.GetNullableByte(this.jobStatusIdColumn), rdr.GetNullableByte(this.taskStatusIdColumn), rdr.GetNullableDateTime(this.fromDateColumn), rdr.GetNullableDateTime(this.toDateColumn), rdr.GetNullableGuid(this.inventorySourceConnectionIdColumn), rdr.GetNullableString(this.virtualMachineNameColumn), rdr.GetNullableGuid(this.repositoryIdColumn));
                item.MarkOld();
                list.Add(item);
            }
            return list;
        }
        
        /// <summary>
        /// Returns null when the reader has no row; otherwise it builds a DTO from the first row
        /// only and marks it old.
        /// </summary>
        protected JobSearchTemplateDTO PopulateGeneratedDTO(INullableDataReader rdr) {
            JobSearchTemplateDTO dto = null;
            if (rdr.Read()) {
                dto = new JobSearchTemplateDTO(rdr.GetGuid(this.jobSearchTemplateIdColumn), rdr.GetString(this.nameColumn), rdr.GetByte(this.jobSearchTemplateTypeIdColumn), rdr.GetNullableByte(this.jobTypeIdColumn), rdr.GetNullableByte(this.jobStatusIdColumn), rdr.GetNullableByte(this.taskStatusIdColumn), rdr.GetNullableDateTime(this.fromDateColumn), rdr.GetNullableDateTime(this.toDateColumn), rdr.GetNullableGuid(this.inventorySourceConnectionIdColumn), rdr.GetNullableString(this.virtualMachineNameColumn), rdr.GetNullableGuid(this.repositoryIdColumn));
                dto.MarkOld();
            }
            return dto;
        }
        
        /// <summary>
        /// Maps result set column names to ordinals by walking every field; for example, a result
        /// set of JobSearchTemplateId, Name, JobSearchTemplateTypeId sets the three matching fields
        /// to 0, 1 and 2.
        /// </summary>
        protected void FillGeneratedColumns(IDataReader rdr) {
            for (int i = 0; (i < rdr.FieldCount); i++) {
                // Matching is exact and case-sensitive; unknown columns are skipped, and any
                // expected column that is absent keeps its previous ordinal.
                switch (rdr.GetName(i)) {
                    case "JobSearchTemplateId":
                        this.jobSearchTemplateIdColumn = i;
                        break;
                    case "Name":
                        this.nameColumn = i;
                        break;
                    case "JobSearchTemplateTypeId":
                        this.jobSearchTemplateTypeIdColumn = i;
                        break;
                    case "JobTypeId":
                        this.jobTypeIdColumn = i;
                        break;
                    case "JobStatusId":
                        this.jobStatusIdColumn = i;
                        break;
                    case "TaskStatusId":
                        this.taskStatusIdColumn = i;
                        break;
                    case "FromDate":
                        this.fromDateColumn = i;
                        break;
                    case "ToDate":
                        this.toDateColumn = i;
                        break;
                    case "InventorySourceConnectionId":
                        this.inventorySourceConnectionIdColumn = i;
                        break;
                    case "VirtualMachineName":
                        this.virtualMachineNameColumn = i;
                        break;
                    case "RepositoryId":
                        this.repositoryIdColumn = i;
                        break;
                }
            }
        }
    }
}
