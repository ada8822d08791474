/*
 * Builds a TIMESTAMPDIFF computed column from a units token and two column tokens. Each column
 * token is resolved through ColumnHandlerUtils.GetColumn, and both source columns are recorded in
 * ComputedColumns. The enumerator overload reads units, start, end and an optional alias in that
 * order, then passes the parsed parts to the three-argument overload, which validates them and
 * assembles the name. MINUTE and SECOND are unit strings offered to callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.ColumnHandlers
{
    public class DateDiffColumnHandler : IColumnHandler
    {
        #region IColumnHandler Members
        public const string MINUTE = "minute";
        public const string SECOND = "second";
        public string KeyWord
        {
            get { return "TIMESTAMPDIFF"; }
        }

        /// <summary>
        /// Fails if units is empty or either column is null. Example: units "minute" with columns
        /// named a and b produces "TIMESTAMPDIFF( minute, a, b )", with the spacing coming from the
        /// appends below.
        /// </summary>
        public QueryColumnResponse GetColumn(String units, IQueryColumn startColumn, IQueryColumn endColumn)
        {

            QueryColumnResponse response = new QueryColumnResponse() { Response = ColumnResponse.Failed };

            if (string.IsNullOrEmpty(units))
                return response;

            if (startColumn == null || endColumn == null)
                return response;

            StringBuilder name = new StringBuilder(KeyWord + "(");
            if (name == null)
                return response;

            name.Append(" " + units + ",");
            name.Append(" " + startColumn.GetName() + ",");
            name.Append(" " + endColumn.GetName() + " )");

            QueryColumn theColumn = new QueryColumn();
            if (theColumn == null)
                return response;
            theColumn.Name = name.ToString();
            // The start column is added first and the end column second, so ComputedColumns keeps
            // the argument order.
            theColumn.ComputedColumns.Add(startColumn);
            theColumn.ComputedColumns.Add(endColumn);
            theColumn.IsComputed = true;
            theColumn.ComputeMethod = KeyWord;

            response.Response = ColumnResponse.Ok;
            response.Column = theColumn;
            return response;
        }

        /// <summary>
        /// Reads up to four tokens. A column token that does not resolve leaves that side null
        /// instead of failing at once.
        /// </summary>
        public QueryColumnResponse GetColumn(System.Collections.Generic.IEnumerator<string> enumerator)
        {
            IQueryColumn startColumn = null, endColumn = null;
            QueryColumnResponse response = new QueryColumnResponse() { Response = ColumnResponse.Failed };

            if (enumerator == null)
                return response;

            String units = null;
            if (enumerator.MoveNext())
            {
                units = enumerator.Current;
                units = units.Trim();
            }
            // A missing or whitespace-only units token fails before any column token is consumed.
            if (string.IsNullOrEmpty(units))
                return response;

            if (enumerator.MoveNext())
            {
                QueryColumnResponse s = ColumnHandlerUtils.GetColumn(enumerator.Current);
                if (s.Response == ColumnResponse.Ok)
                    startColumn = s.Column;
            }
            if (enumerator.MoveNext())
            {
                QueryColumnResponse e = ColumnHandlerUtils.GetColumn(enumerator.Current);
                if (e.Response == ColumnResponse.Ok)
                    endColumn = e.Column;
            }

            // Returns early only when both columns are missing. If just one is missing, the call
            // below fails it, because that overload requires both.
            if (startColumn == null && endColumn == null)
                return response;

            response = GetColumn(units, startColumn, endColumn);

            // Same alias handling as the count handler: MoveNext is true afterwards only if the
            // extra token became an alias.
            if (response.Response == ColumnResponse.Ok &&
                enumerator.MoveNext())
            {
                response.MoveNext = false;
                ColumnHandlerUtils.GetColumnName(enumerator.Current, response);
                if (response.Column.HasAlias)
                    response.MoveNext = true;
            }

            return response;
        }
        #endregion
    }
}
