/*
 * Kinds of catalog match. File and Folder carry display-text keys, while VM (value 2) carries
 * none.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum CatalogMatchTypes
    {
        [ReadableDescription("CatalogMatchTypeFileFriendlyName", "CatalogMatchTypeFileDescription")]
        File,

        [ReadableDescription("CatalogMatchTypeFolderFriendlyName", "CatalogMatchTypeFolderDescription")]
        Folder,
        VM,
    }
}
