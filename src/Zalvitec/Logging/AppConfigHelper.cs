/*
 * Reads typed appSettings values with a fallback default. The int, double and bool overloads pass
 * a parsing delegate to one shared helper, which returns the default when the setting is missing,
 * empty or unparsable.
 */
using System;
using System.Configuration;
using System.Globalization;

namespace Zalvitec.Logging
{
    internal static class AppConfigHelper
    {
        /// <summary>
        /// The result comes back boxed, so it must have the default's type or the caller's unboxing
        /// cast throws InvalidCastException.
        /// </summary>
        private delegate object Converter(string input);

        #region GetValue

        public static int GetValue(string key, int defaultValue)
        {
            return
                (int)
                GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ToInt32(input); });
        }

        public static double GetValue(string key, double defaultValue)
        {
            // The invariant culture makes "1.5" read as 1.5 on any locale.
            return
                (double)
                GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ToDouble(input, CultureInfo.InvariantCulture); });
        }

    
        public static bool GetValue(string key, bool defaultValue)
        {
            return
                (bool)
                GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ToBoolean(input); });
        }

        public static string GetValue(string key, string defaultValue)
        {
            // Unlike the typed overloads, an empty setting is returned as is, and a null default
            // becomes an empty string.
            return ConfigurationManager.AppSettings[key] ?? defaultValue ?? string.Empty;
        }

        private static object GetValueInternal(string key, object defaultValue, Converter theConverter)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            if (defaultValue == null)
            {
                throw new ArgumentNullException("defaultValue");
            }

            if (theConverter == null)
            {
                throw new ArgumentNullException("theConverter");
            }

            string strValue = ConfigurationManager.AppSettings[key];

            try
            {
                // Conversion errors, such as "abc" for an int, yield the default.
                return !string.IsNullOrEmpty(strValue) ? theConverter(strValue) : defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        #endregion
    }
}
