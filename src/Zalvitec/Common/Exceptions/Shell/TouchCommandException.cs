using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The touch command failed.
    /// </summary>
    [Serializable]
    public class TouchCommandException : CommandException
    {
        public TouchCommandException(string message)
            : base(message)
        {
        }

        public TouchCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
