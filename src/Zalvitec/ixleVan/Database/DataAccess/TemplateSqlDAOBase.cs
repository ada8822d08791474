namespace Zalvitec.ixleVan.Database.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;

    /// <summary>
    /// Defines Sql table Template.
    /// </summary>
    /// <remarks>Do not use this class directly because it will be overwritten if the database is regenerated.
    /// Please put modifications in the appropriate subclass of this class.</remarks>
    public abstract class TemplateSqlDAOBase : DAOBase<TemplateDTO>
    {
        #region Constants
        /// <summary>
        /// These names must match the stored procedures' parameter names exactly. They are
        /// protected so subclasses can build extra commands with the same names.
        /// </summary>
        protected const string TEMPLATEID_PARAMETER = "@TemplateId";
        protected const string ISENABLED_PARAMETER  = "@IsEnabled";
        protected const string ISDELETED_PARAMETER  = "@IsDeleted";
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor is internal, so only types in this assembly can derive from this class.
        /// </summary>
        internal TemplateSqlDAOBase() : base() {}
        #endregion

        #region Generated Methods
        /// <summary>
        /// This method executes Insert Stored Procedure
        /// </summary>
        /// <param name="dto"></param>
        public override void Insert(TemplateDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateInsert");
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, dto.TemplateId);
            database.AddInParameter(cmd, ISENABLED_PARAMETER, DbType.Boolean, dto.IsEnabled);

            // When a transaction is already open, the insert is enlisted in it and commits or
            // rolls back with it. MarkOld below runs only if execution did not throw, so after a
            // failed insert the DTO keeps its previous state.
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
        /// This method executes SelectByTemplateId Stored Procedure
        /// </summary>
        /// <param name="templateId"></param>
        public TemplateDTO SelectByTemplateId(System.Guid templateId)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateSelectByTemplateId");
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, templateId);
            // The reader is disposed when the using block exits. That happens after the row has
            // been copied into the DTO, so the result does not depend on the open reader.
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // Ordinals must be filled before populating, because the Populate methods read by
                // them. Only the schema is needed, so this works before the first Read.
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTO(rdr);
            }
        }
        /// <summary>
        /// This method executes SelectAll Stored Procedure
        /// </summary>
        public List<TemplateDTO> SelectAll()
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateSelectAll");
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
        public override void Update(TemplateDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateUpdate");
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, dto.TemplateId);
            database.AddInParameter(cmd, ISENABLED_PARAMETER, DbType.Boolean, dto.IsEnabled);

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
        public override void Delete(TemplateDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateDelete");
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, dto.TemplateId);

            // Enlisted in the current transaction when there is one. The DTO is updated below only
            // after execution returns.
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
            //Mark as Old and flag as deleted
            dto.MarkOld();
            // Unlike the Delete methods of the other DAOs, this one keeps the DTO marked old and
            // records the delete only by setting IsDeleted on it.
            dto.IsDeleted = true;
        }
        #endregion

        #region Populate Generated Methods
        /// <summary>
        /// Populates a System.Collections.Generic.List of TemplateDTO from data
        /// available in the DataReader.
        /// 
        /// This method expects the passed-in INullableDataReader to be generated
        /// by this DAO.
        /// </summary>
        /// <param name="rdr"></param>
        protected List<TemplateDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // An empty result gives an empty list, never null.
            List<TemplateDTO> results = new List<TemplateDTO>();
            while(rdr.Read())
            {
                TemplateDTO dto = new TemplateDTO(
                    rdr.GetGuid(templateIdColumn),
                    rdr.GetBoolean(isEnabledColumn),
                    rdr.GetBoolean(isDeletedColumn)
                    );
                // Rows just read match the database, so they are marked old, not new.
                dto.MarkOld();
                results.Add(dto);
            }
            return results;
        }
        /// <summary>
        /// Populates a single instance of TemplateDTO from data
        /// available in the DataReader.
        /// 
        /// This method expects the passed-in INullableDataReader to be generated
        /// by this DAO.
        /// </summary>
        /// <param name="rdr"></param>
        protected TemplateDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            TemplateDTO dto = null;
            // Only the first row is read and any further rows are ignored. An empty result returns
            // null.
            if(rdr.Read())
            {
                dto = new TemplateDTO(
                    rdr.GetGuid(templateIdColumn),
                    rdr.GetBoolean(isEnabledColumn),
                    rdr.GetBoolean(isDeletedColumn)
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
        protected int templateIdColumn;
        protected int isEnabledColumn;
        protected int isDeletedColumn;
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
                // Columns are matched by name, so the procedure may return them in any order.
                // Unknown names are skipped, a repeated name keeps its last index, and a missing
                // column leaves its ordinal unchanged.
                switch (rdr.GetName(index))
                {
                    case "TemplateId":
                        templateIdColumn = index;
                        break;
                    case "IsEnabled":
                        isEnabledColumn = index;
                        break;
                    case "IsDeleted":
                        isDeletedColumn = index;
                        break;
                }
            }
        }
        #endregion
    }
}
