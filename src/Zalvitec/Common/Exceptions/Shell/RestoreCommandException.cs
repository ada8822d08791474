using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The restore command failed.
    /// </summary>
    [Serializable]
    public class RestoreCommandException : CommandException
    {
        public RestoreCommandException(string message)
            : base(message)
        {
        }

        public RestoreCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
