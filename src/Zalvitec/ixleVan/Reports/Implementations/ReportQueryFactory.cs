/*
 * Builds IReportQuery objects for reports, either by mapping a report type name to a dedicated
 * query class or by wrapping a table name or raw SQL text in a generic ReportQuery. The shorter
 * overloads only fill in defaults: showAllColumnsUsed defaults to true, and the connection
 * defaults to DatabaseHelper.GetConnection(). Each path returns null instead of a query when no
 * connection is available or when the table or SQL text is empty, so callers must check the
 * result. Every query that is returned has already had Initialize called on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Reports.ReportQueries;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    public static class ReportQueryFactory
    {
        #region Table Constants
        /// <summary>
        /// Table name used by the Job shortcuts below; JOB_QUERY holds the matching select over the
        /// whole table.
        /// </summary>
        public const string JOB_TABLE = "Job";
        public const string JOB_QUERY = "select * from Job";
        #endregion

        #region Report Type Constants
        /// <summary>
        /// These names are the keys matched in GetReportQueryByType, and a name that matches none
        /// of them yields a null query.
        /// </summary>
        public const string BACKUP_REPORT = "Backup Task Report";
        public const string RESTORE_REPORT = "Restore Task Report";
        public const string REPLICATE_REPORT = "Replicate Task Report";

        public const string BACKUP_JOB_SUMMARY_REPORT = "Backup Job Summary Report";
        public const string RESTORE_JOB_SUMMARY_REPORT = "Restore Job Summary Report";
        public const string REPLICATE_JOB_SUMMARY_REPORT = "Replicate Job Summary Report";
        #endregion

        #region ReportQueries by Type
        public static IReportQuery GetReportQueryByType(string queryType)
        {
            return GetReportQueryByType(queryType, true);
        }
        /// <summary>
        /// The connection is fetched only as a gate: if none is available, no query object is
        /// created at all.
        /// </summary>
        public static IReportQuery GetReportQueryByType(string queryType, bool showAllColumnsUsed)
        {
            IDbConnection connection = DatabaseHelper.GetConnection();
            if (connection == null)
            {
                return null;
            }

            IReportQuery reportQuery = null;

            // Matching is exact and case-sensitive, and a null queryType matches no case, so
            // reportQuery stays null.
            switch (queryType)
            {
                // JOB reports
                case BACKUP_REPORT:
                    reportQuery = new BackupJobQuery();
                    break;
                case RESTORE_REPORT:
                    reportQuery = new RestoreJobQuery();
                    break;
                case REPLICATE_REPORT:
                    reportQuery = new ReplicateJobQuery();
                    break;
                // Job summary reports
                case BACKUP_JOB_SUMMARY_REPORT:
                    reportQuery = new BackupJobSummaryQuery();
                    break;
                case RESTORE_JOB_SUMMARY_REPORT:
                    reportQuery = new RestoreJobSummaryQuery();
                    break;
                case REPLICATE_JOB_SUMMARY_REPORT:
                    reportQuery = new ReplicateJobSummaryQuery();
                    break;
            }

            // Only a recognised type reaches Initialize, and the column flag is passed on
            // unchanged.
            if (reportQuery != null)
            {
                reportQuery.Initialize(showAllColumnsUsed);
            }

            return reportQuery;
        }
        #endregion

        /// <summary>
        /// Shortcut for a generic query over the Job table with all used columns shown.
        /// </summary>
        public static IReportQuery GetJobReportQuery()
        {
            return GetReportQuery(JOB_TABLE);
        }

        public static IReportQuery GetReportQuery(string table)
        {
            return GetReportQuery(table, true);
        }

        public static IReportQuery GetReportQuery(string table, bool showAllColumnsUsed)
        {
            // The connection may be null here; the overload below turns that into a null result.
            return GetReportQuery( DatabaseHelper.GetConnection(), table, showAllColumnsUsed );
        }

        public static IReportQuery GetReportQuery(IDbConnection connection, string table)
        {
            bool showAllColumnsUsed = true;
            return GetReportQuery(connection, table, showAllColumnsUsed);
        }

        /// <summary>
        /// Generic path, where the query reads from the named table rather than from supplied SQL
        /// text.
        /// </summary>
        public static IReportQuery GetReportQuery(IDbConnection connection, string table, bool showAllColumnsUsed)
        {
            if (connection == null ||
                string.IsNullOrEmpty(table))
            {
                return null;
            }

            ReportQuery reportQuery = new ReportQuery()
            {
                Connection = connection,
                Table = table
            };

            // A query whose Initialize returns false is discarded, so any non-null result from
            // this method was initialized successfully.
            if (reportQuery != null && 
                !reportQuery.Initialize( showAllColumnsUsed ))
            {
                reportQuery = null;
            }

            return reportQuery;
        }

        /// <summary>
        /// Create a default ReportQuery using the Job table
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static IReportQuery GetJobQuery(IDbConnection connection)
        {
            bool showAllColumnsUsed = true;
            // Same as the two-argument overload below with the flag fixed to true.
            return GetReportQuery(connection, JOB_TABLE, showAllColumnsUsed);
        }

        public static IReportQuery GetJobQuery(IDbConnection connection, bool showAllColumnsUsed)
        {
            return GetReportQuery(connection, JOB_TABLE, showAllColumnsUsed);
        }

        public static IReportQuery GetSqlQuery(IDbConnection connection, string sqlQuery)
        {
            return GetSqlQuery(connection, sqlQuery, null);
        }

        /// <summary>
        /// Raw SQL path, which stores the text as given in Query, along with optional inputFilters
        /// (null when called from the two-argument overload).
        /// </summary>
        public static IReportQuery GetSqlQuery(IDbConnection connection, string sqlQuery, Dictionary<string, IInputFilter> inputFilters)
        {
            if (connection == null ||
                string.IsNullOrEmpty(sqlQuery))
            {
                return null;
            }

            ReportQuery reportQuery = new ReportQuery()
            {
                Connection = connection,
                Query = sqlQuery,
                InputFilters = inputFilters
            };

            if (reportQuery != null)
            {
                // Uses the parameterless Initialize overload, so SQL-based queries get no
                // showAllColumnsUsed choice.
                reportQuery.Initialize();
            }

            return reportQuery;
        }
    }
}
