/*
 * Verification result that may carry the uuid found missing.
 */
using System;

namespace Zalvitec.BET.ReturnTypes
{
    public class VerifyCommandResult : CommandResult
    {
        public VerifyCommandResult(bool success) : base(success)
        {
        }

        public VerifyCommandResult(bool success, Guid missingUUID)
            : this(success)
        {
            MissingUUID = missingUUID;
        }

        public VerifyCommandResult(bool success, string errorMessage)
            : base(success, errorMessage)
        {
        }

        /// <summary>
        /// Guid.Empty unless the constructor taking a missing uuid sets it.
        /// </summary>
        public Guid MissingUUID
        {
            get;
            private set;
        }
    }
}
