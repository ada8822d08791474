using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// Inherits CommandException, so its message is trimmed and must not be null; the ordinary
    /// constructors pass straight through.
    /// </summary>
    [Serializable]
    public class MetadataWriteCommandException : CommandException
    {
        public MetadataWriteCommandException(string message)
            : base(message)
        {
        }

        public MetadataWriteCommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public MetadataWriteCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
