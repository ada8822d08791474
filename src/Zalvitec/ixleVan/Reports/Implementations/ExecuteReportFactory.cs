using System.Collections.Generic;
using System.Data;
using Zalvitec.ixleVan.Reports.ReportTypes;
using Zalvitec.ixleVan.Facade.ReportInterfaces;


namespace Zalvitec.ixleVan.Reports.Implementations
{
    /// <summary>ExecuteReport Factory</summary>
    public static class ExecuteReportFactory
    {
        /// <summary>interface factory method to create new IExecuteReport instances</summary>
        public static IExecuteReport GetReport()
        {
            return new SqlExecuteReport();
        }

        /// <summary>Interface factory method to create IExecuteReport instances with 
        /// a predefined IReportQuery instance</summary>
        public static IExecuteReport GetReport(IReportQuery reportQuery)
        {
            if (reportQuery == null) 
                return null;

            IExecuteReport er = new SqlExecuteReport();
            er.ReportQuery = reportQuery;

            return er;
        }

        /// <summary>Factory method for SqlReport instance creation with query DataTable populated</summary>
        /// <param name="inputData"> DataTable for populating the Output Table of the IExecuteReport instance.</param>
        public static SqlExecuteReport GetSqlReport(DataTable inputData)
        {
            SqlExecuteReport sqlRep = null;
            if (inputData != null)
            {
                sqlRep = new SqlExecuteReport();
                sqlRep.InputData = inputData;
            }

            return sqlRep;
        }

        /// <summary>Factory method for SqlReport instance creation with query DataTable and IReportColumn List</summary>
        /// <param name="inputData"> DataTable for populating the Output Table of the IExecuteReport instance.</param>
        /// <param name="reportCols"> List or column information detailing how to refine the InputData and define the IExecuteReport Columns property.</param>
        public static SqlExecuteReport GetSqlReport(DataTable inputData, List<IReportColumn> reportCols)
        {
            SqlExecuteReport sqlRep = null;
            if (inputData != null && reportCols != null && reportCols.Count > 0)
            {
                sqlRep = new SqlExecuteReport();
                sqlRep.Columns = reportCols;
                sqlRep.InputData = inputData;
            }

            return sqlRep;
        }
    }
}
