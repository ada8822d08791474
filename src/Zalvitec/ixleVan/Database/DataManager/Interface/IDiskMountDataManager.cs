/*
 * Stores disk mount records one at a time or as a list, and fetches them by Guid, by device
 * command parameter, or all at once.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using DiskMountDTO = Zalvitec.ixleVan.Facade.DTO.DiskMountDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IDiskMountDataManager
    {
        void Save(DiskMountDTO bizDto);

        void Save(List<DiskMountDTO> bizDto);

        DiskMountDTO Get(Guid diskMountId);

        /// <summary>
        /// Overload resolution picks this form for a string argument and the id lookup for a Guid.
        /// </summary>
        DiskMountDTO Get(string deviceCommandParameter);

        List<DiskMountDTO> GetAll();
    }
}
