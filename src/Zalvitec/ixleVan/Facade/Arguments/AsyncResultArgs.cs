/*
 * Reports the state of an asynchronous validation or save operation back to a client. The direct
 * constructors take the client GUID, which becomes both the inherited ID and ClientId, and each
 * instance gets a new message GUID. The related-result constructors instead copy the client and
 * message GUIDs from an earlier result, so follow-up reports share that result's message identity.
 * Every field is read-only after construction.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class AsyncResultArgs : IdentifierEventArgs
    {
        private readonly string _message = string.Empty;
        /// <summary>
        /// The chained related-result constructor overwrites this with the related result's ID;
        /// otherwise each instance gets a fresh value when it is built.
        /// </summary>
        private readonly Guid _messageId = Guid.NewGuid();
        private readonly ResultStates _state;
        private readonly Exception _resultException;
        private readonly Guid _clientId = Guid.Empty;
        private readonly OperationType _operation;

        public AsyncResultArgs(Guid sendTo, ResultStates state, OperationType operation)
            : this(sendTo, state, operation, string.Empty)
        {
        }

        public AsyncResultArgs(Guid sendTo, ResultStates state, OperationType operation, string message)
            : this(sendTo, state, operation, message, null)
        {
        }

        public AsyncResultArgs(Guid sendTo, ResultStates state, OperationType operation, string message, Exception exception)
            : base(sendTo)
        {
            _clientId = sendTo;
            _state = state;
            _resultException = exception;
            _message = message;
            _operation = operation;
        }

        /// <summary>
        /// Passes null for the message, so ResultMessage is null here, while the three-argument
        /// direct constructor passes string.Empty.
        /// </summary>
        public AsyncResultArgs(ResultStates state, OperationType operation, AsyncResultArgs relatedResult)
            : this(state, operation, null, null, relatedResult)
        {
        }

        public AsyncResultArgs(ResultStates state, OperationType operation, string message, AsyncResultArgs relatedResult)
            : this(state, operation, message, null, relatedResult)
        {
        }

        /// <summary>
        /// relatedResult must not be null: its ClientId is read in the base call, so a null
        /// argument throws NullReferenceException before the body runs.
        /// </summary>
        public AsyncResultArgs(ResultStates state, OperationType operation, string message, Exception exception, AsyncResultArgs relatedResult)
            : base(relatedResult.ClientId)
        {
            _clientId = relatedResult.ClientId;
            _state = state;
            _resultException = exception;
            _message = message;
            _messageId = relatedResult.ResultMessageId;
            _operation = operation;
        }

        public ResultStates ResultState
        {
            get { return _state; }
        }

        public Exception ResultException
        {
            get { return _resultException; }
        }

        public string ResultMessage
        {
            get { return _message; }
        }

        public Guid ResultMessageId
        {
            get { return _messageId; }
        }

        public Guid ClientId
        {
            get { return _clientId; }
        }

        public OperationType Operation
        {
            get { return _operation; }
        }

        public enum OperationType
        {
            Validation = 1,
            Save = 2
        }

        /// <summary>
        /// Each value is a distinct bit, so values can be combined; for example Completed | Message
        /// gives 0x6. Success is an alias with the same value as Completed.
        /// </summary>
        [Flags]
        public enum ResultStates
        {
            Failed = 0x1,
            Completed = 0x2,
            Message = 0x4,
            Running = 0x8,
            Exception = 0x10,
            Success = Completed,
            Connecting = 0x20
        }
    }
}
