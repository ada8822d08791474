/*
 * Holds the name constant for the manifest selection smart part.
 */
namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants
{
    public class SmartPartNames
    {
        public const string MANIFEST_SELECT_VIEW = "ManifestSelectView";
    }
}
