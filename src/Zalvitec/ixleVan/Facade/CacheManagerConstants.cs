namespace Zalvitec.ixleVan.Facade
{
	public class CacheManagerConstants
	{
		/// <summary>
		/// (Default) Manager object Uri
		/// </summary>
		public const string DEFAULT_MANAGER = "//DefaultManagerCache";

        /// <summary>
        /// (JobManager) Manager object Uri
        /// </summary>
        public const string JOB_MANAGER = "//JobManagerCache";

        /// <summary>
        /// (JobTemplate) Manager object Uri
        /// </summary>
        public const string JOBTEMPLATE_MANAGER = "//JobTemplateCache";

        /// <summary>
        /// (JobTemplateSchedulingManager) Manager object Uri
        /// </summary>
        public const string JOBTEMPLATE_SCHEDULING_MANAGER = "//JobTemplateSchedulingManager";

        /// <summary>
        /// (ReportTemplateSchedulingManager) Manager object Uri
        /// </summary>
        public const string REPORT_TEMPLATE_SCHEDULING_MANAGER = "//ReportTemplateSchedulingManager";

        /// <summary>
        /// Manifest temp storage root path as needed by TempDBStorageAttributes
        /// </summary>
        public const string MANIFEST_TEMP_STORAGE = "//ManifestTempDBStorage";

        /// <summary>
        /// Lock descriptor cache Uri, in the same "//Name" form as the manager Uris above.
        /// </summary>
        public const string LOCK_DESCRIPTOR_CACHE = "//LockDescriptorCache";
        /// <summary>
        /// Synchronization manager cache Uri, also in the "//Name" form; each constant here holds a
        /// distinct value.
        /// </summary>
        public const string SYNCHRONIZATION_MANAGER_CACHE = "//SynchronizationManagerCache";
	}
}
