/*
 * A serializable Exception subtype with the standard four constructors and no added members. It
 * lets callers catch this category of error separately from other exceptions.
 */
using System;

namespace Zalvitec.Common.Exceptions
{
    [Serializable]
    public class DeveloperException : Exception
    {
        #region Constructors

        public DeveloperException() : base() { }
        public DeveloperException(string message) : base(message) { }
        public DeveloperException(string message, Exception innerException) : base(message, innerException) { }
        public DeveloperException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion
    }
}
