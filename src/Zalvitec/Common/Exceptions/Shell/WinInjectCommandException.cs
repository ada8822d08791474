using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The inject command failed.
    /// </summary>
    [Serializable]
    public class WinInjectCommandException : CommandException
    {
        public WinInjectCommandException(string message)
            : base(message)
        {
        }

        public WinInjectCommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
