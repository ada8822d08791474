namespace ixleVan.API.Services.Mapping
{
    using Zalvitec.Common.DTO;


    /// <summary>
    /// Defines methods that supports Thin serialization
    /// </summary>
    public interface IThinDescriptorMapper
    {
        /// <summary>
        /// Converts a DTOBase type to a thin version type.
        /// </summary>
        /// <typeparam name="T">the type to convert from</typeparam>
        /// <param name="dto">the dto to convert from</param>
        /// <returns>converted dto</returns>
        T FromDTOThin<T>(DTOBase dto)
            where T : class;
        //used to convert dto's to thin descriptors but without converting linked objects.
        //returns descriptor with linked object ids set instead of actual objects
    }
}
