/*
 * General exception for host licensing validation failures, with the four standard constructors
 * that forward an optional message, inner exception or serialized state to Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class HostLicensingValidationException : Exception
    {
        public HostLicensingValidationException()
        {
        }

        public HostLicensingValidationException(string message) : base(message)
        {
        }

        public HostLicensingValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public HostLicensingValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
