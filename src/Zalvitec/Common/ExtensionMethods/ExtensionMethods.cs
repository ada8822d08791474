using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.Common.ExtensionMethods
{
    /// <summary>
    /// Extension methods the job entities use to write their user logs.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// The items, separated by the separator.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items.Select(item => Convert.ToString(item)).ToArray());
        }

        /// <summary>
        /// The enum value's readable name (its ReadableDescription).
        /// </summary>
        public static string GetFriendlyName(this Enum value)
        {
            return ReadableDescriptionAttribute.GetFriendlyName(value);
        }
    }
}
