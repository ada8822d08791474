/*
 * Signals that the virtual center cannot be reached, forwarding the message and an optional inner
 * exception to UnreachableException.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualCenterUnreachableException : UnreachableException
    {
        public VirtualCenterUnreachableException(string message) : base(message){ }

        public VirtualCenterUnreachableException(string message, Exception inner) : base(message, inner) { }
    }
}
