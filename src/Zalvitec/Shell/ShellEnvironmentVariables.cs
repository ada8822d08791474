using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using Zalvitec.Common.Utilities;
using Zalvitec.Common.FileSystem.Unix;

namespace Zalvitec.Shell
{
    /// <summary>
    /// Defines a dictionary structure for storing environment settings for a shell command. They are delimited by either a space
    /// or the environment SETENV command, depending on which flavor of Unix being called (BSD, Linux, Solaris) we're dealing with.
    /// </summary>
    [Serializable]
    public class ShellEnvironmentVariables : Dictionary<String, SecureString>
    {
        private const String UNIX_STRING_TEMPLATE = "{0}={1} ";

        /// <summary>
        /// Create a default set of environment variables.
        /// </summary>
        public ShellEnvironmentVariables()
            : base() { }

        /// <summary>
        /// Invokes deserialization of a previously serialized set of environment variables.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ShellEnvironmentVariables(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Convert a series of environment variables to a Unix proper string delimited by SETENV.
        /// Also wraps the returned environment string values
        /// </summary>
        /// <returns></returns>
        public string ToUnixString(bool useQuotes)
        {
            string ret = string.Empty;
            UnixShellCommandEscaper escaper = new UnixShellCommandEscaper();
            foreach (string key in this.Keys)
            {
                string value;
                if (useQuotes)
                {
                    value = escaper.Escape(this[key].DecryptSecureString(), key.ToUpper().Contains("PASSWORD"));
                }
                else
                {
                    value = this[key].DecryptSecureString();
                }
                ret += String.Format(UNIX_STRING_TEMPLATE, key, value);
            }
            return ret;
        }

        /// <summary>
        /// Convert a series of environment variables to a proper string delimited by ','.
        /// </summary>
        /// <returns></returns>
        public string ToPhysicalApplianceString()
        {
            int i = 0;
            int count = this.Keys.Count;
            StringBuilder ret = new StringBuilder();
            ret.Append("{");
            foreach (string key in this.Keys)
            {
                string value = this[key].DecryptSecureString();
                ret.AppendFormat("{0}={1}", key, value);
                if (i < count - 1)
                {
                    ret.Append(",");
                }
                i++;
            }
            ret.Append("}");

            return ret.ToString();
        }

        /// <summary>
        /// Add a set of variables to the environment.
        /// </summary>
        /// <param name="variables"></param>
        public void AddRange(ShellEnvironmentVariables variables)
        {
            foreach (KeyValuePair<string, SecureString> kvp in variables)
            {
                if (this.ContainsKey(kvp.Key.ToLower()))
                {
                    this[kvp.Key.ToLower()] = kvp.Value;
                }
                else
                {
                    this.Add(kvp.Key.ToLower(), kvp.Value);
                }
            }
        }

        /// <summary>
        /// Add a set of variables to the environment.
        /// </summary>
        /// <param name="variables"></param>
        public void AddRange(Dictionary<string, string> variables)
        {
            foreach (KeyValuePair<string, string> kvp in variables)
            {
                if (this.ContainsKey(kvp.Key.ToLower()))
                {
                    this[kvp.Key.ToLower()] = kvp.Value.CreateReadOnlySecureString();
                }
                else
                {
                    this.Add(kvp.Key.ToLower(), kvp.Value.CreateReadOnlySecureString());
                }
            }
        }

        /// <summary>
        /// Overridden base method to ensure we just override values with the same key.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public new void Add(string key, SecureString value)
        {
            if (this.ContainsKey(key.ToLower()) || this.ContainsKey(key.ToUpper()))
            {
                this[this.ContainsKey(key.ToLower()) ? key.ToLower() : key.ToUpper()] = value;
            }
            else
            {
                if (key.ToUpper().Equals("LD_LIBRARY_PATH"))
                {
                    base.Add(key.ToUpper(), value);
                }
                else
                {
                    base.Add(key.ToLower(), value);
                }
            }
        }
    }
}
