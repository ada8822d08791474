/*
 * Saves address-book entries of type ConfigOptionsAddressBookDTO and reads them back by Guid or as
 * a full list.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IEmailAddressDataManager
    {
        void Save(ConfigOptionsAddressBookDTO bizDto);

        ConfigOptionsAddressBookDTO Get(Guid emailAddressId);

        List<ConfigOptionsAddressBookDTO> GetAll();
    }
}
