/*
 * Declares a cloneable, XML-serializable report query. It holds identity fields, a connection,
 * query text, input filters and a source table, and splits its columns into available, used and
 * computed sets, each with a matching name list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IReportQuery : IXmlSerializable
    {
        IReportQuery Clone();

        Guid Id { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        bool IsInitialized { get; set; }
        IDbConnection Connection { get; set; }
        string Query { get; set; }
        string ParameterQuery { get;  }
        Dictionary<string, IInputFilter> InputFilters { get; set; }
        List<IQueryColumn> QueryColumns { get; set; }
        List<IQueryColumn> AvailibleColumns { get; }
        List<IQueryColumn> UsedColumns { get; }
        List<IQueryColumn> ComputedColumns { get; }
        List<string> AvailibleColumnNames { get; }
        List<string> UsedColumnNames { get; }
        List<string> ComputedColumnNames { get; }
        List<string> ColumnNames { get; }
        string Table { get; set; }
        /// <summary>
        /// UseColumn switches a named column's used state and ColumnUsed reads it back; the indexer
        /// returns the column for a given name.
        /// </summary>
        bool UseColumn(string columnName, bool isUsed);
        bool ColumnUsed(string columnName);
        IQueryColumn this[string columnName] { get; }
        bool Initialize(bool showAllColumnsUsed);
        bool Initialize();
        bool CanRun();
    }
}
