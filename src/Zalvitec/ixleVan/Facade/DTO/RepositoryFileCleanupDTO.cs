/*
 * Identifies one repository file to clean up by repository ID, relative path and file GUID.
 */
using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class RepositoryFileCleanupDTO : DTOBase
    {
        public RepositoryFileCleanupDTO()
        {
        }

        public RepositoryFileCleanupDTO(Guid id) : base(id)
        {
        }

        public Guid RepositoryId { get; set; }

        public string RelativePath { get; set; }

        public Guid FileGuid { get; set; }

        public override string ToString()
        {
            // Prints only these three values, with no base state.
            return string.Format("RepositoryId:{0}, RelativePath:{1}, FileGuid:{2}", RepositoryId, RelativePath, FileGuid);
        }
    }
}
