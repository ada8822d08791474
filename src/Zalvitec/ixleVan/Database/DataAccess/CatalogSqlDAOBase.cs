using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// Data access for catalog rows, keyed by save point, disk and partition index rather than by
    /// CatalogId, which may be null. The constructor is internal, so only types in this assembly
    /// can derive from it.
    /// </summary>
    public abstract class CatalogSqlDAOBase : DAOBase<CatalogDTO>
    {
        #region Constants

        protected const string SAVEPOINTID_PARAMETER = "@SavePointId";
        protected const string DISKVARID_PARAMETER = "@DiskVarId";
        protected const string PARTITIONINDEX_PARAMETER = "@PartitionIndex";
        protected const string CATALOGID_PARAMETER = "@CatalogId";
        protected const string MESSAGES_PARAMETER = "@Messages";
        protected const string ISDELETED_PARAMETER = "@IsDeleted";

        #endregion

        #region Constructors

        internal CatalogSqlDAOBase() { }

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
        public override void Insert(CatalogDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_CatalogInsert");
            db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
            db.AddInParameter(cmd, DISKVARID_PARAMETER, DbType.Guid, dto.DiskVarId);
            db.AddInParameter(cmd, PARTITIONINDEX_PARAMETER, DbType.Int32, dto.PartitionIndex);
            db.AddInParameter(cmd, CATALOGID_PARAMETER, DbType.Guid, dto.CatalogId);
            db.AddInParameter(cmd, MESSAGES_PARAMETER, DbType.String, dto.Messages);

            // With a current transaction the insert runs on it and commits or rolls back with it.
            // Otherwise a connection is opened here and disposed when the block ends.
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

            // Reached only when the insert did not throw, so a failure leaves the DTO's state
            // unchanged.
            dto.MarkOld();
        }

        #endregion

        #region Select

        #region SelectBySavePointIdAndDiskVarIdAndPartitionIndex

        /// <summary>
        /// Selects rows from the database into a <see cref="CatalogDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="CatalogDTO"/> object containing the selected rows.</returns>
        public CatalogDTO SelectBySavePointIdAndDiskVarIdAndPartitionIndex(Guid savePointId, Guid diskVarId, int partitionIndex)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            // Returns a single DTO for the full three-part key, or null when no row matches.
            DbCommand cmd = db.GetStoredProcCommand("vz_CatalogSelectBySavePointIdAndDiskVarIdAndPartitionIndex");
            db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, savePointId);
            db.AddInParameter(cmd, DISKVARID_PARAMETER, DbType.Guid, diskVarId);
            db.AddInParameter(cmd, PARTITIONINDEX_PARAMETER, DbType.Int32, partitionIndex);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTO(rdr);
            }
        }

        #endregion

        #region SelectAll

        /// <summary>
        /// Selects all rows from the database into a <see cref="CatalogDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="CatalogDTO"/> object containing the selected rows.</returns>
        public List<CatalogDTO> SelectAll()
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_CatalogSelectAll");

            // The reader is disposed when the block ends, and an empty table yields an empty list.
            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        #endregion

        #region SelectBySavePointId

        /// <summary>
        /// Selects rows from the database into a <see cref="CatalogDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="CatalogDTO"/> object containing the selected rows.</returns>
        public List<CatalogDTO> SelectBySavePointId(Guid savePointId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_CatalogSelectBySavePointId");
            db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, savePointId);

            using (INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }

        #endregion

        #region SelectByCatalogId

        /// <summary>
        /// Selects rows from the database into a <see cref="CatalogDTO"/> object.
        /// </summary>
        /// <returns>The <see cref="CatalogDTO"/> object containing the selected rows.</returns>
        public List<CatalogDTO> SelectByCatalogId(Guid catalogId)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            // Returns a list because CatalogId is not the key, so the result may hold zero or
            // several rows.
            DbCommand cmd = db.GetStoredProcCommand("vz_CatalogSelectByCatalogId");
            db.AddInParameter(cmd, CATALOGID_PARAMETER, DbType.Guid, catalogId);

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
        public override void Update(CatalogDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_CatalogUpdate");
            db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
            db.AddInParameter(cmd, DISKVARID_PARAMETER, DbType.Guid, dto.DiskVarId);
            db.AddInParameter(cmd, PARTITIONINDEX_PARAMETER, DbType.Int32, dto.PartitionIndex);
            db.AddInParameter(cmd, CATALOGID_PARAMETER, DbType.Guid, dto.CatalogId);
            db.AddInParameter(cmd, MESSAGES_PARAMETER, DbType.String, dto.Messages);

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

            dto.MarkOld();
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a record in the database based on the values in the DTO.
        /// </summary>
        /// <param name="dto">The DTO with values to use in the delete.</param>
        /// <remarks>
        ///		Marks the DTO as old and deleted.
        /// </remarks>
        public override void Delete(CatalogDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("vz_CatalogDelete");
            // The row is identified by the three-part key alone. CatalogId and Messages play no
            // part in the delete.
            db.AddInParameter(cmd, SAVEPOINTID_PARAMETER, DbType.Guid, dto.SavePointId);
            db.AddInParameter(cmd, DISKVARID_PARAMETER, DbType.Guid, dto.DiskVarId);
            db.AddInParameter(cmd, PARTITIONINDEX_PARAMETER, DbType.Int32, dto.PartitionIndex);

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

            // A deleted catalog stays old and is flagged as deleted, whereas the backup template
            // task DAO marks a deleted DTO new.
            dto.MarkOld();
            dto.IsDeleted = true;
        }

        #endregion

        #region PopulateGeneratedDTOList

        /// <summary>
        /// Populates a <see cref="CatalogDTO"/> object from a data reader.
        /// </summary>
        /// <param name="rdr">The data reader containing values to read.</param>
        /// <returns>The <see cref="CatalogDTO"/> object containing the selected rows.</returns>
        protected List<CatalogDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            List<CatalogDTO> dtoCollection = new List<CatalogDTO>();

            while (rdr.Read())
            {
                // CatalogId and Messages are read with nullable getters because a row may hold
                // null there. The key columns and IsDeleted are read as non-nullable values.
                CatalogDTO dto = new CatalogDTO(
                rdr.GetGuid(this.savePointIdColumn),
                rdr.GetGuid(this.diskVarIdColumn),
                rdr.GetInt32(this.partitionIndexColumn),
                rdr.GetNullableGuid(this.catalogIdColumn),
                rdr.GetNullableString(this.messagesColumn),
                rdr.GetBoolean(this.isDeletedColumn));

                dto.MarkOld();
                dtoCollection.Add(dto);
            }

            return dtoCollection;
        }

        #endregion

        #region PopulateGeneratedDTO

        /// <summary>
        /// Populates a <see cref="CatalogDTO"/> object from a data reader, if it finds data.
        /// </summary>
        /// <param name="rdr">The data reader containing values to read.</param>
        /// <returns>The <see cref="CatalogDTO"/> object containing the selected row.</returns>
        protected CatalogDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            CatalogDTO dto = null;
            // Only the first row is read, and with no rows the result is null.
            if (rdr.Read())
            {
                dto = new CatalogDTO(
                rdr.GetGuid(this.savePointIdColumn),
                rdr.GetGuid(this.diskVarIdColumn),
                rdr.GetInt32(this.partitionIndexColumn),
                rdr.GetNullableGuid(this.catalogIdColumn),
                rdr.GetNullableString(this.messagesColumn),
                rdr.GetBoolean(this.isDeletedColumn));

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
            // Resolves ordinals by name so the populate methods do not depend on column order.
            // Unlisted names are skipped, and a missing column leaves its field unchanged.
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                switch (rdr.GetName(i))
                {
                    case "SavePointId":
                        this.savePointIdColumn = i;
                        continue;
					case "DiskVarId":
                        this.diskVarIdColumn = i;
                        continue;
					case "PartitionIndex":
                        this.partitionIndexColumn = i;
                        continue;
					case "CatalogId":
                        this.catalogIdColumn = i;
                        continue;
					case "Messages":
                        this.messagesColumn = i;
                        continue;
					case "IsDeleted":
                        this.isDeletedColumn = i;
                        continue;
                }
			}
		}

        #endregion

        #endregion

        #region Member Variables

        /// <summary>
        /// Shared per-instance state set by FillGeneratedColumns and read by the populate methods,
        /// so setup must precede reading on the same instance.
        /// </summary>
        protected int savePointIdColumn;
        protected int diskVarIdColumn;
        protected int partitionIndexColumn;
        protected int catalogIdColumn;
        protected int messagesColumn;
        protected int isDeletedColumn;

        #endregion
    }
}
