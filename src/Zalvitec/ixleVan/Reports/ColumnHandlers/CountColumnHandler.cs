/*
 * Parses a "select count" computed report column from a stream of text tokens. It reads the
 * counted expression and the from/where text, builds a parenthesised column name from them, and
 * can take one more token as the column's alias through ColumnHandlerUtils.GetColumnName.
 * QueryColumnResponse carries the outcome, the built column and a MoveNext flag. The handler
 * clears MoveNext when it has read a trailing token that did not become an alias.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.ColumnHandlers
{
    class CountColumnHandler : IColumnHandler
    {
        #region IColumnHandler Members

        public string KeyWord
        {
            get { return "select count"; }
        }
        /// <summary>
        /// Consumes tokens in this order: count target, from/where text, then an optional alias. It
        /// returns Failed if the enumerator is null, or if either of the first two tokens is
        /// missing or blank after trimming.
        /// </summary>
        public QueryColumnResponse GetColumn(IEnumerator<string> enumerator)
        {
            QueryColumnResponse response = new QueryColumnResponse() { Response = ColumnResponse.Failed };
            if (enumerator == null)
                return response;

            String countColumn = null;
            if (enumerator.MoveNext())
            {
                countColumn = enumerator.Current;
                countColumn = countColumn.Trim();
            }
            if (string.IsNullOrEmpty(countColumn))
                return response;

            String fromWhere = null;
            if (enumerator.MoveNext())
            {
                fromWhere = enumerator.Current;
                fromWhere = fromWhere.Trim();
            }
            if (string.IsNullOrEmpty(fromWhere))
                return response;

            response = GetColumn(countColumn, fromWhere);

            // One more token is read only after a successful build. MoveNext stays false unless
            // GetColumnName marks the column as aliased, so a false value means that token was
            // read but not used.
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

        /// <summary>
        /// Example: countColumn "id" and fromWhere "from t" give the name "(select count(id) from
        /// t)". The name is built before the empty check, but the column is returned only when both
        /// inputs are non-empty.
        /// </summary>
        public QueryColumnResponse GetColumn(String countColumn, String fromWhere)
        {
            StringBuilder name = new StringBuilder("(" + KeyWord + "(");
            name.Append(countColumn + ")");
            name.Append(" " + fromWhere + ")");

            QueryColumn theColumn = new QueryColumn()
            {
                Name = name.ToString(),
                IsComputed = true,
                ComputeMethod = KeyWord,
            };

            QueryColumnResponse response = new QueryColumnResponse() { Response = ColumnResponse.Failed };

            if (string.IsNullOrEmpty(countColumn) ||
                string.IsNullOrEmpty(fromWhere))
                return response;

            response.Response = ColumnResponse.Ok;
            response.Column = theColumn;

            return response;
        }
        #endregion
    }

    /// <summary>
    /// The constructor defaults to Failed, no column and MoveNext true, so a handler that never
    /// reads past its own tokens leaves MoveNext true.
    /// </summary>
    public class QueryColumnResponse
    {
        public QueryColumnResponse()
        {
            Response = ColumnResponse.Failed;
            Column = null;
            MoveNext = true;

        }
        public ColumnResponse Response { get; set; }
        public IQueryColumn Column { get; set; }
        public Boolean MoveNext { get; set; }
    }
}
