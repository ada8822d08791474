/*
 * Plain exception type for firewall failures, with the usual constructors, including the one used
 * for deserialisation.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Vmware.Exceptions
{
    [Serializable]
    public class FirewallException : Exception
    {
        public FirewallException() { }

        public FirewallException(string message) : base(message){}

        public FirewallException(string message, Exception innerException) : base(message, innerException){}

        protected FirewallException(SerializationInfo info, StreamingContext context) : base(info, context){}
    }
}
