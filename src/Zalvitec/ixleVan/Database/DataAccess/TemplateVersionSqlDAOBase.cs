/*
 * Reads and writes TemplateVersion rows as TemplateVersionDTO objects through stored procedures.
 * Each write method copies DTO fields into named parameters and runs the procedure inside the
 * current transaction if one exists, or else outside one. Each read method runs a procedure,
 * records where each column sits with FillGeneratedColumns, and then builds DTOs marked old. The
 * column-ordinal fields are shared instance state that every read overwrites, so
 * FillGeneratedColumns must run on a reader before that reader is passed to either populate
 * method.
 */
namespace Zalvitec.ixleVan.Database.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Zalvitec.DataAccess;
    using Zalvitec.ixleVan.Database.DataFacade;

    /// <summary>
    /// Defines Sql table TemplateVersion.
    /// </summary>
    /// <remarks>Do not use this class directly because it will be overwritten if the database is regenerated.
    /// Please put modifications in the appropriate subclass of this class.</remarks>
    public abstract class TemplateVersionSqlDAOBase : DAOBase<TemplateVersionDTO>
    {
        #region Constants
        /// <summary>
        /// Each value is the name of a stored procedure parameter, so it must match that
        /// procedure's parameter name exactly, including the leading @.
        /// </summary>
        protected const string TEMPLATEVERSIONID_PARAMETER = "@TemplateVersionId";
        protected const string TEMPLATEID_PARAMETER = "@TemplateId";
        protected const string NAME_PARAMETER = "@Name";
        protected const string DESCRIPTION_PARAMETER = "@Description";
        protected const string ISCURRENT_PARAMETER = "@IsCurrent";
        protected const string CREATEDDATE_PARAMETER = "@CreatedDate";
        #endregion

        #region Constructor
        /// <summary>
        /// Being internal, this constructor lets only types in the same assembly derive from the
        /// class.
        /// </summary>
        internal TemplateVersionSqlDAOBase() : base() {}
        #endregion

        #region Generated Methods
        /// <summary>
        /// This method executes Insert Stored Procedure
        /// </summary>
        /// <param name="dto"></param>
        public override void Insert(TemplateVersionDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateVersionInsert");
            // All six DTO fields are sent, including TemplateVersionId, so the caller supplies the
            // key rather than having it returned.
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, dto.TemplateId);
            database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
            database.AddInParameter(cmd, DESCRIPTION_PARAMETER, DbType.String, dto.Description);
            database.AddInParameter(cmd, ISCURRENT_PARAMETER, DbType.Boolean, dto.IsCurrent);
            database.AddInParameter(cmd, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);

            // When a transaction is current, the command is enlisted in it, so it commits or rolls
            // back with that transaction's other work. If ExecuteNonQuery throws on either path,
            // MarkOld is never reached and the DTO keeps its earlier state.
            DbTransaction trans = database.GetCurrentTransaction();
            if(null != trans)
            {
                database.ExecuteNonQuery(cmd, trans);
            }
            else
            {
                // The using block disposes the created connection when the call ends, even if
                // ExecuteNonQuery throws.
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
        /// This method executes SelectByTemplateVersionId Stored Procedure
        /// </summary>
        /// <param name="templateVersionId"></param>
        public TemplateVersionDTO SelectByTemplateVersionId(System.Guid templateVersionId)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateVersionSelectByTemplateVersionId");
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);
            // The using block disposes the wrapped reader even though the method returns from
            // inside it.
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // Ordinals are read from the result-set schema before any row is read, because
                // PopulateGeneratedDTO looks up every value through those fields.
                FillGeneratedColumns(rdr);
                // Only the first row is read. If no row matches, the result is null rather than an
                // exception.
                return PopulateGeneratedDTO(rdr);
            }
        }
        /// <summary>
        /// This method executes SelectAll Stored Procedure
        /// </summary>
        public List<TemplateVersionDTO> SelectAll()
        {
            // With no rows, the result is an empty list, not null.
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateVersionSelectAll");
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }
        /// <summary>
        /// This method executes SelectByTemplateId Stored Procedure
        /// </summary>
        /// <param name="templateId"></param>
        public List<TemplateVersionDTO> SelectByTemplateId(System.Guid templateId)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateVersionSelectByTemplateId");
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, templateId);
            using(INullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(rdr);
                return PopulateGeneratedDTOList(rdr);
            }
        }
        /// <summary>
        /// This method executes SelectByTemplateIdAndIsCurrent Stored Procedure
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="isCurrent"></param>
        public List<TemplateVersionDTO> SelectByTemplateIdAndIsCurrent(System.Guid templateId, Boolean isCurrent)
        {
            // The result is a list, so if several versions of one template share the same
            // IsCurrent value, all of them are returned.
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateVersionSelectByTemplateIdAndIsCurrent");
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, templateId);
            database.AddInParameter(cmd, ISCURRENT_PARAMETER, DbType.Boolean, isCurrent);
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
        public override void Update(TemplateVersionDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateVersionUpdate");
            // The same six parameters as Insert are sent, so every column the procedure uses is
            // taken from the DTO as it stands now.
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            database.AddInParameter(cmd, TEMPLATEID_PARAMETER, DbType.Guid, dto.TemplateId);
            database.AddInParameter(cmd, NAME_PARAMETER, DbType.String, dto.Name);
            database.AddInParameter(cmd, DESCRIPTION_PARAMETER, DbType.String, dto.Description);
            database.AddInParameter(cmd, ISCURRENT_PARAMETER, DbType.Boolean, dto.IsCurrent);
            database.AddInParameter(cmd, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);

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
        public override void Delete(TemplateVersionDTO dto)
        {
            Database database = GetDatabase();
            DbCommand cmd = database.GetStoredProcCommand("vz_TemplateVersionDelete");
            // Only the key is sent. After a successful delete, the DTO is marked new instead of
            // old, unlike after Insert and Update.
            database.AddInParameter(cmd, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);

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
        /// Populates a System.Collections.Generic.List of TemplateVersionDTO from data
        /// available in the DataReader.
        /// 
        /// This method expects the passed-in INullableDataReader to be generated
        /// by this DAO.
        /// </summary>
        /// <param name="rdr"></param>
        protected List<TemplateVersionDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // Each row the reader yields becomes one DTO, in reader order. A result set with no
            // rows gives an empty list.
            List<TemplateVersionDTO> results = new List<TemplateVersionDTO>();
            while(rdr.Read())
            {
                // The arguments must stay in the constructor's order: version id, template id,
                // name, description, is current, created date. Reordering two arguments of the
                // same type, such as the two Guids or the two strings, would still compile but
                // would swap the values.
                TemplateVersionDTO dto = new TemplateVersionDTO(
                    rdr.GetGuid(templateVersionIdColumn),
                    rdr.GetGuid(templateIdColumn),
                    rdr.GetString(nameColumn),
                    rdr.GetString(descriptionColumn),
                    rdr.GetBoolean(isCurrentColumn),
                    rdr.GetDateTime(createdDateColumn)
                    );
                // Rows just loaded match the database, so each DTO is marked old before it is
                // handed out.
                dto.MarkOld();
                results.Add(dto);
            }
            return results;
        }
        /// <summary>
        /// Populates a single instance of TemplateVersionDTO from data
        /// available in the DataReader.
        /// 
        /// This method expects the passed-in INullableDataReader to be generated
        /// by this DAO.
        /// </summary>
        /// <param name="rdr"></param>
        protected TemplateVersionDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            // The null default is what callers get when the reader has no row. Because Read is
            // called only once, any further rows are left unread.
            TemplateVersionDTO dto = null;
            if(rdr.Read())
            {
                dto = new TemplateVersionDTO(
                    rdr.GetGuid(templateVersionIdColumn),
                    rdr.GetGuid(templateIdColumn),
                    rdr.GetString(nameColumn),
                    rdr.GetString(descriptionColumn),
                    rdr.GetBoolean(isCurrentColumn),
                    rdr.GetDateTime(createdDateColumn)
                    );
                dto.MarkOld();
            }
            return dto;
        }
        #endregion

        #region Column Ordinals
        /// <summary>
        /// These ordinals start at 0 on a new instance. If a column is missing from a result set,
        /// FillGeneratedColumns leaves its field unchanged, so the populate methods would read
        /// whatever index was last stored there, or 0.
        /// </summary>
        protected int templateVersionIdColumn;
        protected int templateIdColumn;
        protected int nameColumn;
        protected int descriptionColumn;
        protected int isCurrentColumn;
        protected int createdDateColumn;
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
            // Every column in the result set is visited, and each name is matched exactly and
            // case-sensitively. For columns TemplateId, TemplateVersionId, Name in that order,
            // templateIdColumn becomes 0, templateVersionIdColumn 1 and nameColumn 2. Unrecognized
            // columns are ignored, and if a name appears twice, the later index wins.
            for (int index = 0; index < rdr.FieldCount; index++)
            {
                switch (rdr.GetName(index))
                {
                    case "TemplateVersionId":
                        templateVersionIdColumn = index;
                        break;
                    case "TemplateId":
                        templateIdColumn = index;
                        break;
                    case "Name":
                        nameColumn = index;
                        break;
                    case "Description":
                        descriptionColumn = index;
                        break;
                    case "IsCurrent":
                        isCurrentColumn = index;
                        break;
                    // CreatedDate is matched like the others. A result set that renames any column
                    // breaks its lookup without raising an error here.
                    case "CreatedDate":
                        createdDateColumn = index;
                        break;
                }
            }
        }
        #endregion
    }
}
