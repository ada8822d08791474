using System;
using System.Runtime.Serialization;

namespace Zalvitec.Vmware.Vim
{
    /// <summary>
    /// Thrown to signal a failed login, with the standard exception constructors.
    /// </summary>
    [Serializable]
    public class LoginFailedException : Exception
    {
        public LoginFailedException() { }
        public LoginFailedException(string message) : base(message) { }
        public LoginFailedException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Needed to rebuild the exception when it is deserialized.
        /// </summary>
        protected LoginFailedException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }
    }

}
