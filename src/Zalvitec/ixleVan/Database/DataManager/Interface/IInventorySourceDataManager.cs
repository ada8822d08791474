/*
 * Saves web-service connections and reads inventory sources back as ConnectionDTO, by Guid, by
 * address string or all together.
 */
namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    using System;
    using System.Collections.Generic;

    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Interfaces;

    public interface IInventorySourceDataManager
    {
        void Save(WebServiceConnectionDTO bizDto);

        /// <summary>
        /// The return is nullable, so callers must handle null as well as every
        /// InventorySourceTypes value.
        /// </summary>
        InventorySourceTypes? GetInventorySourceType(Guid inventorySourceConnectionId);

        ConnectionDTO GetInventorySource(Guid key);

        /// <summary>
        /// Returns a list, so one address may yield several sources or none.
        /// </summary>
        List<ConnectionDTO> GetInventorySource(string address);

        List<ConnectionDTO> GetInventorySources();
    }
}
