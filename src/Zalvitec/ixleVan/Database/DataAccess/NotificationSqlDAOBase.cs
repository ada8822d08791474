/*
 * Moves Notification rows between the database and NotificationDTO objects by way of stored
 * procedures. Insert and Update bind the DTO's NotificationId, TemplateVersionId and EmailAddress
 * as named parameters and run a non-query; Delete sends only NotificationId. Each write runs in
 * the current transaction if one exists, or else on a newly opened connection. Reads run a reader,
 * let FillGeneratedColumns record where each known column sits, then hand the same reader to a
 * populate method that builds one DTO or a list from those positions. The three ordinal fields are
 * shared instance state linking those two steps, so the fill step must come first for every
 * reader.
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
    // Data Access Object SQL7 Base for table 'Notification'
    //-----------------------------------------------------------------------
    public abstract class NotificationSqlDAOBase : DAOBase<NotificationDTO> 
    {
        //-----------------------------------------------------------------------
        // Stored procedure reference constants
        //-----------------------------------------------------------------------
        protected const string NOTIFICATIONID_PARAMETER      = "@NotificationId";
        /// <summary>
        /// TemplateVersionId is bound as a Guid, both on writes and as the filter of
        /// SelectByTemplateVersionId.
        /// </summary>
        protected const string TEMPLATEVERSIONID_PARAMETER      = "@TemplateVersionId";
        /// <summary>
        /// EmailAddress is the only string column here and is bound with DbType.String.
        /// </summary>
        protected const string EMAILADDRESS_PARAMETER      = "@EmailAddress";

        //-----------------------------------------------------------------------
        // Stored procedure column position variables
        //    Refer to these by name outside of the DAO code since they
        //    may change.
        //-----------------------------------------------------------------------
        protected int notificationIdColumn;
        /// <summary>
        /// Ordinal fields start at 0 and are overwritten only when FillGeneratedColumns sees the
        /// matching name. A result set missing a column therefore leaves the previous position in
        /// place.
        /// </summary>
        protected int templateVersionIdColumn;
        protected int emailAddressColumn;

        //-----------------------------------------------------------------------
        // constructor
        //-----------------------------------------------------------------------
        internal NotificationSqlDAOBase(){}

        //-----------------------------------------------------------------------
        // Insert related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Inserts a row in the Notification table.
        /// </summary>
        /// <remarks>
        /// Insert stored procedure: vz_NotificationInsert.
        /// </remarks>
        public override void Insert (NotificationDTO dto)
        {
            // All three DTO fields are sent. Update sends the same three, and the procedure name
            // is the only difference between the two.
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_NotificationInsert");
            
            db.AddInParameter(dbCommand, NOTIFICATIONID_PARAMETER, DbType.Guid, dto.NotificationId);
            db.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(dbCommand, EMAILADDRESS_PARAMETER, DbType.String, dto.EmailAddress);
            
            // A non-null current transaction makes the insert part of that transaction; otherwise
            // it runs by itself.
            DbTransaction tx = db.GetCurrentTransaction();
            if(tx != null)
            {
                db.ExecuteNonQuery(dbCommand, tx);
            }
            else
            {
                // The using block disposes the newly opened connection after the call returns or
                // throws.
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(dbCommand);
                }
            }
            // Reached only when ExecuteNonQuery returned without an exception.
            dto.MarkOld();
            
        }
        //-----------------------------------------------------------------------
        // Select methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Gets a NotificationDTO object for the specified NotificationId.
        /// </summary>
        /// <remarks>
        /// SelectByNotificationId stored procedure: vz_NotificationSelectByNotificationId.
        /// </remarks>
        public NotificationDTO SelectByNotificationId (Guid notificationId) 
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_NotificationSelectByNotificationId");
            
            // Only the NotificationId is sent as a filter.
            db.AddInParameter(dbCommand, NOTIFICATIONID_PARAMETER, DbType.Guid, notificationId);
            
            // The returned DTO is built before the reader's using block disposes it.
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                FillGeneratedColumns(rdr);
            
                // Yields null when no notification has this id, and only the first row if more
                // come back.
                return PopulateGeneratedDTO(rdr);
            }

        }
        
        /// <summary>
        /// Returns the set of all rows in the Notification table.
        /// </summary>
        /// <remarks>
        /// SelectAll stored procedure: vz_NotificationSelectAll.
        /// </remarks>
        public List<NotificationDTO> SelectAll ()
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_NotificationSelectAll");
            List<NotificationDTO> dtoList;

            // The fill step runs before the list is built, so each row is read at positions that
            // match this result set.
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                FillGeneratedColumns(rdr);
                dtoList = PopulateGeneratedDTOList(rdr);
            }

            // An empty table returns an empty list rather than null.
            return dtoList;
        }
        /// <summary>
        /// Returns the rows in the Notification table for the specified TemplateVersionId.
        /// </summary>
        /// <remarks>
        /// SelectByTemplateVersionId stored procedure: vz_NotificationSelectByTemplateVersionId.
        /// </remarks>
        public List<NotificationDTO> SelectByTemplateVersionId (Guid templateVersionId)
        {
            // Unlike SelectByNotificationId, this returns a list of every matching row rather than
            // one DTO. No match gives an empty list, never null.
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_NotificationSelectByTemplateVersionId");
            
            db.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);
            
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                FillGeneratedColumns(rdr);
            
                // The list is fully built from all rows before the reader is disposed at the end
                // of the using block.
                return PopulateGeneratedDTOList(rdr);
            }

        }

        //-----------------------------------------------------------------------
        // Update related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Updates a row in the Notification table.
        /// </summary>
        /// <remarks>
        /// Update stored procedure: vz_NotificationUpdate.
        /// </remarks>
        public override void Update (NotificationDTO dto)
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_NotificationUpdate");
            
            // The same three parameters as Insert, so vz_NotificationUpdate receives the current
            // value of every field.
            db.AddInParameter(dbCommand, NOTIFICATIONID_PARAMETER, DbType.Guid, dto.NotificationId);
            db.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(dbCommand, EMAILADDRESS_PARAMETER, DbType.String, dto.EmailAddress);
            
            // Transaction handling matches Insert: join the current transaction when present,
            // otherwise open a connection for this call.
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
            // MarkOld follows only a call that did not throw.
            dto.MarkOld();
            
        }
        //-----------------------------------------------------------------------
        // Delete related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Deletes a row from the Notification table.
        /// </summary>
        /// <remarks>
        /// Delete stored procedure: vz_NotificationDelete.
        /// </remarks>
        public override void Delete(NotificationDTO dto)
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_NotificationDelete");
        
            // Delete needs only NotificationId; the template id and address are not sent.
            db.AddInParameter(dbCommand, NOTIFICATIONID_PARAMETER, DbType.Guid, dto.NotificationId);
        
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
        
            // MarkNew here contrasts with the MarkOld after Insert, Update and reads. It is
            // skipped when the delete command throws.
            dto.MarkNew();
        }



        //-----------------------------------------------------------------------
        // Methods to populate DTO collections
        //-----------------------------------------------------------------------
        protected List<NotificationDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // Builds one DTO per remaining row; zero rows give an empty list.
            List<NotificationDTO> dtoList = new List<NotificationDTO>();

            while(rdr.Read())
            {
                // Guid, Guid, string in constructor order: the reader values are passed
                // positionally to NotificationDTO, so this order must match its parameters.
                NotificationDTO dto= new NotificationDTO(
                                        rdr.GetGuid(notificationIdColumn),
                                        rdr.GetGuid(templateVersionIdColumn),
                                        rdr.GetString(emailAddressColumn));
                // Every DTO read from the database receives MarkOld before it is added.
                dto.MarkOld();
                
                dtoList.Add(dto);
            }

            return dtoList;
        }
        //-----------------------------------------------------------------------
        // Methods to populate a single DTO
        //-----------------------------------------------------------------------
        protected NotificationDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            // Stays null unless the reader has at least one row.
            NotificationDTO dto = null;
            
            // Get the first dataReader
            if(rdr.Read())
            {
                // One Read only: the first row becomes the DTO and any later rows are left unread.
                dto = new NotificationDTO(
                                rdr.GetGuid(notificationIdColumn),
                                rdr.GetGuid(templateVersionIdColumn),
                                rdr.GetString(emailAddressColumn));
                dto.MarkOld();
            }

            return dto;
        }

        //-----------------------------------------------------------------------
        // Determines and sets all generated DAO object column offsets
        //-----------------------------------------------------------------------
        protected void FillGeneratedColumns(IDataReader rdr)
        {
             // Maps each known column name to its ordinal. For example, a result set of
             // (EmailAddress, NotificationId, TemplateVersionId) sets emailAddressColumn to 0,
             // notificationIdColumn to 1 and templateVersionIdColumn to 2.
             for(int i=0;i<rdr.FieldCount;i++)
             {
                  // Names match exactly and case-sensitively; if a name appears twice, the later
                  // ordinal wins.
                  switch(rdr.GetName(i))
                  {
                      case "NotificationId":
                          notificationIdColumn = i;
                          continue;
                      case "TemplateVersionId":
                          templateVersionIdColumn = i;
                          continue;
                      case "EmailAddress":
                          emailAddressColumn = i;
                          continue;
                      // Unknown columns are skipped without error.
                      default:
                          continue;
                  }
             }
        }
    }

}
