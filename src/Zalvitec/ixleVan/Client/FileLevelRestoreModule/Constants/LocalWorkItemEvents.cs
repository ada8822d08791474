namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants
{
	/// <summary>
	/// constants representing event topics
	/// </summary>
	public class LocalWorkItemEvents
	{
		/// <summary>
		/// this event fires when a client is to browse a windows share local://BrowseWindowsShare
		/// </summary>
		public const string BrowseWindowsShareEvent = "local://BrowseWindowsShare";

		/// <summary>
		/// this event fires after the client has chosen a file
		/// </summary>
		public const string BrowseWindowsShareFilesEvent = "local://BrowseWindowsShareFiles";

		public const string FileAccessEvent = "local://FileAccessEvent";
	}
}
