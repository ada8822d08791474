/*
 * Reads and writes Recurrence rows as RecurrenceDTO objects through stored procedures, keyed by
 * TemplateVersionId: the single-row select and the delete both use that id alone. Insert and
 * Update bind all sixteen DTO fields as typed named parameters. Each write executes inside the
 * current transaction when one exists, or else on a connection opened for the call. Reads go
 * through two steps on the same reader: FillGeneratedColumns stores each column's ordinal in
 * instance fields, and the populate methods then read every row value at those ordinals into the
 * DTO constructor. The constructor argument order in both populate methods must match
 * RecurrenceDTO's constructor.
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
    // Data Access Object SQL7 Base for table 'Recurrence'
    //-----------------------------------------------------------------------
    public abstract class RecurrenceSqlDAOBase : DAOBase<RecurrenceDTO> 
    {
        //-----------------------------------------------------------------------
        // Stored procedure reference constants
        //-----------------------------------------------------------------------
        protected const string TEMPLATEVERSIONID_PARAMETER      = "@TemplateVersionId";
        protected const string STARTTIME_PARAMETER      = "@StartTime";
        /// <summary>
        /// DayOfMonth, DaysOfWeek, Frequency, MonthOfYear, OccurenceOfDayInMonth and RangeLimit are
        /// all sent as DbType.Byte and read with GetByte, so each holds a value from 0 to 255.
        /// </summary>
        protected const string DAYOFMONTH_PARAMETER      = "@DayOfMonth";
        protected const string DAYSOFWEEK_PARAMETER      = "@DaysOfWeek";
        protected const string FREQUENCY_PARAMETER      = "@Frequency";
        protected const string INTERVAL_PARAMETER      = "@Interval";
        protected const string MONTHOFYEAR_PARAMETER      = "@MonthOfYear";
        protected const string OCCURENCEOFDAYINMONTH_PARAMETER      = "@OccurenceOfDayInMonth";
        /// <summary>
        /// ScheduleType is a two-state value here: it is bound as DbType.Boolean and read with
        /// GetBoolean.
        /// </summary>
        protected const string SCHEDULETYPE_PARAMETER      = "@ScheduleType";
        /// <summary>
        /// RangeEndDate and RangeStartDate travel as DbType.DateTime, like StartTime.
        /// </summary>
        protected const string RANGEENDDATE_PARAMETER      = "@RangeEndDate";
        protected const string RANGELIMIT_PARAMETER      = "@RangeLimit";
        protected const string RANGEMAXOCCURRENCES_PARAMETER      = "@RangeMaxOccurrences";
        protected const string RANGESTARTDATE_PARAMETER      = "@RangeStartDate";
        /// <summary>
        /// IntervalDay, IntervalHour and IntervalMinute are separate Int32 values, alongside the
        /// Int32 Interval and RangeMaxOccurrences.
        /// </summary>
        protected const string INTERVALDAY_PARAMETER      = "@IntervalDay";
        protected const string INTERVALHOUR_PARAMETER      = "@IntervalHour";
        protected const string INTERVALMINUTE_PARAMETER      = "@IntervalMinute";

        //-----------------------------------------------------------------------
        // Stored procedure column position variables
        //    Refer to these by name outside of the DAO code since they
        //    may change.
        //-----------------------------------------------------------------------
        protected int templateVersionIdColumn;
        /// <summary>
        /// Each ordinal field starts at 0 and changes only when FillGeneratedColumns meets its
        /// exact column name. A missing column leaves the field at 0 or at the position from an
        /// earlier reader, and the populate methods then read that position for the missing value.
        /// </summary>
        protected int startTimeColumn;
        protected int dayOfMonthColumn;
        protected int daysOfWeekColumn;
        protected int frequencyColumn;
        protected int intervalColumn;
        protected int monthOfYearColumn;
        protected int occurenceOfDayInMonthColumn;
        protected int scheduleTypeColumn;
        protected int rangeEndDateColumn;
        protected int rangeLimitColumn;
        protected int rangeMaxOccurrencesColumn;
        protected int rangeStartDateColumn;
        protected int intervalDayColumn;
        protected int intervalHourColumn;
        protected int intervalMinuteColumn;

        //-----------------------------------------------------------------------
        // constructor
        //-----------------------------------------------------------------------
        internal RecurrenceSqlDAOBase(){}

        //-----------------------------------------------------------------------
        // Insert related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Inserts a row in the Recurrence table.
        /// </summary>
        /// <remarks>
        /// Insert stored procedure: vz_RecurrenceInsert.
        /// </remarks>
        public override void Insert (RecurrenceDTO dto)
        {
            // Builds the vz_RecurrenceInsert call with one typed parameter per DTO field. The list
            // is identical to Update's, so a new column must be added in both, and also in the
            // constants, the ordinal fields, FillGeneratedColumns and both populate methods.
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_RecurrenceInsert");
            
            db.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(dbCommand, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
            // Byte parameters: each of these DTO values is sent as a single unsigned byte.
            db.AddInParameter(dbCommand, DAYOFMONTH_PARAMETER, DbType.Byte, dto.DayOfMonth);
            db.AddInParameter(dbCommand, DAYSOFWEEK_PARAMETER, DbType.Byte, dto.DaysOfWeek);
            db.AddInParameter(dbCommand, FREQUENCY_PARAMETER, DbType.Byte, dto.Frequency);
            db.AddInParameter(dbCommand, INTERVAL_PARAMETER, DbType.Int32, dto.Interval);
            db.AddInParameter(dbCommand, MONTHOFYEAR_PARAMETER, DbType.Byte, dto.MonthOfYear);
            db.AddInParameter(dbCommand, OCCURENCEOFDAYINMONTH_PARAMETER, DbType.Byte, dto.OccurenceOfDayInMonth);
            // ScheduleType goes out as DbType.Boolean.
            db.AddInParameter(dbCommand, SCHEDULETYPE_PARAMETER, DbType.Boolean, dto.ScheduleType);
            // The two range dates are bound as DbType.DateTime, like StartTime above.
            db.AddInParameter(dbCommand, RANGEENDDATE_PARAMETER, DbType.DateTime, dto.RangeEndDate);
            db.AddInParameter(dbCommand, RANGELIMIT_PARAMETER, DbType.Byte, dto.RangeLimit);
            db.AddInParameter(dbCommand, RANGEMAXOCCURRENCES_PARAMETER, DbType.Int32, dto.RangeMaxOccurrences);
            db.AddInParameter(dbCommand, RANGESTARTDATE_PARAMETER, DbType.DateTime, dto.RangeStartDate);
            db.AddInParameter(dbCommand, INTERVALDAY_PARAMETER, DbType.Int32, dto.IntervalDay);
            db.AddInParameter(dbCommand, INTERVALHOUR_PARAMETER, DbType.Int32, dto.IntervalHour);
            db.AddInParameter(dbCommand, INTERVALMINUTE_PARAMETER, DbType.Int32, dto.IntervalMinute);
            
            // Joins the current transaction when one exists, so the insert shares its commit or
            // rollback; otherwise it runs on its own.
            DbTransaction tx = db.GetCurrentTransaction();
            if(tx != null)
            {
                db.ExecuteNonQuery(dbCommand, tx);
            }
            else
            {
                // The connection created for this call is disposed by the using block whether or
                // not the command throws.
                using(DbConnection conn = db.CreateConnection())
                {
                    conn.Open();
                    db.ExecuteNonQuery(dbCommand);
                }
            }
            // MarkOld runs only after a call that returned normally.
            dto.MarkOld();
            
        }
        //-----------------------------------------------------------------------
        // Select methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Gets a RecurrenceDTO object for the specified TemplateVersionId.
        /// </summary>
        /// <remarks>
        /// SelectByTemplateVersionId stored procedure: vz_RecurrenceSelectByTemplateVersionId.
        /// </remarks>
        public RecurrenceDTO SelectByTemplateVersionId (Guid templateVersionId) 
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_RecurrenceSelectByTemplateVersionId");
            
            // Only TemplateVersionId is bound. It is the sole filter here and, with Delete, the
            // only key this class uses.
            db.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, templateVersionId);
            
            // The DTO is fully built before the reader is disposed at the end of the using block.
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                FillGeneratedColumns(rdr);
            
                // Returns null when no recurrence exists for the id; with more than one row, only
                // the first is read.
                return PopulateGeneratedDTO(rdr);
            }

        }
        
        /// <summary>
        /// Returns the set of all rows in the Recurrence table.
        /// </summary>
        /// <remarks>
        /// SelectAll stored procedure: vz_RecurrenceSelectAll.
        /// </remarks>
        public List<RecurrenceDTO> SelectAll ()
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_RecurrenceSelectAll");
            List<RecurrenceDTO> dtoList;

            // Ordinals are taken from this reader's columns before any row is read.
            using(INullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                FillGeneratedColumns(rdr);
                dtoList = PopulateGeneratedDTOList(rdr);
            }

            // An empty table gives an empty list, not null.
            return dtoList;
        }

        //-----------------------------------------------------------------------
        // Update related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Updates a row in the Recurrence table.
        /// </summary>
        /// <remarks>
        /// Update stored procedure: vz_RecurrenceUpdate.
        /// </remarks>
        public override void Update (RecurrenceDTO dto)
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_RecurrenceUpdate");
            
            // Binds the same sixteen parameters as Insert, with the same DbTypes.
            db.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
            db.AddInParameter(dbCommand, STARTTIME_PARAMETER, DbType.DateTime, dto.StartTime);
            db.AddInParameter(dbCommand, DAYOFMONTH_PARAMETER, DbType.Byte, dto.DayOfMonth);
            db.AddInParameter(dbCommand, DAYSOFWEEK_PARAMETER, DbType.Byte, dto.DaysOfWeek);
            db.AddInParameter(dbCommand, FREQUENCY_PARAMETER, DbType.Byte, dto.Frequency);
            db.AddInParameter(dbCommand, INTERVAL_PARAMETER, DbType.Int32, dto.Interval);
            db.AddInParameter(dbCommand, MONTHOFYEAR_PARAMETER, DbType.Byte, dto.MonthOfYear);
            db.AddInParameter(dbCommand, OCCURENCEOFDAYINMONTH_PARAMETER, DbType.Byte, dto.OccurenceOfDayInMonth);
            db.AddInParameter(dbCommand, SCHEDULETYPE_PARAMETER, DbType.Boolean, dto.ScheduleType);
            db.AddInParameter(dbCommand, RANGEENDDATE_PARAMETER, DbType.DateTime, dto.RangeEndDate);
            db.AddInParameter(dbCommand, RANGELIMIT_PARAMETER, DbType.Byte, dto.RangeLimit);
            db.AddInParameter(dbCommand, RANGEMAXOCCURRENCES_PARAMETER, DbType.Int32, dto.RangeMaxOccurrences);
            db.AddInParameter(dbCommand, RANGESTARTDATE_PARAMETER, DbType.DateTime, dto.RangeStartDate);
            db.AddInParameter(dbCommand, INTERVALDAY_PARAMETER, DbType.Int32, dto.IntervalDay);
            db.AddInParameter(dbCommand, INTERVALHOUR_PARAMETER, DbType.Int32, dto.IntervalHour);
            db.AddInParameter(dbCommand, INTERVALMINUTE_PARAMETER, DbType.Int32, dto.IntervalMinute);
            
            // Same transaction choice as Insert: use the current transaction if present, otherwise
            // run on its own.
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
            // MarkOld is skipped if the command throws.
            dto.MarkOld();
            
        }
        //-----------------------------------------------------------------------
        // Delete related methods
        //-----------------------------------------------------------------------
        /// <summary>
        /// Deletes a row from the Recurrence table.
        /// </summary>
        /// <remarks>
        /// Delete stored procedure: vz_RecurrenceDelete.
        /// </remarks>
        public override void Delete(RecurrenceDTO dto)
        {
            Database db = GetDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("vz_RecurrenceDelete");
        
            // Delete binds TemplateVersionId alone; the other fifteen fields are not sent.
            db.AddInParameter(dbCommand, TEMPLATEVERSIONID_PARAMETER, DbType.Guid, dto.TemplateVersionId);
        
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
        
            // MarkNew here, unlike the MarkOld after Insert, Update and reads. It is not reached
            // if the command throws.
            dto.MarkNew();
        }



        //-----------------------------------------------------------------------
        // Methods to populate DTO collections
        //-----------------------------------------------------------------------
        protected List<RecurrenceDTO> PopulateGeneratedDTOList(INullableDataReader rdr)
        {
            // Reads each remaining row into a new list, in the order returned; zero rows give an
            // empty list.
            List<RecurrenceDTO> dtoList = new List<RecurrenceDTO>();

            while(rdr.Read())
            {
                // The sixteen values are passed positionally, so their order and reader types must
                // match RecurrenceDTO's constructor. For example, the ninth argument is the
                // Boolean ScheduleType and the tenth is the DateTime RangeEndDate.
                RecurrenceDTO dto= new RecurrenceDTO(
                                        rdr.GetGuid(templateVersionIdColumn),
                                        rdr.GetDateTime(startTimeColumn),
                                        rdr.GetByte(dayOfMonthColumn),
                                        rdr.GetByte(daysOfWeekColumn),
                                        rdr.GetByte(frequencyColumn),
                                        rdr.GetInt32(intervalColumn),
                                        rdr.GetByte(monthOfYearColumn),
                                        rdr.GetByte(occurenceOfDayInMonthColumn),
                                        rdr.GetBoolean(scheduleTypeColumn),
                                        rdr.GetDateTime(rangeEndDateColumn),
                                        rdr.GetByte(rangeLimitColumn),
                                        rdr.GetInt32(rangeMaxOccurrencesColumn),
                                        rdr.GetDateTime(rangeStartDateColumn),
                                        rdr.GetInt32(intervalDayColumn),
                                        rdr.GetInt32(intervalHourColumn),
                                        rdr.GetInt32(intervalMinuteColumn));
                // Each DTO built from a row receives MarkOld before being added.
                dto.MarkOld();
                
                dtoList.Add(dto);
            }

            return dtoList;
        }
        //-----------------------------------------------------------------------
        // Methods to populate a single DTO
        //-----------------------------------------------------------------------
        protected RecurrenceDTO PopulateGeneratedDTO(INullableDataReader rdr)
        {
            // Stays null when the reader has no rows.
            RecurrenceDTO dto = null;
            
            // Get the first dataReader
            if(rdr.Read())
            {
                // A single Read: the first row becomes the DTO and later rows are left unread. The
                // arguments mirror PopulateGeneratedDTOList exactly, so a change to one must be
                // made in the other.
                dto = new RecurrenceDTO(
                                rdr.GetGuid(templateVersionIdColumn),
                                rdr.GetDateTime(startTimeColumn),
                                rdr.GetByte(dayOfMonthColumn),
                                rdr.GetByte(daysOfWeekColumn),
                                rdr.GetByte(frequencyColumn),
                                rdr.GetInt32(intervalColumn),
                                rdr.GetByte(monthOfYearColumn),
                                rdr.GetByte(occurenceOfDayInMonthColumn),
                                rdr.GetBoolean(scheduleTypeColumn),
                                rdr.GetDateTime(rangeEndDateColumn),
                                rdr.GetByte(rangeLimitColumn),
                                rdr.GetInt32(rangeMaxOccurrencesColumn),
                                rdr.GetDateTime(rangeStartDateColumn),
                                rdr.GetInt32(intervalDayColumn),
                                rdr.GetInt32(intervalHourColumn),
                                rdr.GetInt32(intervalMinuteColumn));
                dto.MarkOld();
            }

            return dto;
        }

        //-----------------------------------------------------------------------
        // Determines and sets all generated DAO object column offsets
        //-----------------------------------------------------------------------
        protected void FillGeneratedColumns(IDataReader rdr)
        {
             // Scans all columns once and stores the ordinal of each of the sixteen known names.
             // If the procedure returns StartTime first and TemplateVersionId second,
             // startTimeColumn becomes 0 and templateVersionIdColumn becomes 1.
             for(int i=0;i<rdr.FieldCount;i++)
             {
                  // Matching is exact and case-sensitive; a name that appears twice ends with the
                  // later ordinal.
                  switch(rdr.GetName(i))
                  {
                      case "TemplateVersionId":
                          templateVersionIdColumn = i;
                          continue;
                      case "StartTime":
                          startTimeColumn = i;
                          continue;
                      case "DayOfMonth":
                          dayOfMonthColumn = i;
                          continue;
                      case "DaysOfWeek":
                          daysOfWeekColumn = i;
                          continue;
                      case "Frequency":
                          frequencyColumn = i;
                          continue;
                      // Interval matches only the whole name, so IntervalDay, IntervalHour and
                      // IntervalMinute fall to their own cases below.
                      case "Interval":
                          intervalColumn = i;
                          continue;
                      case "MonthOfYear":
                          monthOfYearColumn = i;
                          continue;
                      case "OccurenceOfDayInMonth":
                          occurenceOfDayInMonthColumn = i;
                          continue;
                      case "ScheduleType":
                          scheduleTypeColumn = i;
                          continue;
                      case "RangeEndDate":
                          rangeEndDateColumn = i;
                          continue;
                      case "RangeLimit":
                          rangeLimitColumn = i;
                          continue;
                      case "RangeMaxOccurrences":
                          rangeMaxOccurrencesColumn = i;
                          continue;
                      case "RangeStartDate":
                          rangeStartDateColumn = i;
                          continue;
                      case "IntervalDay":
                          intervalDayColumn = i;
                          continue;
                      case "IntervalHour":
                          intervalHourColumn = i;
                          continue;
                      case "IntervalMinute":
                          intervalMinuteColumn = i;
                          continue;
                      // Names outside the sixteen are ignored, so extra result-set columns cause
                      // no error.
                      default:
                          continue;
                  }
             }
        }
    }

}
