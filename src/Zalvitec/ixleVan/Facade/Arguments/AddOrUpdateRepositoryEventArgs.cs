/*
 * Carries a progress or result message for a repository add-or-update operation, keyed by a GUID,
 * with a flag that marks the final message.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class AddOrUpdateRepositoryEventArgs : IdentifierEventArgs
    {
        public AddOrUpdateRepositoryEventArgs(Guid id, string msg, bool completionMessage)
            : base(id)
        {
            Message = msg;
            CompletionMessage = completionMessage;
        }

        public string Message { get; set; }

        public bool CompletionMessage { get; set; }
    }
}
