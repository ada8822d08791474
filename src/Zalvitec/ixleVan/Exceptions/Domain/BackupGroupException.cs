/*
 * Base exception for backup group errors, offering the four standard exception constructors that
 * pass a message, an inner exception or serialized state straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    public class BackupGroupException : Exception
    {
        public BackupGroupException(){ }
        public BackupGroupException(string message) : base(message) { }
        public BackupGroupException(string message, Exception innerException) : base(message, innerException) { }
        public BackupGroupException(SerializationInfo info, StreamingContext context):base(info, context) { }
    }
}
