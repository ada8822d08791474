/*
 * Result of a catalog command: status, message, output file and partition.
 */
namespace Zalvitec.BET.ReturnTypes
{
    public class CatalogCommandResult
    {
        public enum StatusType
        {
            Failure,
            Success,
            Unknown
        }

        public StatusType Status { get; set; }
        public string Message { get; set; }
        public string OutputFile { get; set; }
        public int Partition { get; set; }

        /// <summary>
        /// Status starts as Success even though Failure is the enum's zero value. Message and
        /// OutputFile stay null and Partition stays 0.
        /// </summary>
        public CatalogCommandResult()
        {
            Status = StatusType.Success;
        }
    }
}
