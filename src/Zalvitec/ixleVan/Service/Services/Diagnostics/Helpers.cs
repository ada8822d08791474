using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    /// <summary>
    /// A collection of methods that make this service a little easier to write.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Joins with the platform newline and adds none after the last row; an empty source gives
        /// an empty string.
        /// </summary>
        public static string ToRows(this IEnumerable<string> source)
        {
            return string.Join(Environment.NewLine, source.ToArray());
        }

        /// <summary>
        /// Any exception becomes "N/A", so one unreadable value doesn't lose the rest of its row.
        /// </summary>
        public static string Try(this Func<string> func)
        {
            try
            {
                return func();
            }
            catch (Exception)
            {
                return "N/A";
            }
        }
    }
}
