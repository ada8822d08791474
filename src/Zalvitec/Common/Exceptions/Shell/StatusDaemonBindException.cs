using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The status daemon could not bind its port.
    /// </summary>
    [Serializable]
    public class StatusDaemonBindException : CommandException
    {
        public StatusDaemonBindException(string message)
            : base(message)
        {
        }

        public StatusDaemonBindException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
