/*
 * Wraps failures to unmount a disk, passing the caller's message, an optional inner exception or
 * serialized state straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class DiskUnmountException : Exception
    {
        public DiskUnmountException(string message) : base(message) { }

        public DiskUnmountException(string message, Exception inner) : base(message, inner) { }

        public DiskUnmountException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
