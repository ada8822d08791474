/*
 * Reads typed settings from the application's appSettings section and falls back to a
 * caller-supplied default. The int, double, bool, ushort and generic overloads each pass a
 * conversion delegate to GetValueInternal. GetValueInternal looks up the raw string and returns
 * the default when the value is missing or empty; otherwise it converts the value, and a
 * conversion exception also yields the default. The string overload skips all of this and falls
 * back only when the key is absent.
 */
namespace Zalvitec.Common {
    using System;
    using System.Configuration;
    using System.Globalization;

    public static class AppConfigHelper {
        public static int GetValue(string key, int defaultValue) {
            return (int)GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ToInt32(input); });
        }

        public static double GetValue(string key, double defaultValue) {
            // Parses with the invariant culture, so "1.5" reads as one and a half whatever the
            // machine's regional settings are.
            return (double)GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ToDouble(input, CultureInfo.InvariantCulture); });
        }

        public static bool GetValue(string key, bool defaultValue) {
            return 
                (bool) GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ToBoolean(input);});
        }

        public static string GetValue(string key, string defaultValue) {
            // An empty string stored under the key is returned as is, not replaced by the default
            // as the typed overloads do.
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        public static ushort GetValue(string key, ushort defaultValue)
        {
            return (ushort)GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ToUInt16(input); });
        }

        public static T GetValue<T>(string key, T defaultValue) {
            return (T)GetValueInternal(key, defaultValue, delegate(string input) { return Convert.ChangeType(input, typeof(T)); });
        }

        private delegate object Converter(string input);

        /// <summary>
        /// Rejects a null key or null default, so the generic overload cannot take null as its
        /// default. For example, "abc" under an int key makes Convert.ToInt32 throw
        /// FormatException, and "70000" under a ushort key throws OverflowException; both are
        /// caught and the default comes back.
        /// </summary>
        private static object GetValueInternal(string key, object defaultValue, Converter theConverter) {
            if (key == null) {
                throw new ArgumentNullException("key");
            }
            if (defaultValue == null) {
                throw new ArgumentNullException("defaultValue");
            }
            if (theConverter == null) {
                throw new ArgumentNullException("theConverter");
            }

            string stringValue = ConfigurationManager.AppSettings[key];

            try {
                // The result is boxed as object; each public overload unboxes it with its own
                // cast, which matches because the default and the converter produce that type.
                return string.IsNullOrEmpty(stringValue) ? defaultValue : theConverter(stringValue);
            }
            catch (Exception) // the stringValue doesn't come in as expected. punt.
            {
                return defaultValue;
            }
        }
    }
}
