/*
 * Result of a backup, defaulting to success with an empty message.
 */
namespace Zalvitec.BET.ReturnTypes
{
    public class BackupResults
    {
        public enum StatusType
        {
            Failure,
            Success,
            Canceled,
            /// <summary>
            /// These aliases share the value of Failure or Success. Parsing "Error" gives Failure,
            /// and ToString on such a value may print any of its names.
            /// </summary>
            Fail = Failure,
            Failed = Failure,
            Error = Failure,
            Pass = Success
        }

        public StatusType Status { get; set; }
        public string Message { get; set; }

        public BackupResults()
        {
            Status = StatusType.Success;
            Message = "";
        }
    }
}
