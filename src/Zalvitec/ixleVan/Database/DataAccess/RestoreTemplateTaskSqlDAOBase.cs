/*
 * Maps restore-template task rows to RestoreTemplateTaskDTO objects through stored procedures. It
 * covers insert, update, delete, a lookup by task id, and list queries for all tasks or for those
 * sharing a template version, save point or inventory source connection. Each write binds the
 * DTO's properties as parameters and runs inside the database's current transaction when one
 * exists, otherwise on its own, and then sets the DTO's new/old mark. Each read executes a query,
 * lets FillGeneratedColumns record the ordinal of each known column, and passes that same reader
 * to a Populate method. The ordinals live in instance fields, so all reads made through one
 * instance share them.
 */
namespace Zalvitec.ixleVan.Database.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics.CodeAnalysis;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;

    /// <summary>
    /// Base for the RestoreTemplateTask data access object. Rows are keyed by RestoreTemplateTaskId
    /// and carry four GUIDs and five strings.
    /// </summary>
    public abstract class RestoreTemplateTaskSqlDAOBase : DAOBase<RestoreTemplateTaskDTO>
    {
        // Fields
        protected int destinationPrimaryDatastoreNameColumn;
        protected const string DESTINATIONPRIMARYDATASTORENAME_PARAMETER = "@DestinationPrimaryDatastoreName";
        protected int destinationPrimaryDatastoreVirtualizationObjectIdColumn;
        protected const string DESTINATIONPRIMARYDATASTOREVIRTUALIZATIONOBJECTID_PARAMETER = "@DestinationPrimaryDatastoreVirtualizationObjectId";
        protected int inventorySourceConnectionIdColumn;
        protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
        protected int restoreAsVmNameColumn;
        protected const string RESTOREASVMNAME_PARAMETER = "@RestoreAsVmName";
        protected int restoreTemplateTaskIdColumn;
        protected const string RESTORETEMPLATETASKID_PARAMETER = "@RestoreTemplateTaskId";
        protected int savePointIdColumn;
        protected const string SAVEPOINTID_PARAMETER = "@SavePointId";
        protected int targetHostNameColumn;
        protected const string TARGETHOSTNAME_PARAMETER = "@TargetHostName";
        protected int targetHostVirtualizationObjectIdColumn;
        protected const string TARGETHOSTVIRTUALIZATIONOBJECTID_PARAMETER = "@TargetHostVirtualizationObjectId";
        protected int templateVersionIdColumn;
        protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";

        /// <summary>
        /// Internal, so only types in this assembly can derive from the class.
        /// </summary>
        internal RestoreTemplateTaskSqlDAOBase()
        {
        }

        // Methods
        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public override void Delete(RestoreTemplateTaskDTO dto)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskDelete");
            // Only the task key is needed to delete.
            database.AddInParameter(storedProcCommand, "@RestoreTemplateTaskId", DbType.Guid, dto.RestoreTemplateTaskId);
            // With an open transaction the delete joins it and commits or rolls back with the
            // caller's work. Otherwise it runs on its own.
            DbTransaction transaction = database.GetCurrentTransaction();
            if (transaction == null)
            {
                // The using block closes the connection even when the command throws.
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(storedProcCommand);
                }
            }
            else
            {
                database.ExecuteNonQuery(storedProcCommand, transaction);
            }
            // Runs only after a successful delete. It puts the DTO back in the new state, the
            // opposite of the old mark that Insert, Update and the readers give.
            dto.MarkNew();
        }

        /// <summary>
        /// Scans the reader's schema, not its rows, and stores the ordinal of each of the nine
        /// recognised column names. Matching is exact and case-sensitive, and other columns are
        /// skipped. A missing column keeps its field's earlier value. Example: if TargetHostName is
        /// the ninth column, targetHostNameColumn becomes 8. This must run before a Populate call
        /// moves the reader.
        /// </summary>
        protected void FillGeneratedColumns(IDataReader rdr)
        {
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                string name = rdr.GetName(i);
                switch (name)
                {
                    case "RestoreTemplateTaskId":
                        this.restoreTemplateTaskIdColumn = i;
                        break;

                    case "TemplateVersionId":
                        this.templateVersionIdColumn = i;
                        break;

                    case "SavePointId":
                        this.savePointIdColumn = i;
                        break;

                    case "InventorySourceConnectionId":
                        this.inventorySourceConnectionIdColumn = i;
                        break;

                    case "DestinationPrimaryDatastoreVirtualizationObjectId":
                        this.destinationPrimaryDatastoreVirtualizationObjectIdColumn = i;
                        break;

                    case "DestinationPrimaryDatastoreName":
                        this.destinationPrimaryDatastoreNameColumn = i;
                        break;

                    case "RestoreAsVmName":
                        this.restoreAsVmNameColumn = i;
                        break;

                    case "TargetHostVirtualizationObjectId":
                        this.targetHostVirtualizationObjectIdColumn = i;
                        break;

                    case "TargetHostName":
                        this.targetHostNameColumn = i;
                        break;
                }
            }
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public override void Insert(RestoreTemplateTaskDTO dto)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskInsert");
            // The task id is taken from the DTO and sent as an ordinary input parameter, so the
            // caller supplies the key before Insert.
            database.AddInParameter(storedProcCommand, "@RestoreTemplateTaskId", DbType.Guid, dto.RestoreTemplateTaskId);
            database.AddInParameter(storedProcCommand, "@TemplateVersionId", DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(storedProcCommand, "@SavePointId", DbType.Guid, dto.SavePointId);
            database.AddInParameter(storedProcCommand, "@InventorySourceConnectionId", DbType.Guid, dto.InventorySourceConnectionId);
            // The five text properties are bound as DbType.String.
            database.AddInParameter(storedProcCommand, "@DestinationPrimaryDatastoreVirtualizationObjectId", DbType.String, dto.DestinationPrimaryDatastoreVirtualizationObjectId);
            database.AddInParameter(storedProcCommand, "@DestinationPrimaryDatastoreName", DbType.String, dto.DestinationPrimaryDatastoreName);
            database.AddInParameter(storedProcCommand, "@RestoreAsVmName", DbType.String, dto.RestoreAsVmName);
            database.AddInParameter(storedProcCommand, "@TargetHostVirtualizationObjectId", DbType.String, dto.TargetHostVirtualizationObjectId);
            database.AddInParameter(storedProcCommand, "@TargetHostName", DbType.String, dto.TargetHostName);
            // Join the current transaction if there is one, otherwise execute alone.
            DbTransaction transaction = database.GetCurrentTransaction();
            if (transaction == null)
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(storedProcCommand);
                }
            }
            else
            {
                database.ExecuteNonQuery(storedProcCommand, transaction);
            }
            // Reached only when the insert did not throw. The DTO now carries the same old mark as
            // rows read from the database.
            dto.MarkOld();
        }

        /// <summary>
        /// Turns every row left in the reader into a DTO. No rows gives an empty list, never null.
        /// </summary>
        protected List<RestoreTemplateTaskDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            List<RestoreTemplateTaskDTO> list = new List<RestoreTemplateTaskDTO>();
            while (rdr.Read())
            {
                // Positional arguments: four GUIDs, then the two datastore strings read with
                // GetString, then the VM name and the two target-host values read with
                // GetNullableString. Reordering columns or constructor parameters must be mirrored
                // here and in PopulateGeneratedDTO.
                RestoreTemplateTaskDTO item = new RestoreTemplateTaskDTO(rdr.GetGuid(this.restoreTemplateTaskIdColumn), rdr.GetGuid(this.templateVersionIdColumn), rdr.GetGuid(this.savePointIdColumn), rdr.GetGuid(this.inventorySourceConnectionIdColumn), rdr.GetString(this.destinationPrimaryDatastoreVirtualizationObjectIdColumn), rdr.GetString(this.destinationPrimaryDatastoreNameColumn), rdr.GetNullableString(this.restoreAsVmNameColumn), rdr.GetNullableString(this.targetHostVirtualizationObjectIdColumn), rdr.GetNullableString(this.targetHostNameColumn));
                // Rows read from the database are marked old.
                item.MarkOld();
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Reads one row at most. It returns null for an empty result and leaves any further rows
        /// unread.
        /// </summary>
        protected RestoreTemplateTaskDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            RestoreTemplateTaskDTO dto = null;
            if (rdr.Read())
            {
                dto = new RestoreTemplateTaskDTO(rdr.GetGuid(this.restoreTemplateTaskIdColumn), rdr.GetGuid(this.templateVersionIdColumn), rdr.GetGuid(this.savePointIdColumn), rdr.GetGuid(this.inventorySourceConnectionIdColumn), rdr.GetString(this.destinationPrimaryDatastoreVirtualizationObjectIdColumn), rdr.GetString(this.destinationPrimaryDatastoreNameColumn), rdr.GetNullableString(this.restoreAsVmNameColumn), rdr.GetNullableString(this.targetHostVirtualizationObjectIdColumn), rdr.GetNullableString(this.targetHostNameColumn));
                dto.MarkOld();
            }
            return dto;
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public RestoreTemplateTaskDTO SelectByRestoreTemplateTaskId(Guid restoreTemplateTaskId)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskSelectByRestoreTemplateTaskId");
            database.AddInParameter(storedProcCommand, "@RestoreTemplateTaskId", DbType.Guid, restoreTemplateTaskId);
            // The reader is disposed when the block exits, after the DTO has been built.
            using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                // Sets the ordinals that PopulateGeneratedDTO reads by, so it must come first.
                this.FillGeneratedColumns(reader);
                // Null when no task has this id.
                return this.PopulateGeneratedDTO(reader);
            }
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public List<RestoreTemplateTaskDTO> SelectAll()
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskSelectAll");
            // Unfiltered query: every returned row becomes a DTO, and the list is empty if there
            // are none.
            using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                this.FillGeneratedColumns(reader);
                return this.PopulateGeneratedDTOList(reader);
            }
        }

        /// <summary>
        /// Many tasks can share one inventory source connection, so the result is a list. It is
        /// empty when none match.
        /// </summary>
        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public List<RestoreTemplateTaskDTO> SelectByInventorySourceConnectionId(Guid inventorySourceConnectionId)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskSelectByInventorySourceConnectionId");
            database.AddInParameter(storedProcCommand, "@InventorySourceConnectionId", DbType.Guid, inventorySourceConnectionId);
            using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                this.FillGeneratedColumns(reader);
                return this.PopulateGeneratedDTOList(reader);
            }
        }

        /// <summary>
        /// Returns a list, unlike the single DTO returned by the template DAO's method of the same
        /// name, because many tasks can refer to one template version.
        /// </summary>
        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public List<RestoreTemplateTaskDTO> SelectByTemplateVersionId(Guid templateVersionId)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskSelectByTemplateVersionId");
            database.AddInParameter(storedProcCommand, "@TemplateVersionId", DbType.Guid, templateVersionId);
            using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                this.FillGeneratedColumns(reader);
                return this.PopulateGeneratedDTOList(reader);
            }
        }

        /// <summary>
        /// All tasks that use the given save point. The list is empty when there are none.
        /// </summary>
        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public List<RestoreTemplateTaskDTO> SelectBySavePointId(Guid savePointId)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskSelectBySavePointId");
            database.AddInParameter(storedProcCommand, "@SavePointId", DbType.Guid, savePointId);
            using (INullableDataReader reader = new NullableDataReader(database.ExecuteReader(storedProcCommand)))
            {
                this.FillGeneratedColumns(reader);
                return this.PopulateGeneratedDTOList(reader);
            }
        }

        [SuppressMessage("Zalvitec.StyleCop", "VZ001:PublicMethodNotAsserted")]
        public override void Update(RestoreTemplateTaskDTO dto)
        {
            Database database = base.GetDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("vz_RestoreTemplateTaskUpdate");
            // Binds the same nine parameters, with the same names, types and order, as Insert.
            database.AddInParameter(storedProcCommand, "@RestoreTemplateTaskId", DbType.Guid, dto.RestoreTemplateTaskId);
            database.AddInParameter(storedProcCommand, "@TemplateVersionId", DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(storedProcCommand, "@SavePointId", DbType.Guid, dto.SavePointId);
            database.AddInParameter(storedProcCommand, "@InventorySourceConnectionId", DbType.Guid, dto.InventorySourceConnectionId);
            database.AddInParameter(storedProcCommand, "@DestinationPrimaryDatastoreVirtualizationObjectId", DbType.String, dto.DestinationPrimaryDatastoreVirtualizationObjectId);
            database.AddInParameter(storedProcCommand, "@DestinationPrimaryDatastoreName", DbType.String, dto.DestinationPrimaryDatastoreName);
            database.AddInParameter(storedProcCommand, "@RestoreAsVmName", DbType.String, dto.RestoreAsVmName);
            database.AddInParameter(storedProcCommand, "@TargetHostVirtualizationObjectId", DbType.String, dto.TargetHostVirtualizationObjectId);
            database.AddInParameter(storedProcCommand, "@TargetHostName", DbType.String, dto.TargetHostName);
            // Same transaction rule as Insert and Delete.
            DbTransaction transaction = database.GetCurrentTransaction();
            if (transaction == null)
            {
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(storedProcCommand);
                }
            }
            else
            {
                database.ExecuteNonQuery(storedProcCommand, transaction);
            }
            // After a successful update the DTO remains marked old.
            dto.MarkOld();
        }
    }
}
