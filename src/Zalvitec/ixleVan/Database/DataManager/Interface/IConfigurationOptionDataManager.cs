/*
 * Saves and reads a ConfigOptionsDTO, which Get fetches without any key, and reads the database
 * version as a System.Version.
 */
using System;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IConfigurationOptionDataManager
    {
        void Save(ConfigOptionsDTO bizDto);

        ConfigOptionsDTO Get();

        Version GetDBVersionNumber();
    }
}
