using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using ixleVan.API.Types.Storage;


namespace ixleVan.API.Services.Mapping
{
    /// <summary>
    /// Maps a <see cref="Zalvitec.ixleVan.Facade.Repositories.FTPRepositoryDTO"/>
    /// to <see cref="ixleVan.API.Types.Storage.FtpRepository"/>
    /// </summary>
    public class FtpRepositoryDTOMapper : RepositoryDTOMapper
    {
        /// <summary>
        /// Converts <param name="dto"/> into <typeparamref name="T"/>
        /// </summary>
        /// <param name="dto">A non null instance of <see cref="Zalvitec.ixleVan.Facade.Repositories.BaseRepositoryDTO"/></param>
        /// <param name="thin">Whether or not to return the complete object</param>
        /// <typeparam name="T">The <see cref="ixleVan.API.Services.Mapping.Mapper"/> type</typeparam>
        /// <returns>
        /// A new instance of <typeparamref name="T"/> where T is <see cref="ixleVan.API.Types.Storage.FtpRepository"/>
        /// </returns>
        /// <exception cref="ArgumentException">If the passed in dto is not a <see cref="Zalvitec.ixleVan.Facade.Repositories.FTPRepositoryDTO"/> or 
        /// the return type is not <see cref="ixleVan.API.Types.Storage.FtpRepository"/></exception>
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            // Checked before the base call so a non-FTP repository DTO, or a null dto, is rejected
            // instead of being mapped as a generic repository.
            if (!(dto is FTPRepositoryDTO))
                throw new ArgumentException("Can only convert types of FTPRepositoryDTO to FtpRepository");

            // The base mapper fills the shared repository fields; only FTP-specific fields are
            // added here.
            FtpRepository desc = base.FromDTO<FtpRepository>(dto, thin);
            FTPRepositoryDTO foreignDTO = dto as FTPRepositoryDTO;

            desc.Port = foreignDTO.Port;
            desc.Timeout = foreignDTO.Timeout;
            // Set after the base call so FTP overrides any repository type the base may have
            // assigned.
            desc.RepositoryType = RepositoryType.FTP;

            return (desc as T);
        }
    }
}
