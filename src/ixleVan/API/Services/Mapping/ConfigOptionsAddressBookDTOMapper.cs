/*
 * Copies a name and an email address from a ConfigOptionsAddressBookDTO into a
 * ConfigOptionsAddressBook.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.Common;

namespace ixleVan.API.Services.Mapping
{
    public class ConfigOptionsAddressBookDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {
            ConfigOptionsAddressBookDTO foreignDTO = dto as ConfigOptionsAddressBookDTO;
            ConfigOptionsAddressBook desc = GetReturnObject<T>() as ConfigOptionsAddressBook;

            // Wrong input gives ArgumentException; a T that yields no ConfigOptionsAddressBook
            // gives InvalidOperationException. The instance is created before either check runs.
            if (foreignDTO == null)
                throw new ArgumentException("Can only convert from ConfigOptionsAddressBookDTO.");
            if (desc == null)
                throw new InvalidOperationException("Unable to create an instance of type ConfigOptionsAddressBook.");

            desc.Name = foreignDTO.Name;
            desc.Email = foreignDTO.Email;

            return (desc as T);
        }
    }
}
