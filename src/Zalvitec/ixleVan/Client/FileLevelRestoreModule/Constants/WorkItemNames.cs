namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants
{
	/// <summary>
	/// names of the work items in the file level restore module
	/// </summary>
	public class WorkItemNames
	{
		/// <summary>
		/// static readonly rather than const, so these cannot be used as attribute arguments,
		/// unlike the topic constants.
		/// </summary>
		public static readonly string FLR_WORK_ITEM = "FLRWorkItem";

		public static readonly string MANIFEST_SELECT_WORK_ITEM = "ManifestSelectWorkItem";
	}
}
