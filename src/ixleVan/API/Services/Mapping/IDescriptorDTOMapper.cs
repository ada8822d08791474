namespace ixleVan.API.Services.Mapping
{
    using Zalvitec.Common.DTO;


    /// <summary>
    /// An internal interface detailing the methods required
    /// for mapping between Descriptor and DTO objects.
    /// </summary>
    public interface IDescriptorDTOMapper
    {
        /// <summary>
        /// Converts from to Descriptor to DTO.
        /// </summary>
        /// <typeparam name="T">the type to convert to</typeparam>
        /// <param name="descriptor">the object to convert from</param>
        /// <returns>converted object</returns>
        T ToDTO<T>(object descriptor)
            where T : DTOBase;


        /// <summary>
        /// Converts DTO to OType.
        /// </summary>
        /// <typeparam name="T">the type to convert from</typeparam>
        /// <param name="dto">the dto to convert from</param>
        /// <returns>converted object</returns>
        T FromDTO<T>(DTOBase dto, bool thin)
            where T : class;

    }
}
