/*
 * Holds the raw error text, source exception and message class that error handlers work on, plus
 * static helpers shared by them. The keyword table maps each ExceptionTypes value to the text
 * searched for in tool output, and one static lock is provided for subclasses to serialize use of
 * that state. Messages are wrapped in the localized internalError template, with ErrorHeading
 * recognizing text already wrapped; resource values prefixed "Regex:" are applied to raw text, and
 * ExceptionFactory rebuilds an exception of the same type by reflection. A separate reporting path
 * assembles support text from an exception chain, machine, user and assembly details and a
 * formatted stack trace.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Principal;
using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.Common.ErrorHandler
{
    [Serializable]
    public class ErrorHandlerBase
    {
        #region Private Variables
        /// <summary>
        /// Prefix marking a resource value as a pattern; GetErrorFromRegex strips it before
        /// compiling the rest.
        /// </summary>
        private const string REGEX = "Regex:";
        private string _rawError = string.Empty;
        private System.Exception _rawException = null;
        private ExceptionTypes _exceptionType = ExceptionTypes.Unknown;

        /// <summary>
        /// Setting the exception also replaces RawError with its message, or empty for null;
        /// assigning RawError later leaves the exception as it was.
        /// </summary>
        protected System.Exception RawException
        {
            get { return _rawException; }
            set
            {
                _rawException = value;
                _rawError = value == null ? string.Empty : value.Message;
            }
        }

        protected string RawError
        {
            get { return _rawError; }
            set { _rawError = value; }
        }

        protected ExceptionTypes ExceptionType
        {
            get { return _exceptionType; }
            set { _exceptionType = value; }
        }

        /// <summary>
        /// Indexes the keyword table by the enum's integer value, so ExceptionTypeValues must stay
        /// in the same order as ExceptionTypes.
        /// </summary>
        protected string ExceptionTypeValue
        {
            get { return ExceptionTypeValues[(int)_exceptionType]; }
        }

        /// <summary>
        /// Static, so every instance of every subclass serializes through this one lock.
        /// </summary>
        protected static object lockObject = new object();
        protected static string[] ExceptionTypeValues = {"FATAL", "WARN", "MESSAGE", "UNKNOWN", "RETRY", "FAIL"};
        /// <summary>
        /// Text of the internalError template before the character preceding its first "{", e.g.
        /// "Internal error: {0}" gives "Internal error:". Messages starting with it count as
        /// already translated. The template must contain "{" after its first character, or the type
        /// initializer throws.
        /// </summary>
        protected static readonly string ErrorHeading = ixleVanExternalsCommonStrings.internalError.Substring(0, ixleVanExternalsCommonStrings.internalError.IndexOf("{") - 1);

        #endregion Private Variables

        /// <summary>
        /// Calls the type's public (string, Exception) constructor by reflection; if there is none,
        /// or anything throws, the inner exception itself is returned instead of a new one.
        /// </summary>
        protected static System.Exception ExceptionFactory(Type exceptionType, string message, System.Exception innerException)
        {
            try
            {
                var ci = exceptionType.GetConstructor(new Type[] { typeof(string), typeof(System.Exception) });
                return ci != null ? ci.Invoke(new object[] { message, innerException }) as System.Exception : innerException;
            }
            catch (Exception)
            {
                return innerException;
            }
        }

        protected bool IsRegex(string regExExpression)
        {
            return regExExpression != null && regExExpression.StartsWith(REGEX);
        }

        /// <summary>
        /// The pattern must define a group named msg, whose text is returned; a match also sets the
        /// exception type to Fatal, whatever the caller. No match gives an empty string, which
        /// GetResourceString treats as unresolved.
        /// </summary>
        protected string GetErrorFromRegex(string message, string regExExpression)
        {
            if (regExExpression.StartsWith(REGEX))
                regExExpression = regExExpression.Substring(REGEX.Length);

            Regex regEx = new Regex(regExExpression);
            Match m = regEx.Match(message);
            if (m.Success)
            {
                _exceptionType = ExceptionTypes.Fatal;
                return m.Result("${msg}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Text already starting with ErrorHeading passes through, so wrapping twice does not nest
        /// the template.
        /// </summary>
        protected static string ToUserString(string message)
        {
            return message.StartsWith(ErrorHeading)
                       ? message
                       : string.Format(ixleVanExternalsCommonStrings.internalError, message);
        }

        /// <summary>
        /// Plain case-sensitive substring tests, so "FAILED" counts as Fail and "WARNING" as
        /// Warning.
        /// </summary>
        public static bool IsRetry(string msg)
        {
            return msg != null && msg.Contains(RetryKeyWord);
        }

        public static bool IsFatal(string msg)
        {
            return msg != null && msg.Contains(FatalKeyWord);
        }

        public static bool IsWarning(string msg)
        {
            return msg != null && msg.Contains(WarningKeyWord);
        }
        
        public static bool IsFail(string msg)
        {
            return msg != null && msg.Contains(FailKeyword);
        }
        
        public static string RetryKeyWord
        {
            get { return ExceptionTypeValues[(int)ExceptionTypes.Retry]; }
        }

        public static string FatalKeyWord
        {
            get { return ExceptionTypeValues[(int)ExceptionTypes.Fatal]; }
        }

        public static string WarningKeyWord
        {
            get { return ExceptionTypeValues[(int)ExceptionTypes.Warning]; }
        }

        public static string MessageKeyWord
        {
            get { return ExceptionTypeValues[(int)ExceptionTypes.Message]; }
        }

        public static string FailKeyword
        {
            get { return ExceptionTypeValues[(int)ExceptionTypes.Fail]; }
        }

        #region Static Methods

        /// <summary>
        /// Removes every "debug: " segment through the end of its line and trims before wrapping,
        /// e.g. "debug: x\r\nDisk full" becomes "Disk full".
        /// </summary>
        public static string ToUserString(System.Exception ex)
        {
            Regex regEx = new Regex(@"debug: .*(\r\n)?");
            string msg = ex.Message;
            while (regEx.IsMatch(msg))
                msg = regEx.Replace(msg, string.Empty).Trim();
            return ToUserString(msg);
        }

        /// <summary>
        /// For a chain of exceptions the innermost is written first, recursively, between "(Inner
        /// Exception)" and "(Outer Exception)" markers; then come system details without a current
        /// stack trace, and the exception's source, type, message, target site and its own stack
        /// trace. Each property is read inside its own try, so a throwing getter puts that
        /// exception's message in the report instead.
        /// </summary>
        public static string ToSupportString(System.Exception ex)
        {
            if (ex == null) return string.Empty;

            StringBuilder errMsg = new StringBuilder();
            if (ex.InnerException != null)
            {
                errMsg.Append("(Inner Exception)");
                errMsg.Append(Environment.NewLine);
                errMsg.Append(ToSupportString(ex.InnerException));
                errMsg.Append(Environment.NewLine);
                errMsg.Append("(Outer Exception)");
                errMsg.Append(Environment.NewLine);
            }
            errMsg.Append(SysInfoToString(false));
            if (ex.Source != null)
            {
                errMsg.Append("Exception Source:      ");
                try
                {
                    errMsg.Append(ex.Source);
                }
                catch (System.Exception exc)
                {
                    errMsg.Append(exc.Message);
                }
                errMsg.Append(Environment.NewLine);
            }
            errMsg.Append("Exception Type:        ");
            try
            {
                errMsg.Append(ex.GetType().FullName);
            }
            catch (System.Exception exc)
            {
                errMsg.Append(exc.Message);
            }
            errMsg.Append(Environment.NewLine);
            errMsg.Append("Exception Message:     ");
            try
            {
                errMsg.Append(ex.Message);
            }
            catch (System.Exception exc)
            {
                errMsg.Append(exc.Message);
            }
            errMsg.Append(Environment.NewLine);
            if (ex.TargetSite != null)
            {
                errMsg.Append("Exception Target Site: ");
                try
                {
                    errMsg.Append(ex.TargetSite.Name);
                }
                catch (System.Exception exc)
                {
                    errMsg.Append(exc.Message);
                }
                errMsg.Append(Environment.NewLine);
            }
            try
            {
                var stackTrace = EnhancedStackTrace(ex);
                errMsg.Append(stackTrace);
            }
            catch (System.Exception exc)
            {
                errMsg.Append(exc.Message);
            }
            errMsg.Append(Environment.NewLine);
            return errMsg.ToString();
        }

        /// <summary>
        /// Labeled lines padded to a common column for time, machine, user, app domain and the
        /// parent assembly's codebase, name, version and build date; each value that can throw is
        /// guarded so one failure only replaces its own line.
        /// </summary>
        internal static string SysInfoToString(bool includeStakTrace)
        {
            StringBuilder fullErrMsg = new StringBuilder();
            fullErrMsg.Append("Date and Time:         ");
            fullErrMsg.Append(DateTime.Now);
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append("Machine Name:          ");
            try
            {
                fullErrMsg.Append(Environment.MachineName);
            }
            catch (System.Exception ex)
            {
                fullErrMsg.Append(ex.Message);
            }
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append("Current User:          ");
            fullErrMsg.Append(UserIdentity());
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append("Application Domain:    ");
            try
            {
                fullErrMsg.Append(AppDomain.CurrentDomain.FriendlyName);
            }
            catch (System.Exception ex)
            {
                fullErrMsg.Append(ex.Message);
            }
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append("Assembly Codebase:     ");
            try
            {
                fullErrMsg.Append(ParentAssembly().CodeBase);
            }
            catch (System.Exception ex)
            {
                fullErrMsg.Append(ex.Message);
            }
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append("Assembly Full Name:    ");
            try
            {
                fullErrMsg.Append(ParentAssembly().FullName);
            }
            catch (System.Exception ex)
            {
                fullErrMsg.Append(ex.Message);
            }
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append("Assembly Version:      ");
            try
            {
                fullErrMsg.Append(ParentAssembly().GetName().Version.ToString());
            }
            catch (System.Exception ex)
            {
                fullErrMsg.Append(ex.Message);
            }
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append("Assembly Build Date:   ");
            try
            {
                fullErrMsg.Append(AssemblyBuildDate(ParentAssembly(), false));
            }
            catch (System.Exception ex)
            {
                fullErrMsg.Append(ex.Message);
            }
            fullErrMsg.Append(Environment.NewLine);

            fullErrMsg.Append(Environment.NewLine);

            if (includeStakTrace)
                fullErrMsg.Append(EnhancedStackTrace());

            return fullErrMsg.ToString();
        }

        /// <summary>
        /// With forceFileDate false, the date comes from the version: Build counts days from the
        /// base date and Revision counts two-second units, so Revision 21600 adds 12 hours. One
        /// hour is added while daylight saving is in effect now. A result in the future, a Build
        /// below 730 or a Revision of 0 switches to the file's last write time.
        /// </summary>
        private static DateTime AssemblyBuildDate(Assembly azzembly, bool forceFileDate)
        {
            Version ver = azzembly.GetName().Version;
            DateTime buildDate;

            if (forceFileDate)
            {
                buildDate = AssemblyFileTime(azzembly);
            }
            else
            {
                DateTime startDate = Convert.ToDateTime("1/1/2000");
                DateTime calcDate = startDate.AddDays(ver.Build);
                buildDate = calcDate.AddSeconds(ver.Revision * 2);
                if (TimeZone.IsDaylightSavingTime(DateTime.Now,
                                                  TimeZone.CurrentTimeZone.GetDaylightChanges(DateTime.Now.Year)))
                    buildDate = buildDate.AddHours(1);
                if (buildDate > DateTime.Now
                    || ver.Build < 730
                    || ver.Revision == 0)
                {
                    buildDate = AssemblyFileTime(azzembly);
                }
            }
            return buildDate;
        }

        /// <summary>
        /// Last write time of the assembly file; DateTime.MaxValue is returned when there is no
        /// location or reading fails.
        /// </summary>
        private static DateTime AssemblyFileTime(Assembly azzembly)
        {
            try
            {
                return azzembly.Location == null ? DateTime.MaxValue : File.GetLastWriteTime(azzembly.Location);
            }
            catch (Exception)
            {
                return DateTime.MaxValue;
            }
        }

        private static string StackFrameToString(StackFrame sf)
        {
            var sb = new StringBuilder();

            MethodBase mi = sf.GetMethod();
            String ns = mi.DeclaringType.Namespace;
            sb.Append("   ");
            sb.Append(ns);
            if (!String.IsNullOrEmpty(ns))
                sb.Append(".");
            sb.Append(mi.DeclaringType.Name);
            sb.Append(".");
            sb.Append(mi.Name);

            // build method params
            ParameterInfo[] parameters = sf.GetMethod().GetParameters();
            sb.Append("(");
            var j = 0;
            foreach (ParameterInfo param in parameters)
            {
                j++;
                if (j > 1) sb.Append(", ");
                sb.Append(param.Name);
                sb.Append(" As ");
                sb.Append(param.ParameterType.Name);
            }
            sb.Append(")");

            // build stack frams
            sb.Append(" in ");
            if (String.IsNullOrEmpty(sf.GetFileName()))
            {
                sb.Append(Path.GetFileName(ParentAssembly().CodeBase));
                sb.Append(": N ");
                sb.Append(String.Format("{0:#00000}", sf.GetNativeOffset()));
            }
            else
            {
                sb.Append(Path.GetFileName(sf.GetFileName()));
                sb.Append(": line ");
                sb.Append(String.Format("{0:#0000}", sf.GetFileLineNumber()));
                sb.Append(", col ");
                sb.Append(String.Format("{0:#00}", sf.GetFileColumnNumber()));
                if (sf.GetILOffset() != StackFrame.OFFSET_UNKNOWN)
                {
                    sb.Append(", IL ");
                    sb.Append(String.Format("{0:#0000}", sf.GetILOffset()));
                }
            }
            sb.Append(Environment.NewLine);

            return sb.ToString();
        }

        /// <summary>
        /// Lists frames top to bottom between a header and a blank line, leaving out frames whose
        /// declaring type name contains skipClassName; an empty name keeps every frame.
        /// </summary>
        private static string EnhancedStackTrace(StackTrace st, string skipClassName)
        {
            int iCount;
            var sb = new StringBuilder();
            sb.Append(Environment.NewLine);
            sb.Append("---- Stack Trace ----");
            sb.Append(Environment.NewLine);
            for (iCount = 0; iCount <= st.FrameCount - 1; iCount++)
            {
                StackFrame sf = st.GetFrame(iCount);
                MethodBase mi = sf.GetMethod();
                if (skipClassName != "")
                {
                    if ((mi.DeclaringType.Name.IndexOf(skipClassName) > -1))
                        continue;
                }
                sb.Append(StackFrameToString(sf));
            }
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Trace of the current thread with file and line info, skipping frames of types whose name
        /// contains ExceptionManager.
        /// </summary>
        private static string EnhancedStackTrace()
        {
            var st = new StackTrace(true);
            return EnhancedStackTrace(st, "ExceptionManager");
        }
        /// <summary>
        /// Trace of where the exception was thrown rather than of the current thread, with no
        /// frames skipped.
        /// </summary>
        private static string EnhancedStackTrace(System.Exception ex)
        {
            var st = new StackTrace(ex, true);
            return EnhancedStackTrace(st, "");
        }

        #region User Identification routines
        /// <summary>
        /// Returns the current thread identity. This won't work when the site is using impersonation.
        /// </summary>
        /// <remarks>The format is Domain\UserName</remarks>
        private static string UserIdentity()
        {
            string userName = CurrentWindowsIdentity();

            if (userName == string.Empty)
            {
                // This is useful when the thread is using impersonation
                userName = CurrentEnvironmentIdentity();
            }

            return userName;
        }

        /// <summary>
        /// Any failure returns empty, which makes UserIdentity fall back to the environment values.
        /// </summary>
        private static string CurrentWindowsIdentity()
        {
            try
            {
                var currentWindowsIdentity = WindowsIdentity.GetCurrent();
                return currentWindowsIdentity == null
                           ? string.Empty
                           : currentWindowsIdentity.Name;
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }

        private static string CurrentEnvironmentIdentity()
        {
            try
            {
                return Environment.UserDomainName + @"\" + Environment.UserName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Entry assembly, or when there is none the assembly of the method that called
        /// ParentAssembly.
        /// </summary>
        private static Assembly ParentAssembly()
        {
            return Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
        }
        #endregion

    }
}
