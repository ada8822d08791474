/*
 * A SmartInspect file protocol named "encfile" that writes to log.esil by default and wraps the
 * stream the base protocol passes to GetStream in a BlackBoxStream.
 */
using System.IO;
using Gurock.SmartInspect;

namespace Zalvitec.Logging
{
    class EncryptedFileProtocol : FileProtocol
    {
        /// <summary>
        /// Name returns this constant, so it is the identifier this protocol is known by.
        /// </summary>
        public const string PROTOCOL_NAME = "encfile";
        private const string DEFAULT_EXTENSION = ".esil";
        private const string DEFAULT_FILENAME = "log.esil";

        protected override string DefaultFileName
        {
            get { return DEFAULT_FILENAME; }
        }

        protected override string Name
        {
            get { return PROTOCOL_NAME; }
        }

        protected override System.IO.Stream GetStream(System.IO.Stream stream)
        {
            return new BlackBoxStream(stream);
        }
    }
}
