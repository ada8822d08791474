/*
 * Wraps failures to mount a disk, passing the caller's message, an optional inner exception or
 * serialized state straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class DiskMountException: Exception
    {
        public DiskMountException(string message) : base(message) { }

        public DiskMountException(string message, Exception inner) : base(message, inner) { }

        public DiskMountException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
