/*
 * Base class for disposable loggers that gives subclasses message formatting with password
 * masking.
 */
using System;
using Zalvitec.Common.Utilities;

namespace Zalvitec.Logging
{
    #region LoggerBase

    public abstract class LoggerBase : IDisposable
    {
        #region Abstract Interface

        public abstract void Dispose();

        #endregion

        #region Implementation

        protected static string FormatLogMessage(string formatString, object[] args)
        {
            // With null args the format string is used as is, so literal braces are not parsed. A
            // malformed format with args throws FormatException.
            string s = args == null ? formatString : string.Format(formatString, args);

            if (!string.IsNullOrEmpty(s))
            {
                return CleanLogMessage(s);
            }
            else
            {
                // Null or empty messages skip masking.
                return string.Empty;
            }
        }

        private static string CleanLogMessage(string message)
        {
            // Masks passwords
            return PasswordMasker.MaskInCommandString(message);
        }

        #endregion
    }

    #endregion
}
