/*
 * Turns the text of a SQL select query into report column objects. GetColumnsString cuts out the
 * text between the first "select" and the last "from", and GetParsedColumns splits it on commas
 * and parentheses into trimmed tokens. GetColumns then walks those tokens with one shared
 * enumerator. At each token, GetColumn either hands the enumerator to a registered keyword
 * handler, which may consume several tokens such as a function name and its argument, or parses
 * the token alone as "table.name alias". Results are keyed by alias when there is one, otherwise
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Reports.ColumnHandlers
{
    public static class ColumnHandlerUtils
    {
        #region Constructor

        /// <summary>
        /// Registers the two keyword handlers once, before any member is used. KeyWords keeps
        /// registration order and the dictionary maps each keyword to its handler. A second handler
        /// with an existing keyword would make Dictionary.Add throw and the type fail to
        /// initialize. A new function column needs its handler registered here the same way.
        /// </summary>
        static ColumnHandlerUtils()
        {
            _keyWords = new List<string>();
            _handlers = new Dictionary<string, IColumnHandler>();

            DateDiffColumnHandler dateDiffHandler = new DateDiffColumnHandler();
            _keyWords.Add(dateDiffHandler.KeyWord);
            _handlers.Add(dateDiffHandler.KeyWord, dateDiffHandler);

            CountColumnHandler countHandler = new CountColumnHandler();
            _keyWords.Add(countHandler.KeyWord);
            _handlers.Add(countHandler.KeyWord, countHandler);
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Each delimiter property returns a new array per call, so a caller that changes an
        /// element cannot affect later splits. Splitting on these breaks "count(id), name" into
        /// "count", "id" and " name", which is why function arguments arrive as separate tokens.
        /// </summary>
        public static string[] ColumnDelimiters
        {
            get
            {
                return new string[] { ",", "(", ")" };
            }
        }
        public static string[] AliasDelimiters
        {
            get
            {
                return new string[] { "as" };
            }
        }
        public static string[] SpaceDelimiters
        {
            get
            {
                // The second entry is the two-character text backslash followed by t, not a tab
                // character.
                return new string[] { " ", "\\t" };
            }
        }
        public static string[] DotDelimiters
        {
            get
            {
                return new string[] { "." };
            }
        }

        /// <summary>
        /// Returns the query's column names (everything
        /// between 'select' and 'from', exclusive.
        /// </summary>
        public static string GetColumnsString(string query)
        {
            // A null or empty query gives null, and so does a query whose select list trims to
            // nothing. Example: "SELECT a, b FROM t" finds "select" at 0, keeps the text from
            // index 7 ("a, b FROM t"), finds "from" at 5, removes from there and trims to "a, b".
            if (string.IsNullOrEmpty(query) == true)
            {
                return null;
            }

            // Select 
            var selectIndex = query.IndexOf(StrSelect, StringComparison.CurrentCultureIgnoreCase);
            if (selectIndex > -1)
            {
                // The extra +1 skips the one character that follows the keyword, normally the
                // space before the first column.
                query = query.Substring(selectIndex + StrSelect.Length + 1);
            }

            // From
            var fromIndex = query.LastIndexOf(StrFrom, StringComparison.CurrentCultureIgnoreCase);
            if (fromIndex > -1)
            {
                query = query.Remove(fromIndex);
            }

            query = query.Trim();
            if (string.IsNullOrEmpty(query) == true)
            {
                return null;
            }

            return query;
        }

        /// <summary>
        /// Returns a list of column names that have been parsed
        /// and whitespace characters removed.
        /// </summary>		
        public static List<string> GetParsedColumns(string query)
        {
            // Get columns string
            var columns = GetColumnsString(query);

            // Check if string is valid
            if (string.IsNullOrEmpty(columns) == true || columns == "*")
            {
                // "*" means all columns, so there is nothing to parse and null is returned;
                // HasColumns treats the same "*" as having columns.
                return null;
            }

            // Split
            var colArr = columns.Split(ColumnDelimiters, StringSplitOptions.RemoveEmptyEntries);
            if (colArr == null || colArr.Count() == 0)
            {
                return null;
            }

            // Strip slashes
            var list = new List<string>();
            if (list == null)
            {
                return null;
            }

            foreach(var col in colArr)
            {
                if (string.IsNullOrEmpty(col))
                {
                    continue;
                }

                var sb = new StringBuilder(col);
                if (sb == null)
                {
                    continue;
                }

                // These are verbatim strings, so they remove the two-character texts backslash-n,
                // backslash-r and backslash-t; real line breaks and tabs are removed only at the
                // ends, by the Trim below.
                sb.Replace(@"\n", string.Empty);
                sb.Replace(@"\r", string.Empty);
                sb.Replace(@"\t", string.Empty);

                // Pieces that are only whitespace, such as the space between ")" and "," in
                // "count(x) , y", are dropped here.
                var str = sb.ToString().Trim();
                if (string.IsNullOrEmpty(str) == true)
                {
                    continue;
                }

                list.Add(str);
            }

            return list;
        }

        #endregion

        #region Column handler methods

        //This should be instantiated with the list of supported handlers
        private static List<string> _keyWords;
        /// <summary>
        /// Maps each registered keyword to its handler; it is written only by the static
        /// constructor.
        /// </summary>
        private static Dictionary<string, IColumnHandler> _handlers;

        /// <summary>
        /// Returns the list of supported column handlers.
        /// </summary>
        public static List<string> KeyWords
        {
            // Returns the live list, not a copy; HasColumnHandler and GetColumnHandler search it
            // in order.
            get { return _keyWords; }
        }

        /// <summary>
        /// Returns true if the specific column handler is found.
        /// </summary>
        public static bool HasColumnHandler(string columnStr)
        {
            // Trim throws on a null argument, so callers must pass a string. A token matches when
            // it equals a keyword, ignoring case in the current culture; "COUNT" matches "count".
            // An empty token never matches.
            var trimmed = columnStr.Trim();
            if (string.IsNullOrEmpty(trimmed) == false)
            foreach (var keyWord in KeyWords)
            {
                if (string.Compare(trimmed, keyWord, true, CultureInfo.CurrentCulture) == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the column handler identified by the keyword 
        /// parameter. It will return null if a key word matching
        /// the parameter is not found in the KeyWords enumeration.
        /// </summary>
        public static IColumnHandler GetColumnHandler(string columnStr)
        {
            // Return buffer
            IColumnHandler handler = null;

            // Normalize column string
            var col = columnStr.Trim();

            // Loop through base key words
            foreach (var keyWord in KeyWords)
            {
                // Both the keyword list and the dictionary must hold the keyword, and null is
                // returned when nothing matches. Like HasColumnHandler, this needs a non-null
                // argument.
                if (string.Compare(col, keyWord, true, CultureInfo.CurrentCulture) == 0 
                    && _handlers.ContainsKey(keyWord) == true)
                {
                    handler = _handlers[keyWord];
                    break;
                }
            }

            return handler;
        }
        #endregion

        #region Private Methods

        // Query Keywords
        private const string StrSelect = "select";
        private const string StrFrom = "from";

        // Conditions
        private const string AliasDelimiter = "as";

        /// <summary>
        /// Fills resp.Column from one token without its table prefix, splitting on spaces. Nothing
        /// changes when the token, resp or resp.Column is null or blank. Example: "price as p"
        /// gives Name "price" and Alias "p", and "price p" gives the same through an implicit
        /// alias. "as p" sets only Alias and HasAlias and leaves Name untouched. "price" sets only
        /// Name, and four or more words keep the whole trimmed text as Name.
        /// </summary>
        public static void GetColumnName(string columnStr, QueryColumnResponse resp)
        {
            if (string.IsNullOrEmpty(columnStr) || resp == null || (resp.Column == null))
            {
                return;
            }

            // Normalize
            var trimmed = columnStr.Trim();
            if (string.IsNullOrEmpty(trimmed) == true)
            {
                return;
            }

            // Take out spaces
            var colItems = trimmed.Split(SpaceDelimiters, StringSplitOptions.RemoveEmptyEntries);
            if (colItems != null)
            {
                // The alias keyword check ignores case, so "X AS y" and "x as y" are read the
                // same.
                if (colItems.Length == 3
                    && string.Compare(colItems[1], AliasDelimiter, true, CultureInfo.CurrentCulture) == 0)
                {
                    // Base name with Alias
                    resp.Column.HasAlias = true;
                    resp.Column.Alias = colItems[2];
                    resp.Column.Name = colItems[0];
                    return;
                }

                // This form arises from the token "as n" that remains after splitting "count(x) as
                // n"; it becomes a separate column with an alias and no name.
                if (colItems.Length == 2
                    && string.Compare(colItems[0], AliasDelimiter, true, CultureInfo.CurrentCulture) == 0)
                {
                    // Alias basename
                    resp.Column.HasAlias = true;
                    resp.Column.Alias = colItems[1];
                    return;
                }
                else if (colItems.Length == 2)
                {
                    // Base name with implicit alias
                    resp.Column.HasAlias = true;
                    resp.Column.Alias = colItems[1];
                    resp.Column.Name = colItems[0];
                    return;
                }
                else if (colItems.Length == 1)
                {
                    // No alias
                    resp.Column.Name = colItems[0];
                    return;
                }

                // Other forms - keep the whole string as the name
                resp.Column.Name = trimmed;
            }
            else
            {
                // No spaces - this string contains 
                // a name and no alias
                resp.Column.Name = trimmed;
            }
        }


        /// <summary>
        /// Builds a column from a single token of the form "[table.]name [[as] alias]". The
        /// response starts as Failed and stays Failed for null or blank input; otherwise it becomes
        /// Ok. Example: "t.col as c" splits on "." into "t" and "col as c", giving TableAlias "t",
        /// Name "col" and Alias "c".
        /// </summary>
        public static QueryColumnResponse GetColumn(string columnStr)
        {
            //Return buffer
            QueryColumnResponse response = new QueryColumnResponse();
            response.Response = ColumnResponse.Failed;

            if (string.IsNullOrEmpty(columnStr) == true)
            {
                return response;
            }

            // Normalize
            var trimmed = columnStr.Trim();
            if (string.IsNullOrEmpty(trimmed) == true)
            {
                return response;
            }

            // Split into strings
            var tableItems = trimmed.Split(DotDelimiters, StringSplitOptions.RemoveEmptyEntries);

            // Create column
            var queryColumn = new Reports.Implementations.QueryColumn() 
                as IQueryColumn;
            if (queryColumn == null)
            {
                return response;
            }
            response.Column = queryColumn;


            // Determine if this column has
            // a table name as a prefix (this will
            // be the case if it is a member of a
            // KeyValueTable.
            if (tableItems != null)
            {
                // Exactly two parts mean a table prefix. Any other count, including three or more
                // parts, passes only the first part on as the column text.
                if (tableItems.Length == 2)
                {
                    // Table name
                    queryColumn.HasTableAlias = true;
                    queryColumn.TableAlias = tableItems[0];
                    GetColumnName(tableItems[1], response);
                }
                else
                {
                    // No prefix, simply  set name
                    GetColumnName(tableItems[0], response);
                }
            }
            response.Response = ColumnResponse.Ok;
            return response;
        }

        /// <summary>
        /// Reads the token the enumerator is currently on, so the caller must already have called
        /// MoveNext. Keyword tokens go to their handler, which reads further tokens itself. Any
        /// other token is parsed alone by GetColumn(string), which does not move the enumerator.
        /// </summary>
        public static QueryColumnResponse GetColumn(IEnumerator<string> enumerator)
        {
            //Return buffer
            QueryColumnResponse response = new QueryColumnResponse();
            response.Response = ColumnResponse.Failed;

            // validate param
            if(enumerator == null)
            {
                return response;
            }

            // Get First IQueryColumn string
            var current = enumerator.Current;
            if (string.IsNullOrEmpty(current))
            {
                return response;
            }
		
            // Normalize	
            string trimmed = current.Trim();
            if (string.IsNullOrEmpty(trimmed) == true)
            {
                return response;
            }

            IColumnHandler handler;
            if (HasColumnHandler(trimmed) == true)
            {
                // This column is handled by a special handler
                handler = GetColumnHandler(trimmed);
                if(handler == null)
                {
                    return response;
                }

                // The handler decides how many tokens to consume and reports, through the
                // response's MoveNext, whether the caller should advance again.
                return handler.GetColumn(enumerator);
            }
            else
            {
               return GetColumn(trimmed);
            }
        }


        /// <summary>
        /// Entry point from query text. It returns null when the select list is missing, is "*", or
        /// splits into nothing; otherwise it starts the shared token walk.
        /// </summary>
        public static Dictionary<string, IQueryColumn> GetColumns(string query)
        {
            // Get sub strings
            var subStrings = GetParsedColumns(query);
            if (subStrings == null || subStrings.Count() == 0)
            {
                return null;
            }

            // Get enumerator
            IEnumerator<string> subStrEnumerator = subStrings.GetEnumerator();
            if (subStrEnumerator == null)
            {
                return null;
            }
            // Required because an enumerator starts before the first item and GetColumn reads
            // Current immediately.
            subStrEnumerator.MoveNext();

            return GetColumns(subStrEnumerator);
        }

        /// <summary>
        /// A lighter test than GetColumns. It is true for "*" or when splitting on commas and
        /// parentheses leaves any non-empty piece. It is false for a missing select list or for
        /// text such as ",()".
        /// </summary>
        public static bool HasColumns(string query)
        {
            // Get sub strings
            var str = GetColumnsString(query);
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            if (str == "*")
            {
                return true;
            }

            var strArr = str.Split(ColumnDelimiters, StringSplitOptions.RemoveEmptyEntries);
            if (strArr == null || strArr.Count() == 0)
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// Walks the token enumerator, turning each position into a column. It returns null only
        /// for a null enumerator; otherwise it returns a dictionary, which may be partial.
        /// </summary>
        public static Dictionary<string, IQueryColumn> GetColumns(IEnumerator<string> enumerator)
        {
            if (enumerator == null)
            {
                return null;
            }

            // Result buffer
            var retVal = new Dictionary<string, IQueryColumn>();
            if (retVal == null)
            {
                return null;
            }

            try
            {
                bool done = false;
                while (!done)
                {
                    var response = GetColumn(enumerator);
                    if (response.Response == ColumnResponse.Ok)
                    {
                        var queryColumn = response.Column;
                        if (queryColumn != null)
                        {
                            // The key is the alias if present, otherwise the name. Add throws on a
                            // repeated key, for example two columns both aliased "n", and the
                            // catch below then ends parsing.
                            retVal.Add(queryColumn.HasAlias ? queryColumn.Alias : queryColumn.Name, queryColumn);
                        }
                    }

                    // Handlers leave the enumerator on the token after their column and clear
                    // MoveNext when no tokens remain. This loop advances the enumerator itself
                    // only when MoveNext is set, and ends when that advance finds nothing more.
                    if (response.MoveNext)
                    {
                        if (!enumerator.MoveNext())
                        {
                            done = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the walk is logged and swallowed, so callers receive the
                // columns collected before it.
                Zalvitec.Logging.Logger.Get().WriteMessage("Caught exception when parsing columns");
                Zalvitec.Logging.Logger.Get().WriteError(ex.Message);
            }

            return retVal;
        }
        #endregion
    }
}
