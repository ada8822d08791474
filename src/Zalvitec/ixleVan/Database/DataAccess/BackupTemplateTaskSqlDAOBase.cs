using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// Data access for backup template task rows through stored procedures. The only constructor is
    /// internal, so only types in this assembly can derive from it.
    /// </summary>
    public abstract class BackupTemplateTaskSqlDAOBase : DAOBase<BackupTemplateTaskDTO>
    {
        #region Constants

        protected const string BACKUPTEMPLATETASKID_PARAMETER = "@BackupTemplateTaskId";
        protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
        protected const string INVENTORYSOURCECONNECTIONID_PARAMETER = "@InventorySourceConnectionId";
        protected const string INVENTORYNODEVIRTUALIZATIONOBJECTID_PARAMETER = "@InventoryNodeVirtualizationObjectId";
        protected const string INVENTORYNODENAME_PARAMETER = "@InventoryNodeName";
        protected const string REPOSITORYID_PARAMETER = "@RepositoryId";
        protected const string BACKUPGROUPID_PARAMETER = "@BackupGroupId";

        #endregion

        #region Constructors

        internal BackupTemplateTaskSqlDAOBase() { }

        #endregion

        #region Methods

        #region Insert

        /// <summary>
        /// Inserts a record into the database based on the values in the passed in DTO.
        /// </summary>
        /// <param name="dto">The DTO with values to insert.</param>
        /// <remarks>
        ///		Marks the DTO as old.
        /// </remarks>
        public override void Insert(BackupTemplateTaskDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskInsert");
            db.AddInParameter(cmd, BACKUPTEMPLATETASKID_PARAMETER, DbType.Guid, dto.BackupTemplateTaskId);
            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            db.AddInParameter(cmd, INVENTORYNODEVIRTUALIZATIONOBJECTID_PARAMETER, DbType.String, dto.InventoryNodeVirtualizationObjectId);
            db.AddInParameter(cmd, INVENTORYNODENAME_PARAMETER, DbType.String, dto.InventoryNodeName);
            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
            db.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, dto.BackupGroupId);

            // When a current transaction exists, the command runs on it, so the insert commits or
            // rolls back together with the other work in that transaction.
            DbTransaction transaction = db.GetCurrentTransaction();
            if (transaction != null)
            {
                db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                // Without a current transaction, the connection is opened here and disposed when
                // the block ends, even if the call throws.
                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }

            // Reached only if the call above did not throw, so a failed insert leaves the DTO's
            // state as it was.
            dto.MarkOld();
        }

        #endregion

        #region Select

        #region SelectByBackupTemplateTaskId

        /// <summary>
        /// Selects rows from the database into a <see cref="BackupTemplateTaskDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected rows.</returns>
        public BackupTemplateTaskDTO SelectByBackupTemplateTaskId(Guid backupTemplateTaskId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskSelectByBackupTemplateTaskId");
            db.AddInParameter(cmd, BACKUPTEMPLATETASKID_PARAMETER, DbType.Guid, backupTemplateTaskId);

            // The reader is disposed when the block ends, even though the DTO is returned from
            // inside it.
            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                // Column ordinals must be resolved before any row is read, because the populate
                // methods read through the fields set here.
                FillGeneratedColumns(rdr);
                // Returns null when no row matches the id.
                return PopulateGeneratedDTO(rdr);
            }
        }

        #endregion

        #region SelectAll

        /// <summary>
        /// Selects all rows from the database into a <see cref="BackupTemplateTaskDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected rows.</returns>
        public List<BackupTemplateTaskDTO> SelectAll()
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskSelectAll");

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        #endregion

        #region SelectByBackupGroupId

        /// <summary>
        /// Selects rows from the database into a <see cref="BackupTemplateTaskDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected rows.</returns>
        public List<BackupTemplateTaskDTO> SelectByBackupGroupId(Guid backupGroupId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskSelectByBackupGroupId");
            db.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, backupGroupId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        #endregion


        #region SelectByTemplateVersionId

        /// <summary>
        /// Selects rows from the database into a <see cref="BackupTemplateTaskDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected rows.</returns>
        public List<BackupTemplateTaskDTO> SelectByTemplateVersionId(Guid templateVersionId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskSelectByTemplateVersionId");
            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        #endregion

        #region SelectByInventorySourceConnectionId

        /// <summary>
        /// Selects rows from the database into a <see cref="BackupTemplateTaskDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected rows.</returns>
        public List<BackupTemplateTaskDTO> SelectByInventorySourceConnectionId(Guid inventorySourceConnectionId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskSelectByInventorySourceConnectionId");
            db.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, inventorySourceConnectionId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        #endregion

        #region SelectByRepositoryId

        /// <summary>
        /// Selects rows from the database into a <see cref="BackupTemplateTaskDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected rows.</returns>
        public List<BackupTemplateTaskDTO> SelectByRepositoryId(Guid repositoryId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskSelectByRepositoryId");
            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        #endregion


        #endregion

        #region Update

        /// <summary>
        /// Updates a record in the database based on the values in the DTO.
        /// </summary>
        /// <param name="dto">The DTO containing updated values.</param>
        /// <remarks>
        ///		Marks the DTO as old.
        /// </remarks>
        public override void Update(BackupTemplateTaskDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskUpdate");
            // Every column is passed, so the update sends the DTO's full state rather than only
            // the values that changed.
            db.AddInParameter(cmd, BACKUPTEMPLATETASKID_PARAMETER, DbType.Guid, dto.BackupTemplateTaskId);
            db.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(cmd, INVENTORYSOURCECONNECTIONID_PARAMETER, DbType.Guid, dto.InventorySourceConnectionId);
            db.AddInParameter(cmd, INVENTORYNODEVIRTUALIZATIONOBJECTID_PARAMETER, DbType.String, dto.InventoryNodeVirtualizationObjectId);
            db.AddInParameter(cmd, INVENTORYNODENAME_PARAMETER, DbType.String, dto.InventoryNodeName);
            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
            db.AddInParameter(cmd, BACKUPGROUPID_PARAMETER, DbType.Guid, dto.BackupGroupId);

            // Same rule as Insert: join the current transaction when one exists, otherwise use a
            // connection scoped to this call.
            DbTransaction transaction = db.GetCurrentTransaction();
            if (transaction != null)
            {
                db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }

            // Reached only when the update did not throw.
            dto.MarkOld();
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a record in the database based on the values in the DTO.
        /// </summary>
        /// <param name="dto">The DTO with values to use in the delete.</param>
        /// <remarks>
        ///		Marks the DTO as new.
        /// </remarks>
        public override void Delete(BackupTemplateTaskDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_BackupTemplateTaskDelete");
            // Only the key is sent, and the other values on the DTO play no part in the delete.
            db.AddInParameter(cmd, BACKUPTEMPLATETASKID_PARAMETER, DbType.Guid, dto.BackupTemplateTaskId);

            DbTransaction transaction = db.GetCurrentTransaction();
            if (transaction != null)
            {
                db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }

            // The row no longer exists, so the DTO goes back to the new state rather than staying
            // old.
            dto.MarkNew();
        }

        #endregion

        #region PopulateGeneratedDTOList

        /// <summary>
        /// Populates a <see cref="BackupTemplateTaskDTO"/> object from a data reader.
        /// </summary>
        /// <param name="rdr">The data reader containing values to read.</param>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected rows.</returns>
        protected List<BackupTemplateTaskDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // An empty result yields an empty list, never null.
            List<BackupTemplateTaskDTO> dtoCollection = new List<BackupTemplateTaskDTO>();

            while (rdr.Read())
            {
                // All seven columns are read with non-nullable getters, unlike the nullable
                // catalog columns.
                BackupTemplateTaskDTO dto = new BackupTemplateTaskDTO(
                rdr.GetGuid(this.backupTemplateTaskIdColumn),
                rdr.GetGuid(this.templateVersionIdColumn),
                rdr.GetGuid(this.inventorySourceConnectionIdColumn),
                rdr.GetString(this.inventoryNodeVirtualizationObjectIdColumn),
                rdr.GetString(this.inventoryNodeNameColumn),
                rdr.GetGuid(this.repositoryIdColumn),
                rdr.GetGuid(this.backupGroupIdColumn));

                // Rows loaded from the database are marked old, the same state that Insert and
                // Update leave behind.
                dto.MarkOld();
                dtoCollection.Add(dto);
            }

            return dtoCollection;
        }

        #endregion

        #region PopulateGeneratedDTO

        /// <summary>
        /// Populates a <see cref="BackupTemplateTaskDTO"/> object from a data reader, if it finds data.
        /// </summary>
        /// <param name="rdr">The data reader containing values to read.</param>
        /// <returns>The <see cref="BackupTemplateTaskDTO"/> object containing the selected row.</returns>
        protected BackupTemplateTaskDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            BackupTemplateTaskDTO dto = null;
            // Only the first row is read and any further rows are ignored. With no rows the method
            // returns null.
            if (rdr.Read())
            {
                dto = new BackupTemplateTaskDTO(
                rdr.GetGuid(this.backupTemplateTaskIdColumn),
                rdr.GetGuid(this.templateVersionIdColumn),
                rdr.GetGuid(this.inventorySourceConnectionIdColumn),
                rdr.GetString(this.inventoryNodeVirtualizationObjectIdColumn),
                rdr.GetString(this.inventoryNodeNameColumn),
                rdr.GetGuid(this.repositoryIdColumn),
                rdr.GetGuid(this.backupGroupIdColumn));

                dto.MarkOld();
            }

            return dto;
        }

        #endregion

        #region FillGeneratedColumns

        /// <summary>
        /// Sets up the columns for a data reader.
        /// </summary>
        /// <param name="rdr">The data reader to set up.</param>
        protected void FillGeneratedColumns(IDataReader rdr)
        {
            // Maps each column name to its ordinal, so reads do not depend on the column order the
            // stored procedure returns. Names not listed are skipped. A listed column missing from
            // the result keeps the ordinal its field held before, which is zero on a fresh
            // instance.
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                switch (rdr.GetName(i))
                {
                    case "BackupTemplateTaskId":
                        this.backupTemplateTaskIdColumn = i;
                        // continue moves on to the next column in the for loop, since a switch
                        // section may not fall through to the next case.
                        continue;
					case "TemplateVersionId":
                        this.templateVersionIdColumn = i;
                        continue;
					case "InventorySourceConnectionId":
                        this.inventorySourceConnectionIdColumn = i;
                        continue;
					case "InventoryNodeVirtualizationObjectId":
                        this.inventoryNodeVirtualizationObjectIdColumn = i;
                        continue;
					case "InventoryNodeName":
                        this.inventoryNodeNameColumn = i;
                        continue;
					case "RepositoryId":
                        this.repositoryIdColumn = i;
                        continue;
					case "BackupGroupId":
                        this.backupGroupIdColumn = i;
                        continue;
                }
			}
		}

        #endregion

        #endregion

        #region Member Variables

        /// <summary>
        /// Ordinals are per-instance state that every call to FillGeneratedColumns overwrites, so
        /// they always describe the reader most recently set up on this instance.
        /// </summary>
        protected int backupTemplateTaskIdColumn;
        protected int templateVersionIdColumn;
        protected int inventorySourceConnectionIdColumn;
        protected int inventoryNodeVirtualizationObjectIdColumn;
        protected int inventoryNodeNameColumn;
        protected int repositoryIdColumn;
        protected int backupGroupIdColumn;

        #endregion
    }
}
