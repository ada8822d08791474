/*
 * Reports a missing required file, prefixing the file to the message and keeping it in the File
 * property, which custom serialization writes and reads under the key File.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class RequiredFileMissingException : Exception
    {
        private string _file;

        public RequiredFileMissingException(string message, string file) : base(BuildMessage(message, file))
        {
            this._file = file;
        }
        public RequiredFileMissingException(string message, string file, Exception inner) : base(BuildMessage(message, file), inner)
        {
            this._file = file;
        }

        /// <summary>
        /// Leaves File null and uses the message exactly as given.
        /// </summary>
        public RequiredFileMissingException(string message) : base(message)
        {            
        }

        public string File
        {
            get { return _file; }
            private set { _file = value; }
        }

        /// <summary>
        /// Example: message 'not found' and file 'a.vmx' give 'a.vmx: not found'.
        /// </summary>
        private static string BuildMessage(string message, string file)
        {
            return string.Format("{0}: {1}", file, message);
        }

        protected RequiredFileMissingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.File = info.GetString("File");
        }

        /// <summary>
        /// Writes the base state first, then File, which is null after the message-only
        /// constructor; the protected constructor reads it back by the same key.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("File", this._file);
        }
    }

}
