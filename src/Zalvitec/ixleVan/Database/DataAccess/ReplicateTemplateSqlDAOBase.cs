/*
 * Maps rows of the ReplicateTemplate table, keyed by TemplateVersionId, to ReplicateTemplateDTO
 * objects and back through stored procedures. The write methods copy DTO fields into
 * stored-procedure parameters. They run the command in the database's current transaction when
 * there is one, or on a newly opened connection otherwise. On success they flag the DTO as old
 * after insert or update and new after delete. Reads first record column ordinals with
 * FillGeneratedColumns, then build DTOs from those ordinals.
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
    /// Abstract base for the ReplicateTemplate data access. Its internal constructor limits derived
    /// types to this assembly or one granted its internals.
    /// </summary>
    public abstract class ReplicateTemplateSqlDAOBase : DAOBase<ReplicateTemplateDTO>
    {
        /// <summary>
        /// Parameter names shared by Insert and Update. The TemplateVersionId name is also used by
        /// Delete and the key select, and the technology-type name by its select.
        /// </summary>
        protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
        protected const string REPLICATIONTECHNOLOGYTYPEID_PARAMETER = "@ReplicationTechnologyTypeId";
        protected const string REPLICATEPOWEREDONONLY_PARAMETER = "@ReplicatePoweredOnOnly";
        protected const string CHECKDESTINATIONFREESPACE_PARAMETER = "@CheckDestinationFreeSpace";
        protected const string USECOMPRESSION_PARAMETER = "@UseCompression";
        protected const string UPDATENOTES_PARAMETER = "@UpdateNotes";
        protected const string ENABLEGUESTQUIESCING_PARAMETER = "@EnableGuestQuiescing";
        protected const string ENABLEABM_PARAMETER = "@EnableABM";

        /// <summary>
        /// Column ordinals kept as instance state. Each read overwrites them through
        /// FillGeneratedColumns before any value is read. A column absent from a result set keeps 0
        /// or the ordinal from an earlier read.
        /// </summary>
        protected int templateVersionIdColumn;
        protected int replicationTechnologyTypeIdColumn;
        protected int replicatePoweredOnOnlyColumn;
        protected int checkDestinationFreeSpaceColumn;
        protected int useCompressionColumn;
        protected int updateNotesColumn;
        protected int enableGuestQuiescingColumn;
        protected int enableABMColumn;

        internal ReplicateTemplateSqlDAOBase ()
      : base ()
        {
        }

        #region Insert
        /// <summary>
        /// Sends all eight DTO fields to vz_ReplicateTemplateInsert. No value is read back into the
        /// DTO.
        /// </summary>
        public override void Insert (ReplicateTemplateDTO dto)
        {
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTemplateInsert");
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            // The technology type id travels as DbType.Byte, matching the byte that
            // SelectByReplicationTechnologyTypeId takes and GetByte reads, so its values fit 0 to
            // 255.
            database.AddInParameter(cmd, REPLICATIONTECHNOLOGYTYPEID_PARAMETER, DbType.Byte, dto.ReplicationTechnologyTypeId);
            database.AddInParameter(cmd, REPLICATEPOWEREDONONLY_PARAMETER, DbType.Boolean, dto.ReplicatePoweredOnOnly);
            database.AddInParameter(cmd, CHECKDESTINATIONFREESPACE_PARAMETER, DbType.Boolean, dto.CheckDestinationFreeSpace);
            database.AddInParameter(cmd, USECOMPRESSION_PARAMETER, DbType.Boolean, dto.UseCompression);
            database.AddInParameter(cmd, UPDATENOTES_PARAMETER, DbType.Boolean, dto.UpdateNotes);
            database.AddInParameter(cmd, ENABLEGUESTQUIESCING_PARAMETER, DbType.Boolean, dto.EnableGuestQuiescing);
            database.AddInParameter(cmd, ENABLEABM_PARAMETER, DbType.Boolean, dto.EnableABM);
                
            // A current transaction, if any, is reused so the insert commits or rolls back with
            // the caller's other work.
            DbTransaction transaction = database.GetCurrentTransaction();
            
            if (transaction != null)
            {
                        database.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                // Without a transaction, a connection is created and opened here. The using block
                // disposes it even if the command throws.
                using (DbConnection connection = database.CreateConnection())
                {
                    connection.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            // Skipped when the command throws, so a failed insert leaves the DTO unmarked.
            dto.MarkOld();
        }
        #endregion

        #region Select
        /// <summary>
        /// Select records from the database by the Primary Key.
        /// </summary>
        /// <returns>The matching record, or null if none was found.</returns>
        public ReplicateTemplateDTO SelectByTemplateVersionId(Guid templateVersionId)
        {
            // Looks up one template by its key. Only the first returned row is read, and no rows
            // give null.
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTemplateSelectByTemplateVersionId");
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);

            using (INullableDataReader rd = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // Ordinals must be filled before populating, or the getters would read stale or
                // zero indexes.
                FillGeneratedColumns(rd);
                return PopulateGeneratedDTO(rd);
            }
        }

        /// <summary>
        /// Read all database records for the ReplicateTemplate table.
        /// </summary>
        /// <returns>A strongly-typed collection.</returns>
        public List<ReplicateTemplateDTO> SelectAll()
        {
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTemplateSelectAll");
            List<ReplicateTemplateDTO> collection;
            // The collection is complete before the reader is disposed, so the caller gets a list
            // independent of the reader.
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
        public List<ReplicateTemplateDTO> SelectByReplicationTechnologyTypeId(byte replicationTechnologyTypeId)
        {
            // Lists templates that use the given technology type. No matches give an empty list
            // rather than null.
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTemplateSelectByReplicationTechnologyTypeId");
            database.AddInParameter(cmd, REPLICATIONTECHNOLOGYTYPEID_PARAMETER, DbType.Byte, replicationTechnologyTypeId);

            using (INullableDataReader rd = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rd);
                return PopulateGeneratedDTOList(rd);
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Updates a record in the ReplicateTemplate table.
        /// </summary>
        /// <param name="dto">The record instance to update. The modified values are contained in the new DTO.</param>
        public override void Update (ReplicateTemplateDTO dto)
        {
            // Sends every field, keyed by TemplateVersionId, so each field must already hold the
            // value wanted in the row.
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTemplateUpdate");

            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(cmd, REPLICATIONTECHNOLOGYTYPEID_PARAMETER, DbType.Byte, dto.ReplicationTechnologyTypeId);
            database.AddInParameter(cmd, REPLICATEPOWEREDONONLY_PARAMETER, DbType.Boolean, dto.ReplicatePoweredOnOnly);
            database.AddInParameter(cmd, CHECKDESTINATIONFREESPACE_PARAMETER, DbType.Boolean, dto.CheckDestinationFreeSpace);
            database.AddInParameter(cmd, USECOMPRESSION_PARAMETER, DbType.Boolean, dto.UseCompression);
            database.AddInParameter(cmd, UPDATENOTES_PARAMETER, DbType.Boolean, dto.UpdateNotes);
            database.AddInParameter(cmd, ENABLEGUESTQUIESCING_PARAMETER, DbType.Boolean, dto.EnableGuestQuiescing);
            database.AddInParameter(cmd, ENABLEABM_PARAMETER, DbType.Boolean, dto.EnableABM);
                
            // The same transaction-or-own-connection choice as Insert.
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
            // Runs only after the update succeeded.
            dto.MarkOld();
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes a record from the ReplicateTemplate table by its primary key.
        /// </summary>
        /// <param name="dto">The record instance to delete.</param>
        public override void Delete (ReplicateTemplateDTO dto)
        {
            Zalvitec.DataAccess.Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_ReplicateTemplateDelete");

            // Only the key is sent. The DTO's other fields do not affect which row is deleted.
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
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
            // The reverse of the MarkOld call made after Insert and Update. It is reached only if
            // the delete did not throw.
            dto.MarkNew();
        }
        #endregion

        #region Fill columns routines

        /// <summary>
        /// Encapsulate DTO list filling code.
        /// </summary>
        /// <param name="rdr">A data reader or a result set.</param>
        /// <returns>A strongly-typed collection of ReplicateTemplateDTO instances.</returns>
        protected List<ReplicateTemplateDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // Builds one DTO per row, each marked old. An empty result gives an empty list.
            var list = new List<ReplicateTemplateDTO>();
            
            while (rdr.Read())
            {
                // Every column here is read with a plain, non-nullable getter: GetGuid for the
                // key, GetByte for the type id and GetBoolean for the six flags.
                ReplicateTemplateDTO generatedDTO = new ReplicateTemplateDTO(rdr.GetGuid(this.templateVersionIdColumn), rdr.GetByte(this.replicationTechnologyTypeIdColumn), rdr.GetBoolean(this.replicatePoweredOnOnlyColumn), rdr.GetBoolean(this.checkDestinationFreeSpaceColumn), rdr.GetBoolean(this.useCompressionColumn), rdr.GetBoolean(this.updateNotesColumn), rdr.GetBoolean(this.enableGuestQuiescingColumn), rdr.GetBoolean(this.enableABMColumn));
                generatedDTO.MarkOld();
                list.Add(generatedDTO);
            }
            
            return list;
        }

        /// <summary>
        /// Encapsulate DTO filling code.
        /// </summary>
        /// <param name="rdr">A data reader or a result set.</param>
        /// <returns>A ReplicateTemplateDTO instance, or null if there is no row.</returns>
        protected ReplicateTemplateDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            ReplicateTemplateDTO generatedDTO = null;
            
            // At most one row is consumed. Without a row the method returns null and no DTO is
            // marked.
            if (rdr.Read())
            {
                generatedDTO = new ReplicateTemplateDTO(rdr.GetGuid(this.templateVersionIdColumn), rdr.GetByte(this.replicationTechnologyTypeIdColumn), rdr.GetBoolean(this.replicatePoweredOnOnlyColumn), rdr.GetBoolean(this.checkDestinationFreeSpaceColumn), rdr.GetBoolean(this.useCompressionColumn), rdr.GetBoolean(this.updateNotesColumn), rdr.GetBoolean(this.enableGuestQuiescingColumn), rdr.GetBoolean(this.enableABMColumn));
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
            // Records the ordinal of each known column name. For example, columns
            // TemplateVersionId, EnableABM, Note give templateVersionIdColumn 0 and
            // enableABMColumn 1, while Note hits the default case. A repeated name keeps its last
            // ordinal.
            for (int i = 0; i < rdr.FieldCount; i++)
            {
                switch (rdr.GetName(i))
                { 
                    case "TemplateVersionId":
                        this.templateVersionIdColumn = i;
                        break;
                    
                    case "ReplicationTechnologyTypeId":
                        this.replicationTechnologyTypeIdColumn = i;
                        break;
                    
                    case "ReplicatePoweredOnOnly":
                        this.replicatePoweredOnOnlyColumn = i;
                        break;
                    
                    case "CheckDestinationFreeSpace":
                        this.checkDestinationFreeSpaceColumn = i;
                        break;
                    
                    case "UseCompression":
                        this.useCompressionColumn = i;
                        break;
                    
                    case "UpdateNotes":
                        this.updateNotesColumn = i;
                        break;
                    
                    case "EnableGuestQuiescing":
                        this.enableGuestQuiescingColumn = i;
                        break;
                    
                    case "EnableABM":
                        this.enableABMColumn = i;
                        break;                    
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
