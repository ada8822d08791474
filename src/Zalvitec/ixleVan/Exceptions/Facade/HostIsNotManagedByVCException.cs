/*
 * Signals a host not managed by VC, forwarding the caller's message and an optional inner
 * exception to Exception.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class HostIsNotManagedByVCException : System.Exception
    {
        public HostIsNotManagedByVCException(string message) : base(message){}

        public HostIsNotManagedByVCException(string message, Exception inner) : base(message, inner){}
    }
}
