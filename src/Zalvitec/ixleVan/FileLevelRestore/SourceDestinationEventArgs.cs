/*
 * Event data for one finished restore item: source and destination paths, file or folder type,
 * final status, an optional message and the exception caught during the copy, all fixed at
 * construction.
 */
using System;

namespace Zalvitec.ixleVan.FileLevelRestore
{
	public class SourceDestinationEventArgs : EventArgs
	{
		public enum FLRStatus
		{
			Success = 0,
			Warning = 1,
			Fail = 2
		}
		public string SourceType { get; private set; }
		public string Source { get; private set; }
		public string Destination { get; private set; }
		public FLRStatus Status { get; private set; }
		public string Message { get; private set; }
		public Exception ExceptionDuringCopy { get; private set; }

		public SourceDestinationEventArgs(string source, string destination, string sourceType, FLRStatus status, string message, Exception ex)
		{
			SourceType = sourceType;
			Source = source;
			Destination = destination;
			Status = status;
			Message = message;
			ExceptionDuringCopy = ex;
		}
	}
}
