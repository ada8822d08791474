/*
 * Reads and updates repository records through stored procedures. Reader queries wrap the result
 * in a NullableDataReader and call FillGeneratedColumns before PopulateGeneratedDTOList. Writes
 * run inside the database's current transaction when there is one, and otherwise without one.
 * TranslateDataRowsToDbDTOs maps already loaded DataRows to DTOs by column position.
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
    /// Category:         Data Access Layer - Concrete Classes
    /// Class:            RepositorySqlDAO - Concrete class designed to support Repository MS SQL Server Object operations
    /// Description:      This class encapsulates all MS SQL Server CRUD (Create, Read, Update and/or Delete) 
    ///                   functionality to support Repository class.
    /// </summary>

    public class RepositorySqlDAO : RepositorySqlDAOBase
    {
        /// <summary>
        /// SelectByRepositoryId: This method initializes a RepositoryDTO from the database
        /// based on the method input parameters that define the business selection rule(s).
        /// </summary>
        /// <param name="repositoryId">RepositoryId value is used to determine results.</param>
        /// <param name="isdeleted">IsDeleted value is used to determine results.</param>
        /// <returns><see cref="RepositoryDTO"/></returns>
        /// <seealso cref="RepositoryDTO" />
        public RepositoryDTO SelectByRepositoryId(Guid repositoryId,bool isdeleted)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("dbo.vz__RepositorySelectByRepositoryIdAndIsDeleted");
            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, repositoryId);
            db.AddInParameter(cmd, ISDELETED_PARAMETER, DbType.Boolean, isdeleted);

            List<RepositoryDTO> list = ExecuteReader(db, cmd);

            // With no matching row the result is null; with several, only the first is returned
            // and the rest are dropped.
            if(list.Count == 0)
                return null;
            else
                return list[0];
        }

        /// <summary>
        /// Returns a list of all repositories that are not legacy.
        /// </summary>
        public List<RepositoryDTO> SelectNonLegacyRepositories()
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__SelectNonLegacyRepositories");

            List<RepositoryDTO> retVal;
            // The list is assigned inside the using block and returned after it, so the reader is
            // disposed before the caller sees the result.
            using (INullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(reader);
                retVal = PopulateGeneratedDTOList(reader);
            }

            return retVal;
        }


        /// <summary>
        /// Every column is sent, CreatedDate included, so the stored row takes whatever the DTO
        /// holds. Password and EncryptionKey go as binary.
        /// </summary>
        public override void Update(RepositoryDTO dto)
        {
            Zalvitec.DataAccess.Database db = GetDatabase();
            DbCommand cmd = db.GetStoredProcCommand("vz__RepositoryUpdate");

            db.AddInParameter(cmd, REPOSITORYID_PARAMETER, DbType.Guid, dto.RepositoryId);
            db.AddInParameter(cmd, REPOSITORYTYPEID_PARAMETER, DbType.Byte, dto.RepositoryTypeId);
            db.AddInParameter(cmd, DISPLAYNAME_PARAMETER, DbType.String, dto.DisplayName);
            db.AddInParameter(cmd, DESCRIPTION_PARAMETER, DbType.String, dto.Description);
            db.AddInParameter(cmd, ADDRESS_PARAMETER, DbType.String, dto.Address);
            db.AddInParameter(cmd, TARGETDIRECTORY_PARAMETER, DbType.String, dto.TargetDirectory);
            db.AddInParameter(cmd, USERNAME_PARAMETER, DbType.String, dto.UserName);
            db.AddInParameter(cmd, PASSWORD_PARAMETER, DbType.Binary, dto.Password);
            db.AddInParameter(cmd, CREATEDDATE_PARAMETER, DbType.DateTime, dto.CreatedDate);
            db.AddInParameter(cmd, UPDATEDDATE_PARAMETER, DbType.DateTime, dto.UpdatedDate);
            db.AddInParameter(cmd, ISDELETED_PARAMETER, DbType.Boolean, dto.IsDeleted);
            db.AddInParameter(cmd, ENCRYPTIONKEY_PARAMETER, DbType.Binary, dto.EncryptionKey);

            // With a current transaction the update runs inside it and is committed or rolled back
            // with it. Otherwise it runs outside any transaction, within a using block that
            // disposes the created connection.
            DbTransaction transaction = db.GetCurrentTransaction();

            if (transaction != null)
                db.ExecuteNonQuery(cmd, transaction);
            else
                using (DbConnection connection = db.CreateConnection())
                {
                    connection.Open();
                    db.ExecuteNonQuery(cmd);
                }

            // MarkOld is reached only after the execute returns, so an update that throws leaves
            // the DTO unmarked.
            dto.MarkOld();
        }

        /// <summary>
        /// Returns from inside the using block; the list is fully built before the reader is
        /// disposed.
        /// </summary>
        private List<RepositoryDTO> ExecuteReader(Zalvitec.DataAccess.Database db, DbCommand cmd)
        {
            using (INullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                FillGeneratedColumns(reader);
                List<RepositoryDTO> list = PopulateGeneratedDTOList(reader);
                return list;
            }
        }

        /// <summary>
        /// Makes the same transaction choice as Update, but takes the command first and the
        /// database second, the opposite order to ExecuteReader.
        /// </summary>
        private void ExecuteNonQuery(DbCommand cmd, Zalvitec.DataAccess.Database db)
        {
            DbTransaction trans = db.GetCurrentTransaction();
            if (trans != null)
                db.ExecuteNonQuery(cmd, trans);
            else
            {
                using (DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(cmd);
                }
            }
        }

        internal static List<RepositoryDTO> TranslateDataRowsToDbDTOs(System.Data.DataRowCollection dataRowCollection)
        {
            List<RepositoryDTO> list = new List<RepositoryDTO>();
            foreach (System.Data.DataRow dataRow in dataRowCollection)
            {
                // Thirteen columns are read by ordinal in constructor order. Columns 5, 9 and 11
                // pass through GetValue and become a string, a nullable DateTime and a nullable
                // Guid. Column 12 maps DBNull to a null byte array. The rest are cast directly, so
                // a DBNull in any of them, column 7 included, throws InvalidCastException.
                RepositoryDTO dto = new RepositoryDTO((System.Guid)(dataRow[0]), (System.Byte)(dataRow[1]), (System.String)(dataRow[2]), (System.String)(dataRow[3]), (System.String)(dataRow[4]), (System.String)(DAOBase<RepositoryDTO>.GetValue(dataRow[5])), (System.String)(dataRow[6]), (System.Byte[])(dataRow[7]), (System.DateTime)(dataRow[8]), (System.Nullable<System.DateTime>)(DAOBase<RepositoryDTO>.GetValue(dataRow[9])), (System.Boolean)(dataRow[10]), (System.Nullable<System.Guid>)(DAOBase<RepositoryDTO>.GetValue(dataRow[11])), dataRow[12] is System.DBNull ? null : (System.Byte[])dataRow[12]);
                dto.MarkOld();
                list.Add(dto);
            }
            return list;
        }
    }
}
