using Zalvitec.Common.Domain;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    /// <summary>
    /// A repository metadata file (manifest, global manifest) as a business entity: its DTO is the file's content,
    /// written to the repository as XML.
    /// </summary>
    public abstract class MetadataBE<T> : BusinessEntity<T> where T : DTOBase
    {
        protected MetadataBE(T dto) : base(dto)
        {
        }

        /// <summary>
        /// The metadata file's content.
        /// </summary>
        public string ToXml()
        {
            return DTO.ToXml();
        }

        public override string ToString()
        {
            return DTO.ToString();
        }
    }
}
