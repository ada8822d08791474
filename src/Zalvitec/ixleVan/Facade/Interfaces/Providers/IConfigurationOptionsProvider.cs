using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using System.ComponentModel;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface IConfigurationOptionsProvider
    {
        /// <summary>
        /// Returns the base DTO type for every options type, so callers need the concrete type to
        /// reach type-specific options.
        /// </summary>
        ConfigOptionsBaseDTO GetConfigOptionsDTO(ConfigOptionsTypes type);

        void SaveConfigOptions(ConfigOptionsBaseDTO configOptionsDTO);

        /// <summary>
        /// Takes no argument, so it can only write options the provider already holds, not a DTO
        /// passed in.
        /// </summary>
        void SaveConfigOptionsToDB();

        /// <summary>
        /// Gets the address book configuration.
        /// </summary>
        /// <returns></returns>
        BindingList<ConfigOptionsAddressBookDTO> GetAddressBook();

        /// <summary>
        /// Saves the address book configuration.
        /// </summary>
        /// <param name="addressBookDTOs">The address book DT os.</param>
        void SaveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs);

        /// <summary>
        /// Removes the address book.
        /// </summary>
        /// <param name="addressBookDTOs">The address book DT os.</param>
        void RemoveAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs);

        /// <summary>
        /// Updates the address book.
        /// </summary>
        /// <param name="addressBookDTOs">The address book DT os.</param>
        void UpdateAddressBook(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs);
        void UpdateLinuxFileLevelRestoreCredentials(ConfigOptionsLinuxFLRDTO fileLevelRestoreDTO);

        bool IsLinuxFlrConfigured();

        Version GetDBVersionNumber();

        bool IsCatalogingEnabled();
		/// <summary>
		/// Transport failover is read as a List but written back as an array.
		/// </summary>
		List<TransportTypeDTO> GetTransportFailover();
		void UpdateTransportFailover(TransportTypeDTO[] transportTypes);
    }
}
