/*
 * Exception for a failed API task. The message-only constructor inserts the message into the
 * localized APICallFailed format, while the constructor taking an inner exception uses the message
 * unchanged.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Vmware.Exceptions
{
    [Serializable]
    public class TaskFailedException : Exception
    {
        public TaskFailedException(string message) : base(String.Format(ixleVanCommonStrings.APICallFailed, message)) { }

        public TaskFailedException(string message, Exception innerException) : base(message, innerException) { }

        protected TaskFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
