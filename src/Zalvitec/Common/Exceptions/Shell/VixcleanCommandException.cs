using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The vixclean command failed.
    /// </summary>
    [Serializable]
    public class VixcleanCommandException : CommandException
    {
        public VixcleanCommandException(string message)
            : base(message)
        {
        }

        public VixcleanCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
