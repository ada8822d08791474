/*
 * Describes where a catalog save point lives: a repository location, its environment-variable
 * string, a relative path and a stub file UUID. The constructor sets all four, and they are
 * read-only afterwards.
 */
using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    public class CatalogSavePointInfoDTO
    {
        public CatalogSavePointInfoDTO(string repoLocation, string repoEnvVariables, string relativePath, String stubFileUUID)
        {
            RepoLocation = repoLocation;
            RepoEnvVariables = repoEnvVariables;
            RelativePath = relativePath;
            StubFileUUID = stubFileUUID;
        }

        public string RepoLocation { get; private set; }
    	public string RepoEnvVariables { get; private set; }
        public string RelativePath { get; private set; }
        public String StubFileUUID { get; private set; }
    }
}
