/*
 * Holds string constants that name lock properties: values and their limits, counts, retry
 * settings and host connection. Each constant's text matches its name, except COUNT, which is
 * lower-case.
 */
namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal static class LockUtils
	{
		public const string RESET_VALUE = "ResetValue";
		public const string MAX_VALUE = "MaxValue";
		public const string VALUE = "Value";
		public const string MAX_COUNT = "MaxCount";
		public const string COUNT = "count";
		public const string MAX_RETRIES = "MaxRetries";
		public const string RETRY_WAIT_PERIOD = "RetryWaitPeriod";
		public const string HOST_CONNECTION = "HostConnection";
		public const string HAS_HOST_CONNECTION = "HasHostConnection";
	}
}
