using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The SCSI command failed.
    /// </summary>
    [Serializable]
    public class ShellCommandScsiException : CommandException
    {
        public ShellCommandScsiException(string message)
            : base(message)
        {
        }

        public ShellCommandScsiException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
