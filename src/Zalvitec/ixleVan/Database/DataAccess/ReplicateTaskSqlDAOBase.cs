/*
 * Maps rows of the ReplicateTask table to ReplicateTaskDTO objects and back through stored
 * procedures. Insert, Update and Delete each build a stored-procedure command from the DTO. When
 * the database object reports a current transaction they run the command inside it; otherwise they
 * open a fresh connection first. They then flag the DTO with MarkOld or MarkNew. Every select runs
 * a reader, calls FillGeneratedColumns to record each column's ordinal in instance fields, and
 * hands the reader to PopulateGeneratedDTO or PopulateGeneratedDTOList, which read values by those
 * ordinals. That order is required, since the populate methods use whatever ordinals the last fill
 * left behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// Abstract base for the ReplicateTask data access. Its constructor is internal, so only types
    /// in this assembly, or in one granted its internals, can derive from it.
    /// </summary>
    public abstract class ReplicateTaskSqlDAOBase : DAOBase<ReplicateTaskDTO>
    {
        /// <summary>
        /// Stored-procedure parameter names. Insert and Update use all of them. Delete and
        /// SelectByTaskId also use the TaskId name, and each foreign-key select reuses its own
        /// name, so renaming one changes every procedure call that uses it.
        /// </summary>
        protected const string TASKID_PARAMETER = "@TaskId";
        protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
        protected const string TARGETVIRTUALMACHINEUUID_PARAMETER = "@TargetVirtualMachineUuid";
        protected const string CIDXML_PARAMETER = "@CIDXml";
        protected const string CBTXML_PARAMETER = "@CBTXml";
        protected const string FAILOVER_PARAMETER = "@FailOver";
        protected const string TESTFAILOVER_PARAMETER = "@TestFailOver";
        protected const string TARGETVIRTUALAPPLIANCEID_PARAMETER = "@TargetVirtualApplianceId";
        protected const string TARGETHOSTMOREFID_PARAMETER = "@TargetHostMoRefId";

        /// <summary>
        /// Result-set ordinals written by FillGeneratedColumns and read by the populate methods.
        /// They start at 0 and keep their last value between calls. A column missing from a result
        /// set therefore leaves its index at 0 or at the ordinal an earlier reader gave it.
        /// </summary>
        protected int taskIdColumn;
        protected int inventorySourceConnectionIdColumn;
        protected int targetVirtualMachineUuidColumn;
        protected int cIDXmlColumn;
        protected int cBTXmlColumn;
        protected int failOverColumn;
        protected int testFailOverColumn;
        protected int targetVirtualApplianceIdColumn;
        protected int targetHostMoRefIdColumn;

        internal ReplicateTaskSqlDAOBase ()
      : base ()
        {
        }

        #region Insert
        /// <summary>
        /// Passes every DTO field to vz_ReplicateTaskInsert. No output parameter is read back, so
        /// the DTO keeps the TaskId it already carries.
        /// </summary>
        public override void Insert (ReplicateTaskDTO dto)
        {
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTaskInsert");
            database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            // TargetVirtualMachineUuid is sent as a fixed-length string, while TargetHostMoRefId
            // below uses a variable-length one. The two XML fields go as DbType.Xml.
            database.AddInParameter(cmd, TARGETVIRTUALMACHINEUUID_PARAMETER, DbType.StringFixedLength, dto.TargetVirtualMachineUuid);
            database.AddInParameter(cmd, CIDXML_PARAMETER, DbType.Xml, dto.CIDXml);
            database.AddInParameter(cmd, CBTXML_PARAMETER, DbType.Xml, dto.CBTXml);
            database.AddInParameter(cmd, FAILOVER_PARAMETER, DbType.Boolean, dto.FailOver);
            database.AddInParameter(cmd, TESTFAILOVER_PARAMETER, DbType.Boolean, dto.TestFailOver);
            database.AddInParameter(cmd, TARGETVIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.TargetVirtualApplianceId);
            database.AddInParameter(cmd, TARGETHOSTMOREFID_PARAMETER, DbType.String, dto.TargetHostMoRefId);
                
            // An existing transaction takes priority, so the insert commits or rolls back together
            // with the caller's other work. Without one, the command runs on its own.
            DbTransaction transaction = database.GetCurrentTransaction();
            
            if (transaction != null)
            {
                        database.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                // The using block disposes the connection even when executing the command throws.
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            // Reached only if the command did not throw, so a failed insert leaves the DTO
            // unmarked.
            dto.MarkOld();
        }
        #endregion

        #region Select
        /// <summary>
        /// Select records from the database by the Primary Key.
        /// </summary>
        /// <returns>The matching record, or null if none was found.</returns>
        public ReplicateTaskDTO SelectByTaskId(Guid taskId)
        {
            // Sends only the key. PopulateGeneratedDTO then returns the first row's DTO, or null
            // when the procedure yields no rows.
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTaskSelectByTaskId");
            database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, taskId);

            using (INullableDataReader rd = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // Must run before populating, because the populate methods index columns by the
                // ordinals this call records.
                FillGeneratedColumns(rd);
                return PopulateGeneratedDTO(rd);
            }
        }

        /// <summary>
        /// Read all database records for the ReplicateTask table.
        /// </summary>
        /// <returns>A strongly-typed collection.</returns>
        public List<ReplicateTaskDTO> SelectAll()
        {
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTaskSelectAll");
            List<ReplicateTaskDTO> collection;
            // The list is fully built inside the using block, so the returned collection no longer
            // needs the reader once it is disposed.
            using (INullableDataReader rd = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rd);
                collection = PopulateGeneratedDTOList(rd);
            }

            return collection;
        }

        /// <summary>
        /// Select records from the database by a "By" Foreign Key.
        /// </summary>
        /// <returns>A strongly-typed collection.</returns>
        public List<ReplicateTaskDTO> SelectByInventorySourceConnectionId(Guid inventorySourceConnectionId)
        {
            // Returns an empty list, not null, when no task matches the given connection id.
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTaskSelectByInventorySourceConnectionId");
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);

            using (INullableDataReader rd = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rd);
                return PopulateGeneratedDTOList(rd);
            }
        }

        /// <summary>
        /// Select records from the database by a "By" Foreign Key.
        /// </summary>
        /// <returns>A strongly-typed collection.</returns>
        public List<ReplicateTaskDTO> SelectByTargetVirtualApplianceId(Guid targetVirtualApplianceId)
        {
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTaskSelectByVirtualApplianceId");
            database.AddInParameter(cmd, TARGETVIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, targetVirtualApplianceId);

            // Like the other list selects, the reader is disposed after the list is built, and no
            // matches give an empty list.
            using (INullableDataReader rd = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rd);
                return PopulateGeneratedDTOList(rd);
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Updates a record in the ReplicateTask table.
        /// </summary>
        /// <param name="dto">The record instance to update. The modified values are contained in the new DTO.</param>
        public override void Update (ReplicateTaskDTO dto)
        {
            // Sends every field, keyed by TaskId, to vz_ReplicateTaskUpdate. Each field must
            // therefore already hold the value wanted in the row, not just the changed ones.
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTaskUpdate");

            database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
            database.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            database.AddInParameter(cmd, TARGETVIRTUALMACHINEUUID_PARAMETER, DbType.StringFixedLength, dto.TargetVirtualMachineUuid);
            database.AddInParameter(cmd, CIDXML_PARAMETER, DbType.Xml, dto.CIDXml);
            database.AddInParameter(cmd, CBTXML_PARAMETER, DbType.Xml, dto.CBTXml);
            database.AddInParameter(cmd, FAILOVER_PARAMETER, DbType.Boolean, dto.FailOver);
            database.AddInParameter(cmd, TESTFAILOVER_PARAMETER, DbType.Boolean, dto.TestFailOver);
            database.AddInParameter(cmd, TARGETVIRTUALAPPLIANCEID_PARAMETER, DbType.Guid, dto.TargetVirtualApplianceId);
            database.AddInParameter(cmd, TARGETHOSTMOREFID_PARAMETER, DbType.String, dto.TargetHostMoRefId);
                
            // Same choice as Insert: join the current transaction when there is one, otherwise run
            // on a newly opened connection.
            DbTransaction transaction = database.GetCurrentTransaction();
            
            if (transaction != null)
            {
                        database.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            // Runs only after a successful update, as with Insert.
            dto.MarkOld();
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes a record from the ReplicateTask table by its primary key.
        /// </summary>
        /// <param name="dto">The record instance to delete.</param>
        public override void Delete (ReplicateTaskDTO dto)
        {
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTaskDelete");

            // Only TaskId is sent, so the other DTO fields play no part in which row is deleted.
            database.AddInParameter(cmd, TASKID_PARAMETER, DbType.Guid, dto.TaskId);
            DbTransaction transaction = database.GetCurrentTransaction();
            
            if (transaction != null)
            {
                        database.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            // The reverse of the MarkOld call that Insert and Update make. It runs only if the
            // delete did not throw.
            dto.MarkNew();
        }
        #endregion

        #region Fill columns routines

        /// <summary>
        /// Encapsulate DTO list filling code.
        /// </summary>
        /// <param name="rdr">A data reader or a result set.</param>
        /// <returns>A strongly-typed collection of ReplicateTaskDTO instances.</returns>
        protected List<ReplicateTaskDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // Each row becomes one DTO marked old, in reader order. An empty result gives an empty
            // list.
            var list = new List<ReplicateTaskDTO>();
            
            while (rdr.Read())
            {
                // TaskId, InventorySourceConnectionId and the two booleans use plain getters. The
                // uuid, both XML columns, the appliance id and the host id go through the nullable
                // getters.
                ReplicateTaskDTO generatedDTO = new ReplicateTaskDTO(rdr.GetGuid(this.taskIdColumn), rdr.GetGuid(this.inventorySourceConnectionIdColumn), rdr.GetNullableString(this.targetVirtualMachineUuidColumn), rdr.GetNullableString(this.cIDXmlColumn), rdr.GetNullableString(this.cBTXmlColumn), rdr.GetBoolean(this.failOverColumn), rdr.GetBoolean(this.testFailOverColumn), rdr.GetNullableGuid(this.targetVirtualApplianceIdColumn), rdr.GetNullableString(this.targetHostMoRefIdColumn));
                generatedDTO.MarkOld();
                list.Add(generatedDTO);
            }
            
            return list;
        }

        /// <summary>
        /// Encapsulate DTO filling code.
        /// </summary>
        /// <param name="rdr">A data reader or a result set.</param>
        /// <returns>A ReplicateTaskDTO instance, or null if there is no row.</returns>
        protected ReplicateTaskDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            ReplicateTaskDTO generatedDTO = null;
            
            // Reads at most one row. Any later rows are left unread and go away when the caller
            // disposes the reader.
            if (rdr.Read())
            {
                generatedDTO = new ReplicateTaskDTO(rdr.GetGuid(this.taskIdColumn), rdr.GetGuid(this.inventorySourceConnectionIdColumn), rdr.GetNullableString(this.targetVirtualMachineUuidColumn), rdr.GetNullableString(this.cIDXmlColumn), rdr.GetNullableString(this.cBTXmlColumn), rdr.GetBoolean(this.failOverColumn), rdr.GetBoolean(this.testFailOverColumn), rdr.GetNullableGuid(this.targetVirtualApplianceIdColumn), rdr.GetNullableString(this.targetHostMoRefIdColumn));
                generatedDTO.MarkOld();
            }

            return generatedDTO;
        }

        /// <summary>
        /// Encapsulation of indexes on fields.
        /// </summary>
        /// <param name="rdr">An opened data reader.</param>
        protected void FillGeneratedColumns(IDataReader rdr)
        {
            // Matches each column name to its ordinal. For example, columns TaskId, FailOver,
            // Extra set taskIdColumn to 0 and failOverColumn to 1, while Extra falls to the
            // default case and is ignored. A name that appears twice ends up with its later
            // ordinal.
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                switch (rdr.GetName(i))
                { 
                    case "TaskId":
                        this.taskIdColumn = i;
                        break;
                    
                    case "InventorySourceConnectionId":
                        this.inventorySourceConnectionIdColumn = i;
                        break;
                    
                    case "TargetVirtualMachineUuid":
                        this.targetVirtualMachineUuidColumn = i;
                        break;
                    
                    case "CIDXml":
                        this.cIDXmlColumn = i;
                        break;
                    
                    case "CBTXml":
                        this.cBTXmlColumn = i;
                        break;
                    
                    case "FailOver":
                        this.failOverColumn = i;
                        break;
                    
                    case "TestFailOver":
                        this.testFailOverColumn = i;
                        break;
                    
                    case "TargetVirtualApplianceId":
                        this.targetVirtualApplianceIdColumn = i;
                        break;
                    
                    case "TargetHostMoRefId":
                        this.targetHostMoRefIdColumn = i;
                        break;
                    
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
