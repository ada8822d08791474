/*
 * Signals a host in maintenance mode, forwarding the caller's message and an optional inner
 * exception to Exception.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class HostInMaintenanceModeException : System.Exception
    {
        public HostInMaintenanceModeException(string message) : base(message){}

        public HostInMaintenanceModeException(string message, Exception inner) : base(message, inner){}
    }
}
