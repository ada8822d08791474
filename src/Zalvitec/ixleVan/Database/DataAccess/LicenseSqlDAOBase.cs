/*
 * Maps the License table to LicenseDTO objects through stored procedures. Insert, Update and
 * Delete bind DTO fields as named parameters and run a non-query, while the select methods run a
 * reader, record each column's ordinal with FillGeneratedColumns and then build DTOs from those
 * ordinals. The ordinal fields are instance state written by FillGeneratedColumns and read by the
 * populate methods, so every reader must pass through FillGeneratedColumns before any DTO is built
 * from it. Writes run inside the database's current transaction when there is one, and otherwise
 * on a freshly opened connection. The class is abstract and its constructor internal, so only
 * subclasses in this assembly can create instances.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    using Database = Zalvitec.DataAccess.Database;
    //-----------------------------------------------------------------------
    // Data Access Object SQL7 Base for table 'License'
    //-----------------------------------------------------------------------
    public abstract class LicenseSqlDAOBase : DAOBase<LicenseDTO> 
    {
        //-----------------------------------------------------------------------
        // Stored procedure reference constants
        //-----------------------------------------------------------------------
        protected const string PRODUCTNAME_PARAMETER      = "@ProductName";
        /// <summary>
        /// LicenseInfo is bound with DbType.Binary on writes and read back with GetBinary, so it
        /// travels as raw bytes in both directions.
        /// </summary>
        protected const string LICENSEINFO_PARAMETER      = "@LicenseInfo";

        //-----------------------------------------------------------------------
        // Stored procedure column position variables
        //    Refer to these by name outside of the DAO code since they
        //    may change.
        //-----------------------------------------------------------------------
        protected int productNameColumn;
        /// <summary>
        /// Ordinal of each column in the current result set, set by FillGeneratedColumns. Both
        /// start at 0 and keep their last value when a result set lacks that column name.
        /// </summary>
        protected int licenseInfoColumn;

        //-----------------------------------------------------------------------
        // constructor
        //-----------------------------------------------------------------------
        internal LicenseSqlDAOBase(){}

        //-----------------------------------------------------------------------
        // Insert related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Inserts a row in the License table.
        /// </summary>
        /// <remarks>
        /// Insert stored procedure: vz_LicenseInsert.
        /// </remarks>
        public override void Insert (LicenseDTO dto)
        {
            // Both ProductName and LicenseInfo are sent here. Update sends the same two
            // parameters, so only the procedure name separates the two writes.
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_LicenseInsert");
            
            db.AddInParameter(dbCommand, PRODUCTNAME_PARAMETER, DbType.String, dto.ProductName);
            db.AddInParameter(dbCommand, LICENSEINFO_PARAMETER, DbType.Binary, dto.LicenseInfo);
            
            // When a transaction is active the command joins it, so the insert commits or rolls
            // back with the rest of that unit of work; otherwise it runs on its own.
            DbTransaction tx = db.GetCurrentTransaction();
            if(tx != null)
            {
                db.ExecuteNonQuery(dbCommand, tx);
            }
            else
            {
                // The connection is opened here and disposed when the using block ends, even if
                // ExecuteNonQuery throws.
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(dbCommand);
                }
            }
            // MarkOld is reached only if the command did not throw, so a failed insert leaves the
            // DTO's state as it was.
            dto.MarkOld();
            
        }
        //-----------------------------------------------------------------------
        // Select methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Gets a LicenseDTO object for the specified ProductName.
        /// </summary>
        /// <remarks>
        /// SelectByProductName stored procedure: vz_LicenseSelectByProductName.
        /// </remarks>
        public LicenseDTO SelectByProductName (string productName) 
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_LicenseSelectByProductName");
            
            // Only the ProductName key is bound; nothing else filters the result.
            db.AddInParameter(dbCommand, PRODUCTNAME_PARAMETER, DbType.String, productName);
            
            // The reader is disposed when the using block ends. The return inside it still yields
            // a finished DTO, because PopulateGeneratedDTO has already copied the row's values
            // before disposal.
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                FillGeneratedColumns(rdr);
            
                // Returns null when no row matches; if several rows come back, only the first is
                // used.
                return PopulateGeneratedDTO(rdr);
            }

        }
        
        /// <summary>
        /// Returns the set of all rows in the License table.
        /// </summary>
        /// <remarks>
        /// SelectAll stored procedure: vz_LicenseSelectAll.
        /// </remarks>
        public List<LicenseDTO> SelectAll ()
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_LicenseSelectAll");
            List<LicenseDTO> dtoList;

            // FillGeneratedColumns runs before PopulateGeneratedDTOList so the ordinals match this
            // result set's column order.
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                FillGeneratedColumns(rdr);
                dtoList = PopulateGeneratedDTOList(rdr);
            }

            // The list is complete before the reader is disposed. An empty table gives an empty
            // list, not null.
            return dtoList;
        }

        //-----------------------------------------------------------------------
        // Update related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Updates a row in the License table.
        /// </summary>
        /// <remarks>
        /// Update stored procedure: vz_LicenseUpdate.
        /// </remarks>
        public override void Update (LicenseDTO dto)
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_LicenseUpdate");
            
            db.AddInParameter(dbCommand, PRODUCTNAME_PARAMETER, DbType.String, dto.ProductName);
            db.AddInParameter(dbCommand, LICENSEINFO_PARAMETER, DbType.Binary, dto.LicenseInfo);
            
            // Same transaction choice as Insert: join the current transaction when present,
            // otherwise execute on its own.
            DbTransaction tx = db.GetCurrentTransaction();
            if(tx != null)
            {
                db.ExecuteNonQuery(dbCommand, tx);
            }
            else
            {
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(dbCommand);
                }
            }
            // As in Insert, MarkOld runs only after the command has completed without throwing.
            dto.MarkOld();
            
        }
        //-----------------------------------------------------------------------
        // Delete related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Deletes a row from the License table.
        /// </summary>
        /// <remarks>
        /// Delete stored procedure: vz_LicenseDelete.
        /// </remarks>
        public override void Delete(LicenseDTO dto)
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_LicenseDelete");
        
            // Only ProductName is bound; LicenseInfo is not sent for a delete.
            db.AddInParameter(dbCommand, PRODUCTNAME_PARAMETER, DbType.String, dto.ProductName);
        
            DbTransaction tx = db.GetCurrentTransaction();
            if(tx != null)
            {
                db.ExecuteNonQuery(dbCommand, tx);
            }
            else
            {
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(dbCommand);
                }
            }
        
            // Delete calls MarkNew, unlike Insert, Update and the populate methods, which all call
            // MarkOld. It runs only after the delete command has completed without throwing.
            dto.MarkNew();
        }



        //-----------------------------------------------------------------------
        // Methods to populate DTO collections
        //-----------------------------------------------------------------------
        protected List<LicenseDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // Reads every remaining row of the reader into a new list, in the order the procedure
            // returns them. It relies on the ordinals that FillGeneratedColumns set for this same
            // reader.
            List<LicenseDTO> dtoList = new List<LicenseDTO>();

            while(rdr.Read())
            {
                // Values are passed to the constructor positionally, ProductName then LicenseInfo,
                // so this order must match LicenseDTO's constructor parameters.
                LicenseDTO dto= new LicenseDTO(
                                        rdr.GetString(productNameColumn),
                                        rdr.GetBinary(licenseInfoColumn));
                // Each DTO built from a row gets MarkOld, the same call Insert and Update make
                // after a successful write.
                dto.MarkOld();
                
                dtoList.Add(dto);
            }

            return dtoList;
        }
        //-----------------------------------------------------------------------
        // Methods to populate a single DTO
        //-----------------------------------------------------------------------
        protected LicenseDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            // Starts as null, so a reader with no rows yields null to the caller.
            LicenseDTO dto = null;
            
            // Get the first dataReader
            if(rdr.Read())
            {
                // Only a single Read call is made, so any rows after the first are left unread.
                dto = new LicenseDTO(
                                rdr.GetString(productNameColumn),
                                rdr.GetBinary(licenseInfoColumn));
                dto.MarkOld();
            }

            return dto;
        }

        //-----------------------------------------------------------------------
        // Determines and sets all generated DAO object column offsets
        //-----------------------------------------------------------------------
        protected void FillGeneratedColumns(IDataReader rdr)
        {
             // Walks every column of the result set and stores the index of each known name. For
             // columns named (LicenseInfo, ProductName), this sets licenseInfoColumn to 0 and
             // productNameColumn to 1.
             for(int i=0;i<rdr.FieldCount;i++)
             {
                  // The string switch compares names exactly and with case, so a column named
                  // productname would not match and its ordinal field would stay unchanged. If a
                  // name appears twice, the later index wins.
                  switch(rdr.GetName(i))
                  {
                      case "ProductName":
                          productNameColumn = i;
                          continue;
                      case "LicenseInfo":
                          licenseInfoColumn = i;
                          continue;
                      // Columns with other names are ignored, so extra columns in a procedure's
                      // result set have no effect.
                      default:
                          continue;
                  }
             }
        }
    }

}
