/*
 * Two exception types that carry only a message, VssException and VssCantSnapshotException, each
 * deriving directly from Exception.
 */
using System;

namespace Zalvitec.BET.Exceptions
{
    public class VssException : Exception
    {
        public VssException(string message)
            : base(message)
        { }
    }

    public class VssCantSnapshotException : Exception
    {
        public VssCantSnapshotException(string message)
            : base(message)
        { }
    }
}
