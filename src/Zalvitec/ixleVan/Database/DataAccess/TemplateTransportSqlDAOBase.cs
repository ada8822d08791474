namespace Zalvitec.ixleVan.Database.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;

    /// <summary>
    /// Defines Sql table TemplateTransport.
    /// </summary>
    /// <remarks>Do not use this class directly because it will be overwritten if the database is regenerated.
    /// Please put modifications in the appropriate subclass of this class.</remarks>
    public abstract class TemplateTransportSqlDAOBase : DAOBase<TemplateTransportDTO>
    {
        #region Constants
        /// <summary>
        /// These names must match the stored procedures' parameter names exactly. They are
        /// protected so subclasses can reuse them.
        /// </summary>
        protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
        protected const string TRANSPORTTYPEID_PARAMETER   = "@TransportTypeId";
        protected const string RANK_PARAMETER              = "@Rank";
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor is internal, so only types in this assembly can derive from this class.
        /// </summary>
        internal TemplateTransportSqlDAOBase() : base() {}
        #endregion

        #region Generated Methods
        /// <summary>
        /// This method executes Insert Stored Procedure
        /// </summary>
        /// <param name="dto"></param>
        public override void Insert(TemplateTransportDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateTransportsInsert");
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            // TransportTypeId travels as DbType.Byte, so it holds 0 to 255. It is read back with
            // GetByte.
            database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);
            database.AddInParameter(cmd, RANK_PARAMETER, DbType.Int32, dto.Rank);

            // When a transaction is already open, the insert joins it. MarkOld below is reached
            // only if execution did not throw.
            DbTransaction trans = database.GetCurrentTransaction();
            if(null != trans)
            {
                database.ExecuteNonQuery(cmd, trans);
            }
            else
            {
                using(DbConnection conn = database.CreateConnection())
                {
                    conn.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            //Mark as Old
            dto.MarkOld();
        }
        /// <summary>
        /// This method executes SelectByTemplateVersionIdAndTransportTypeId Stored Procedure
        /// </summary>
        /// <param name="templateVersionId"></param>
        /// <param name="transportTypeId"></param>
        public TemplateTransportDTO SelectByTemplateVersionIdAndTransportTypeId(System.Guid templateVersionId, byte transportTypeId)
        {
            Database database = GetDatabase();
            // This lookup takes both the version id and the transport type.
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateTransportsSelectByTemplateVersionIdAndTransportTypeId");
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);
            database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, transportTypeId);
            // The reader is disposed only after the DTO has been built, so the DTO does not depend
            // on it.
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // This must run before populating, because the Populate methods read by the
                // ordinals it sets. It needs only the schema, not a current row.
                FillGeneratedColumns(rdr);
                // Returns null when no row comes back. If several rows come back, only the first
                // is used.
                return PopulateGeneratedDTO(rdr);
            }
        }
        /// <summary>
        /// This method executes SelectAll Stored Procedure
        /// </summary>
        public List<TemplateTransportDTO> SelectAll()
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateTransportsSelectAll");
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }
        /// <summary>
        /// This method executes SelectByTemplateVersionId Stored Procedure
        /// </summary>
        /// <param name="templateVersionId"></param>
        public List<TemplateTransportDTO> SelectByTemplateVersionId(System.Guid templateVersionId)
        {
            Database database = GetDatabase();
            // All rows for one version are returned. The list is empty, not null, when there are
            // none.
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateTransportsSelectByTemplateVersionId");
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }
        /// <summary>
        /// This method executes SelectByTransportTypeId Stored Procedure
        /// </summary>
        /// <param name="transportTypeId"></param>
        public List<TemplateTransportDTO> SelectByTransportTypeId(byte transportTypeId)
        {
            Database database = GetDatabase();
            // Filters by transport type alone, so rows from every version with that type are
            // returned.
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateTransportsSelectByTransportTypeId");
            database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, transportTypeId);
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }
        /// <summary>
        /// This method executes Update Stored Procedure
        /// </summary>
        /// <param name="dto"></param>
        public override void Update(TemplateTransportDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateTransportsUpdate");
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);
            database.AddInParameter(cmd, RANK_PARAMETER, DbType.Int32, dto.Rank);

            // The update is enlisted in the current transaction when there is one. The DTO is
            // marked old only after execution returns.
            DbTransaction trans = database.GetCurrentTransaction();
            if(null != trans)
            {
                database.ExecuteNonQuery(cmd, trans);
            }
            else
            {
                using(DbConnection conn = database.CreateConnection())
                {
                    conn.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            //Mark as Old
            dto.MarkOld();
        }
        /// <summary>
        /// This method executes Delete Stored Procedure
        /// </summary>
        /// <param name="dto"></param>
        public override void Delete(TemplateTransportDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateTransportsDelete");
            // Delete sends only the version id and transport type. Rank is not passed.
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(cmd, TRANSPORTTYPEID_PARAMETER, DbType.Byte, dto.TransportTypeId);

            // After a delete that did not throw, the DTO is marked new, not old. Template's Delete
            // instead keeps its DTO old and sets IsDeleted.
            DbTransaction trans = database.GetCurrentTransaction();
            if(null != trans)
            {
                database.ExecuteNonQuery(cmd, trans);
            }
            else
            {
                using(DbConnection conn = database.CreateConnection())
                {
                    conn.Open();
                    database.ExecuteNonQuery(cmd);
                }
            }
            //Mark as New
            dto.MarkNew();
        }
        #endregion

        #region Populate Generated Methods
        /// <summary>
        /// Populates a System.Collections.Generic.List of TemplateTransportDTO from data
        /// available in the DataReader.
        /// 
        /// This method expects the passed-in INullableDataReader to be generated
        /// by this DAO.
        /// </summary>
        /// <param name="rdr"></param>
        protected List<TemplateTransportDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // An empty result gives an empty list, never null.
            List<TemplateTransportDTO> results = new List<TemplateTransportDTO>();
            while(rdr.Read())
            {
                TemplateTransportDTO dto = new TemplateTransportDTO(
                    rdr.GetGuid(templateVersionIdColumn),
                    rdr.GetByte(transportTypeIdColumn),
                    rdr.GetInt32(rankColumn)
                    );
                // Rows just read match the database, so they are marked old.
                dto.MarkOld();
                results.Add(dto);
            }
            return results;
        }
        /// <summary>
        /// Populates a single instance of TemplateTransportDTO from data
        /// available in the DataReader.
        /// 
        /// This method expects the passed-in INullableDataReader to be generated
        /// by this DAO.
        /// </summary>
        /// <param name="rdr"></param>
        protected TemplateTransportDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            TemplateTransportDTO dto = null;
            // Only the first row is read. An empty result returns null.
            if(rdr.Read())
            {
                dto = new TemplateTransportDTO(
                    rdr.GetGuid(templateVersionIdColumn),
                    rdr.GetByte(transportTypeIdColumn),
                    rdr.GetInt32(rankColumn)
                    );
                dto.MarkOld();
            }
            return dto;
        }
        #endregion

        #region Column Ordinals
        /// <summary>
        /// These ordinals are instance state that every FillGeneratedColumns call overwrites. One
        /// instance must therefore not populate from two readers at once. Until filled they are 0.
        /// </summary>
        protected int templateVersionIdColumn;
        protected int transportTypeIdColumn;
        protected int rankColumn;
        #endregion

        #region Fill Generated Columns
        /// <summary>
        /// Fills the generated columns with the current record of the DataReader.
        /// 
        /// This method does not advance the DataReader's cursor-- that job is
        /// left to the called code.
        /// </summary>
        /// <param name="rdr"></param>
        protected void FillGeneratedColumns(IDataReader rdr)
        {
            for (int index = 0; index < rdr.FieldCount; index++)
            {
                // Columns are matched by name, so their order in the result set does not matter.
                // Unknown names are skipped, a repeated name keeps its last index, and a missing
                // column leaves its ordinal unchanged.
                switch (rdr.GetName(index))
                {
                    case "TemplateVersionId":
                        templateVersionIdColumn = index;
                        break;
                    case "TransportTypeId":
                        transportTypeIdColumn = index;
                        break;
                    case "Rank":
                        rankColumn = index;
                        break;
                }
            }
        }
        #endregion
    }
}
