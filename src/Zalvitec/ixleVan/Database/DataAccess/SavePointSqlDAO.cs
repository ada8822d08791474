/*
 * Reads and deletes save point rows through stored procedures and turns result rows into
 * SavePointDTO objects. Each public query gets a command from GetDatabase, adds typed parameters
 * and hands it to the private ExecuteReader. The delete goes through the private ExecuteNonQuery,
 * which joins the database's current transaction when there is one. The static
 * TranslateDataRowsToDbDTOs is the path used when save point rows arrive inside a DataSet, as in
 * TemplateSqlDAO.Search, rather than from a reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    using Database = Zalvitec.DataAccess.Database;
    public class SavePointSqlDAO : SavePointSqlDAOBase
    {

        /// <summary>
        /// Removes the save points of one repository, inside the current transaction if there is
        /// one (see ExecuteNonQuery).
        /// </summary>
        public void DeleteByRepositoryID(Guid repositoryID)
        {
            Database db = GetDatabase();

            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__SavePointDeleteByRepositoryID");
            
            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, repositoryID);

            ExecuteNonQuery(cmd, db);
        }

        /// <summary>
        /// Sends the repository id and the isdeleted flag; which rows come back is decided by the
        /// procedure.
        /// </summary>
        public List<SavePointDTO> SelectByRepositoryId(Guid repositoryId, bool isdeleted)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__SavePointSelectByRepositoryIdIsDeleted");

            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
            db.AddInParameter(cmd, ISDELETED_PARAMETER, DbType.Boolean, isdeleted);

            return ExecuteReader(db, cmd);
        }

        public List<SavePointDTO> SelectByVmUuidAndRepositoryId(String vmUuId, Guid repositoryId, bool isdeleted)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__SavePointSelectByVmUuidAndRepositoryIdAndIsDeleted");

            // The VM UUID is sent as DbType.StringFixedLength rather than DbType.String.
            db.AddInParameter(cmd, VMUUID_PARAMETER, DbType.StringFixedLength, vmUuId);
            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
            db.AddInParameter(cmd, ISDELETED_PARAMETER, DbType.Boolean, isdeleted);

            return ExecuteReader(db, cmd);
        }
        public List<SavePointDTO> SelectByTemplateIDAndVmUuid(Guid templateID, string vmUuid, bool includeDeleted)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__SavePointSelectByTemplateIDAndVmUuidAndIsDeleted");

            // These two parameter names are literal strings rather than the base-class constants
            // used by the other queries.
            db.AddInParameter(cmd, "@TemplateID", DbType.Guid, templateID);
            db.AddInParameter(cmd, VMUUID_PARAMETER, DbType.StringFixedLength, vmUuid);
            db.AddInParameter(cmd, "@IncludeDeleted", DbType.Boolean, includeDeleted);

            return ExecuteReader(db, cmd);
        }

        public List<SavePointDTO> GetFirstSPForNode(Guid node)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__FirstSavePointSelectByNodeID");
            db.AddInParameter(cmd, "@NodeID", DbType.Guid, node);
            return ExecuteReader(db, cmd);

        }


        public List<SavePointDTO> GetFirstSPForRepo(Guid node)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__FirstSavePointSelectByRepoID");
            db.AddInParameter(cmd, "@NodeID", DbType.Guid, node);
            return ExecuteReader(db, cmd);

        }

        public List<SavePointDTO> GetFirstSPForNode(String node)
        {
            Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__FirstSavePointSelectByName");
            db.AddInParameter(cmd, "@Name", DbType.String, node);
            return ExecuteReader(db, cmd);

        }

        /// <summary>
        /// Shared by every query here. FillGeneratedColumns runs on the reader before
        /// PopulateGeneratedDTOList. The list is fully built before the using block disposes the
        /// reader, so callers get a loaded list.
        /// </summary>
        private List<SavePointDTO> ExecuteReader(Database db, DbCommand cmd)
        {
            using (INullableDataReader dataReader = new NullableDataReader( db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(dataReader);

                return this.PopulateGeneratedDTOList(dataReader);
            }
        }
        private void ExecuteNonQuery(DbCommand cmd, Database db)
        {
            // With an active transaction the command runs inside it. Otherwise a connection is
            // created and opened for the duration of the call, and the command runs without a
            // transaction argument.
            DbTransaction transaction = db.GetCurrentTransaction();

            if (transaction != null)
            {
                db.ExecuteNonQuery(cmd, transaction);
            }
            else
            {
                using (DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Reads columns by position, so the result set's column order must match the SavePointDTO
        /// constructor arguments exactly.
        /// </summary>
        internal static List<SavePointDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            List<SavePointDTO> s = new List<SavePointDTO>();
            SavePointDTO savePointDTO;

            foreach (DataRow dataRow in dataRowCollection)
            {
                // Columns 1, 3, 9, 12, 13 and 17 go through DAOBase.GetValue and are cast to
                // nullable or reference types. The others are unboxed directly, so a DBNull there
                // throws InvalidCastException, and the stored type must match exactly; for
                // example, column 4 must hold a byte, not an int. Column 16 turns DBNull into
                // String.Empty.
                savePointDTO = new SavePointDTO((Guid)dataRow[0],
                    (Guid?)DAOBase<SavePointDTO>.GetValue(dataRow[1]), (Guid)dataRow[2],
                    (Guid?)DAOBase<SavePointDTO>.GetValue(dataRow[3]), (Byte)dataRow[4],
                   (String)dataRow[5], (String)dataRow[6], (String)dataRow[7],
                   (DateTime)dataRow[8], (DateTime?)DAOBase<SavePointDTO>.GetValue(dataRow[9]), (Int32)dataRow[10],
                   (Int32)dataRow[11], (Guid?)DAOBase<SavePointDTO>.GetValue(dataRow[12]), (String)DAOBase<SavePointDTO>.GetValue(dataRow[13]),
                   (Boolean)dataRow[14], (Byte)dataRow[15], dataRow[16].Equals(DBNull.Value) ? String.Empty : (String)dataRow[16], (Guid?)DAOBase<SavePointDTO>.GetValue(dataRow[17]), (Byte)DAOBase<SavePointDTO>.GetValue(dataRow[18]));


                savePointDTO.MarkOld();
                s.Add(savePointDTO);
            }
            return s;
        }
    }





}
