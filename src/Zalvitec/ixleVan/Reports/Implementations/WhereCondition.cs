/*
 * Renders one SQL WHERE fragment as text: an optional column name, the Condition text, the value
 * formatted as a SQL literal, and an optional JoinBy keyword for the next fragment. Both ToString
 * overloads can append to a caller's StringBuilder, so several conditions chain into one clause,
 * and each call returns the builder's whole content so far. Strings are quoted with embedded
 * quotes doubled, List<string> becomes a parenthesized list, and DateTime uses a fixed format.
 * Other values use invariant-culture conversion.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Globalization;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class WhereCondition : IWhereCondition
    {
        public string Condition { get; set; }
        public string JoinBy { get; set; }
        /// <summary>
        /// When true, one extra space is written after the name and after the condition, giving
        /// double spacing.
        /// </summary>
        public bool AddSpacing { get; set; }

        public string ToString(object value)
        {
            return ToString(new StringBuilder(), value);
        }

        /// <summary>
        /// Example: Condition "=", JoinBy "AND" and value "O'Brien" give "= 'O''Brien' AND ".
        /// </summary>
        public string ToString(StringBuilder clause, object value)
        {
            // A null value writes nothing and returns an empty string, not the builder's earlier
            // contents.
            if (clause == null || value == null)
            {
                return string.Empty;
            }

            clause.Append(Condition + " ");

            if (AddSpacing)
            {
                clause.Append(" ");
            }

            // Only add ' ' if it a string type
            if (value.GetType() == typeof(string))
            {
                clause.Append("'" + EscapeLiteral((string)value) + "'");
            }
            // Paramter = ('123', '2145', '987')
            else if (value.GetType() == typeof(List<string>))
            {
                // The type test is exact, so only List<string> itself is expanded and other
                // collections fall through to Convert.ToString. For example, {"1","2"} gives
                // "('1', '2')" and an empty list gives "()".
                List<string> filters = (List<string>)value;

                clause.Append("(");
                int i = 0;
                foreach (string filter in filters)
                {
                    clause.Append("'" + EscapeLiteral(filter) + "'");
                    if (i < filters.Count() - 1)
                    {
                        clause.Append(", ");
                    }
                    i++;
                }
                clause.Append(")");
            }
            else if (value is DateTime)
            {
                // The fixed format and invariant culture keep the literal independent of the
                // current culture, and milliseconds are included.
                clause.Append("'" + ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'");
            }
            else
            {
                // Invariant culture keeps the decimal separator as '.', so 1.5 is written as "1.5"
                // in any locale.
                clause.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            if (!string.IsNullOrEmpty(JoinBy))
            {
                // The spaces on both sides of JoinBy leave the builder ready for the next appended
                // condition.
                clause.Append(" " + JoinBy + " ");
            }

            return clause.ToString();
        }

        public string ToString(string name, object value)
        {
            return ToString(new StringBuilder(), name, value);
        }

        /// <summary>
        /// Example: name "Status", Condition "=" and value 3 give "Status = 3".
        /// </summary>
        public string ToString(StringBuilder clause, string name, object value)
        {
            if (clause == null || name == null || value == null)
            {
                return string.Empty;
            }

            clause.Append(name + " ");

            if (AddSpacing)
            {
                clause.Append(" ");
            }

            return ToString(clause, value);
        }

        public static IWhereCondition Empty
        {
            // Each access creates a new instance with Condition and JoinBy null and AddSpacing
            // false.
            get
            {
                IWhereCondition emptyCondition = new WhereCondition();

                return emptyCondition;
            }
        }

        /// <summary>
        /// Doubles each single quote so the text stays inside one quoted literal, while null passes
        /// through unchanged.
        /// </summary>
        private static string EscapeLiteral(string text)
        {
            return text == null ? text : text.Replace("'", "''");
        }
    }
}
