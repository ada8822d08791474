/*
 * A success flag with an optional error message, fixed at construction and shared by command
 * results, plus the access-check result built on it.
 */
namespace Zalvitec.BET.ReturnTypes
{
    public abstract class CommandResult
    {
        protected CommandResult(bool success)
        {
            Success = success;
        }

        protected CommandResult(bool success, string errorMessage)
            : this(success)
        {
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Both values are set only by the constructors. ErrorMessage is null when the one-argument
        /// constructor is used.
        /// </summary>
        public bool Success { get; private set; }
        public string ErrorMessage { get; private set; }
    }

    public class AccessCommandResult : CommandResult
    {
        public AccessCommandResult(bool success)
            : base(success)
        {
        }

        /// <summary>
        /// Passing a message alone always produces a failure result.
        /// </summary>
        public AccessCommandResult(string message)
            : base(false, message)
        {
        }
    }
}
