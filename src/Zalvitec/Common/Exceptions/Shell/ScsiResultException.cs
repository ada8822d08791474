using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    /// <summary>
    /// The SCSI command returned an error.
    /// </summary>
    [Serializable]
    public class ScsiResultException : CommandException
    {
        public ScsiResultException(string message)
            : base(message)
        {
        }

        public ScsiResultException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
