using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// Inherits CommandException, so its message is trimmed and must not be null; the ordinary
    /// constructors pass straight through.
    /// </summary>
    [Serializable]
    public class MetadataReadCommandException : CommandException
    {
        public MetadataReadCommandException(string message)
            : base(message)
        {
        }

        public MetadataReadCommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public MetadataReadCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
