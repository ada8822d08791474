/*
 * Contract for a handler that exposes a keyword and builds a QueryColumnResponse from a string
 * enumerator.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.ColumnHandlers
{
    public interface IColumnHandler
    {
        string KeyWord { get; }

        QueryColumnResponse GetColumn(IEnumerator<string> enumerator);
    }
}
