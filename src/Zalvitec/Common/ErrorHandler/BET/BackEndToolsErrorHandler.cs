/*
 * Turns raw back-end tool output and exceptions into localized, numbered user messages through one
 * shared instance. An entry point stores the text in the inherited raw error, cuts it at the first
 * FATAL keyword and takes the following token as the error key. The numeric code is the sum of the
 * key's SHA-1 bytes, and the display text comes from the common string resources, where a value
 * may be a "Regex:" pattern applied to the raw text. Code and text are joined as "code - text"
 * inside the internalError template, sometimes in a new exception of the original type. Entry
 * points that set the raw error run under the static lockObject, and their nested calls rely on
 * that lock being reentrant.
 */
using System;
using System.IO;
using Zalvitec.ixleVanExternals.Localization.Properties;
using System.Text;
using Zalvitec.Common.ErrorHandler;
using System.Text.RegularExpressions;
using System.Threading;
using System.Security.Cryptography;
using System.Collections;

namespace Zalvitec.Common.ErrorHandler.BET
{
    [Serializable]
    public class BackEndToolsErrorHandler : ErrorHandlerBase
    {
        #region Private Variables
        private const int Notfound = -1;
        /// <summary>
        /// Created at type initialization and returned by Get, so every caller shares one set of
        /// raw error fields.
        /// </summary>
        private static readonly BackEndToolsErrorHandler Instance = new BackEndToolsErrorHandler();
        private const string DEFAULT_ERROR_REGEX = "ERR_REGEX";
        private const string DEFAULT_WARN_REGEX = "WARN_REGEX";

        private readonly string _warningMsg = ixleVanExternalsCommonStrings.ResourceManager.GetString("WarningPrePend");
        #endregion
        public static BackEndToolsErrorHandler Get()
        {
            return Instance;
        }

        /// <summary>
        /// Cuts RawError at the first FATAL, e.g. "io: FATAL disk_full (28)" becomes "FATAL
        /// disk_full (28)"; without the keyword it is empty.
        /// </summary>
        public string FatalError
        {
            get
            {
                return RawError.IndexOf(FatalKeyWord).Equals(Notfound) ? 
                    string.Empty : 
                    RawError.Substring(RawError.IndexOf(FatalKeyWord));
            }
        }

        public string GetErrorKey(string error)
        {
            lock (lockObject)
            {
                try
                {
                    RawError = error;
                    return GetFatalError(FatalError);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Setting RawException also copies the message into RawError. When the outer message has
        /// no FATAL token the inner message is tried, leaving RawError with the inner text while
        /// RawException still holds the outer exception, so later reads of FatalError see the inner
        /// text.
        /// </summary>
        public string GetErrorKey(System.Exception ex)
        {
            lock (lockObject)
            {
                try
                {
                    RawException = ex;
                    string key = GetFatalError(FatalError);

                    if (key.Equals(string.Empty) && ex.InnerException != null)
                    {
                        RawError = ex.InnerException.Message;
                        key = GetFatalError(FatalError);
                    }

                    return key;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public string GetKeyHashCode(string error)
        {
            return GetHashCode(GetErrorKey(error));
        }

        public string GetKeyHashCode(System.Exception ex)
        {
            return GetHashCode(GetErrorKey(ex));
        }

        public int GetErrorCode(System.Exception ex)
        {
            return GetNumericErrorCode(GetErrorKey(ex));
        }

        public int GetErrorCode(string error)
        {
            return GetNumericErrorCode(GetErrorKey(error));
        }

        /// <summary>
        /// Returns a new exception of the same runtime type whose message is "code - text" in the
        /// internalError template and whose inner exception is the original. A message already
        /// starting with ErrorHeading comes back unchanged so the template never nests; any
        /// failure, or a type lacking a (string, Exception) constructor, also yields the original.
        /// </summary>
        public System.Exception Translate(System.Exception ex)
        {
            System.Exception exTrans;

            try
            {
                if (ex.Message.StartsWith(ErrorHeading))
                    return ex;
                
                lock (lockObject)
                {
                    string key = GetErrorKey(ex);
                    if (key == null)
                        key = DEFAULT_ERROR_REGEX;
                    
                    // FatalError reads what GetErrorKey left in RawError, the inner message when
                    // its fallback ran; GetErrorCode(string) extracts the key from it again and
                    // hashes it, re-entering lockObject on the same thread.
                    Int32 errorCode = GetErrorCode(FatalError);
                    
                    string resx = GetResourceString(key, ex.Message);
                    string msg = ToUserString(string.Format("{0} - {1}", errorCode, resx));
                    
                    exTrans = ExceptionFactory(RawException.GetType(), msg, RawException);
                }
            }
            catch (System.Exception)
            {
                return ex;
            }
            return exTrans == null ? ex : exTrans;
        }

        /// <summary>
        /// Uses a caller-chosen key instead of parsing one; a null key, an already translated
        /// message or a key whose code is -1 returns the exception unchanged.
        /// </summary>
        public System.Exception Translate(string key, System.Exception ex)
        {
            System.Exception exTrans;

            try
            {
                if (key == null) return ex;
                if (ex.Message.StartsWith(ErrorHeading)) return ex;

                // Get the numeric error code for this message
                var code = GetNumericErrorCode(key);
                if (code.Equals(Notfound))
                    return ex;

                lock (lockObject)
                {
                    RawException = ex;

                    //Get the user-friendly string from its LW mapping, if one exists.
                    var friendlyString = GetResourceString(key, ex.Message);

                    // Squash the message to device friendly format
                    var msg = ToUserString(string.Format("{0} - {1}", code, friendlyString));

                    // Build the friendly exception for the user
                    exTrans = ExceptionFactory(RawException.GetType(), msg, RawException);
                }
            }
            catch (System.Exception)
            {
                return ex;
            }
            return exTrans == null ? ex : exTrans;
        }

        /// <summary>
        /// String form of Translate. The resource fallback text is FatalError rather than the whole
        /// message, so text before FATAL is dropped, and input without FATAL leaves both key and
        /// fallback empty.
        /// </summary>
        public string TranslateToError(string message)
        {
            lock (lockObject)
            {
                RawError = message;
                string key = GetErrorKey(message);
                
                if (key == null)
                    key = DEFAULT_ERROR_REGEX;

                Int32 errorCode = GetErrorCode(FatalError);
                return ErrorHandlerBase.ToUserString(string.Format("{0} - {1}", errorCode, GetResourceString(key, FatalError)));
            }
        }

        /// <summary>
        /// Takes no lock and leaves RawError alone; a key with code -1, such as an empty one,
        /// returns the message untouched.
        /// </summary>
        public string Translate(string key, string message)
        {

            Int32 errorCode = GetNumericErrorCode(key);

            if (errorCode.Equals(Notfound))
                return message;

            return ErrorHandlerBase.ToUserString(string.Format("{0} - {1}", errorCode, GetResourceString(key, message)));
        }

        /// <summary>
        /// Returns the first four digits followed by " - ", e.g. "1234" from "1234 - Disk full",
        /// else "-1"; a longer run such as "12345 - x" yields its last four digits.
        /// </summary>
        public static string GetBetErrorCodeFromMessage(string message)
        {
            Regex regEx = new Regex(@"(?<errorcode>\d\d\d\d)\s-\s");
            Match m = regEx.Match(message);
            return m.Success ? m.Result("${errorcode}") : Notfound.ToString();
        }

        public static bool AssertBETErrorCode(int errorKey, string errorMessage)
        {
            int msgErrorKey;
            return Int32.TryParse(GetBetErrorCodeFromMessage(errorMessage), out msgErrorKey) && errorKey.Equals(msgErrorKey);
        }

        /// <summary>
        /// Writes each of the 20 SHA-1 bytes as two lowercase hex digits, 40 characters in all;
        /// ASCII encoding turns non-ASCII characters into '?' first. A null key or a failure
        /// returns null.
        /// </summary>
        private static string GetHashCode(string key)
        {
            try
            {
                string hashKey = string.Empty;
                SHA1 sha1 = SHA1.Create();
                if (key != null)
                {
                    byte[] hash = sha1.ComputeHash(Encoding.ASCII.GetBytes(key.ToCharArray()));

                    foreach (byte b in hash)
                    {
                        hashKey += string.Format("{0,2:x2}", b);
                    }
                    return hashKey;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A missing resource gives back the raw error, and a "Regex:" value yields its msg group.
        /// If that leaves nothing, the text after the key inside the error is taken up to the last
        /// "(", e.g. key "disk_full" in "FATAL disk_full no space (code 28)" gives " no space ",
        /// untrimmed, or to the end when no "(" follows.
        /// </summary>
        public string GetResourceString(string key, string error)
        {
            string value = ixleVanExternalsCommonStrings.ResourceManager.GetString(key);
            if (value == null) return error;
            if (IsRegex(value))
                value = GetErrorFromRegex(error, value);

            if (value.Equals(string.Empty))
            {
                int keyIdx = error.IndexOf(key);
                if (keyIdx > Notfound)
                {
                    int idx = keyIdx + key.Length;
                    int lIdx = error.LastIndexOf("(");
                    value = lIdx >= idx ? error.Substring(idx, (error.LastIndexOf("(")-idx)) : error.Substring(idx);
                }
            }

            if (!value.Equals(string.Empty))
                return value;

            return error;
        }

		/// <summary>
		/// Adds the 20 SHA-1 bytes of the key, so codes fall between 0 and 5100 and distinct keys
		/// can share one. A sum of 0, as for a null or empty key, falls back to an embedded "dddd -
		/// " code: empty text parses the "-1" fallback, and a null key makes Regex.Match throw,
		/// caught below, so both end at -1.
		/// </summary>
		private static Int32 GetNumericErrorCode(string key)
        {
			try
			{
				int errorCode = 0;

				if (key != null && !key.Equals(string.Empty))
				{
					int cCount = 0;

					SHA1 sha1 = SHA1.Create();
					byte[] hash = sha1.ComputeHash(Encoding.ASCII.GetBytes(key.ToCharArray()));

					foreach (byte b in hash)
					{
						cCount += b;
					}
					errorCode = cCount;
				}

				if (errorCode.Equals(0))
				    if (!Int32.TryParse(GetBetErrorCodeFromMessage(key), out errorCode))
				        errorCode = Notfound;

				return errorCode;
			}
			catch (Exception)
			{
				return Notfound;
			}
        }

        /// <summary>
        /// Takes the token after "FATAL" and one whitespace character, e.g. "disk_full" from "FATAL
        /// disk_full (28)", and marks ExceptionType Fatal; without a match the message itself comes
        /// back, empty when FatalError found no keyword.
        /// </summary>
        private string GetFatalError(string message)
        {
            Regex regEx = new Regex(@"FATAL\s(?<error>.\S*)");
            Match m = regEx.Match(message);
            if (m.Success)
            {
                ExceptionType = ExceptionTypes.Fatal;
                return m.Result("${error}");
            }
            return message ?? string.Empty;
        }

        public string Warning
        {
            get
            {
                return RawError.IndexOf(WarningKeyWord).Equals(-1) ?
                    string.Empty :
                    RawError.Substring(RawError.IndexOf(WarningKeyWord));
            }
        }

		/// <summary>
		/// Squash the raw error to a more clean/friendly message.
		/// </summary>
		/// <param name="message">Squashes a raw BET error message to a 
		/// friendly message via the resource file.</param>
		/// <returns>A user friendly message</returns>
        public string TranslateToWarning(string message)
        {
            ArrayList ignoresList = new ArrayList();
            ignoresList.Add("nonfatal_internal");
            ignoresList.Add("null_msg");
            ignoresList.Add("overwriting_file");
            ignoresList.Add("unknown_msg");
            ignoresList.Add("vix_no_adapter");
            ignoresList.Add("vix_no_disk_type");
            ignoresList.Add("vix_no_hw_ver");
            ignoresList.Add("vix_no_libdir");
            ignoresList.Add("vix_transport");
            ignoresList.Add("vix_restore");
            ignoresList.Add("repl_rehash");
            ignoresList.Add("repl_undo");
            ignoresList.Add("ssh_no_fingerprint");  //added due to libssh2 error on second restore

            //use this to limit number of warnings shown - could be overwhelming. example: restore of 3-level inc backup has
            //lots of warnings due to overlapping blocks & should only see these from the level=2 (restore) backup

            lock (lockObject)
            {
                RawError = message;

                //Check the error strings in the error message and get all the error keys
                //Get resoure strings of the error key
                //append the resource strings and show as warning message

                StringBuilder WarningString = new StringBuilder();
                // Splits only on CR LF pairs, so lines ending in a bare LF stay joined to the
                // next.
                string[] Error = Regex.Split(message, "\r\n");
                string Key = "";
                
                for(int i=0;i < Error.Length ;i++) 
                {
                    if (Error[i].StartsWith(WarningKeyWord) && !Error[i].Contains("5004-nfs lookup failed"))
                    {
                        //Check if the warning message should be ignored - should be kept to minimum, can have details in specific situations, like Onhost proxy
                        Key = GetWarningKey(Error[i]);

                        //Get the user-friendly string from its LW mapping, if one exists.

                        //Note: if not friendly string exists, only the raw warning text will be shown.
                        if (Key != null)
                        {
                            //If this warning should be ignored, skip append.
                            if (ignoresList.Contains(Key))
                                continue;
                        }
                        else
                        {
                            //If this warning WASN'T sent with a BEt key, create one here - always add a message
                            Key = BackEndToolsErrorHandler.DEFAULT_WARN_REGEX;
                        }

                        // All appended warnings end with a newline except one taken from the last
                        // input line: "WARN a\r\nWARN b\r\ndone" leaves a trailing newline, "WARN
                        // a\r\nWARN b" does not.
                        if (i < Error.Length - 1)
                        {
                            WarningString.AppendLine(string.Format("{0} {1}", _warningMsg, GetResourceString(Key, Error[i])));
                        }
                        else
                        {
                            WarningString.AppendFormat("{0} {1}", _warningMsg, GetResourceString(Key, Error[i]));
                        }
                    }
                }

                return WarningString.ToString();
            }
        }

        /// <summary>
        /// Takes the token after "WARN" and one whitespace character, e.g. "vix_restore" from "WARN
        /// vix_restore (x)", which the ignore list drops, and marks ExceptionType Warning. A line
        /// such as "WARNING: x" does not match, so the whole line becomes the key and, with no
        /// resource of that name, the raw line is shown.
        /// </summary>
        private string GetWarningKey(string message)
        {
            var regEx = new Regex(@"WARN\s(?<content>.\S*)");
            var m = regEx.Match(message);
            if (m.Success)
            {
                ExceptionType = ExceptionTypes.Warning;
                return m.Result("${content}");
            }
            return message ?? string.Empty;
        }

        /// <summary>
        /// Appends one CSV line per entry of the current UI culture's resource set: key, byte sum,
        /// hex hash and text, computed the same way as GetNumericErrorCode and GetHashCode. Append
        /// mode means repeated calls add to any earlier file content.
        /// </summary>
        public void DumpErrorCodes(string filePath)
        {
            var resx = ixleVanExternalsCommonStrings.ResourceManager.GetResourceSet(Thread.CurrentThread.CurrentUICulture, true, true);

            var hasher = SHA1.Create();

            using (var sw = new StreamWriter(filePath, true))
            {

                foreach (DictionaryEntry de in resx)
                {
                    int errorCode = 0;
                    string hashKey = string.Empty;

                    var errorKey = de.Key.ToString();
                    var errorString = de.Value.ToString();

                    byte[] hash = hasher.ComputeHash(Encoding.ASCII.GetBytes(errorKey.ToCharArray()));
                    foreach (var b in hash)
                    {
                        errorCode += b;
                        hashKey += string.Format("{0,2:x2}", b);
                    }

                    var decMsg = string.Format("{0},{1},{2},{3}", errorKey, errorCode, hashKey, errorString);

                    sw.WriteLine(decMsg);
                }
            }
        }

    }
}
