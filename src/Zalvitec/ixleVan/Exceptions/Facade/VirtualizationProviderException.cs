/*
 * Wraps virtualization provider failures, forwarding the caller's message and an optional inner
 * exception to Exception.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualizationProviderException : Exception
    {
        public VirtualizationProviderException(string message) : base(message) { }

        public VirtualizationProviderException(string message, Exception inner) : base(message, inner) { }
    }
}
