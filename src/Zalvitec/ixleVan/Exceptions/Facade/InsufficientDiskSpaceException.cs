/*
 * Signals too little disk space, forwarding the caller's message and an optional inner exception
 * to Exception.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class InsufficientDiskSpaceException : System.Exception
    {
        public InsufficientDiskSpaceException(string message) : base(message){}

        public InsufficientDiskSpaceException(string message, Exception inner) : base(message, inner){}
    }
}
