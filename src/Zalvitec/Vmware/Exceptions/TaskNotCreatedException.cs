/*
 * Exception for a task that could not be created. The message-only constructor inserts the message
 * into the localized TaskFiledToBeCreated format, while the one taking an inner exception keeps
 * the message as given.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Vmware.Exceptions
{
    [Serializable]
    public class TaskNotCreatedException : Exception
    {
        public TaskNotCreatedException(string message) : base(String.Format(ixleVanCommonStrings.TaskFiledToBeCreated, message)) { }

        public TaskNotCreatedException(string message, Exception innerException) : base(message, innerException) { }

        protected TaskNotCreatedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
