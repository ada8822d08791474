/*
 * Holds string constants: a local event topic for browsing Windows share files, and the names of
 * the savepoint selection views.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Constants
{
    public class LocalWorkItemEvents
    {
        public const string BrowseWindowsShareFilesEvent = "local://BrowseWindowsShareFiles";
    }

    /// <summary>
    /// Names for the three savepoint selection views.
    /// </summary>
    public class SmartPartNames
    {
        public const string SavepointSelectViewName = "SavepointSelectView";
        public const string SavepointLegacySelectViewName = "SavepointLegacySelectView";
        public const string SavepointManifestSelectViewName = "SavepointManifestSelectView";
    }
}
