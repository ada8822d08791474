using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using VirtualApplianceDTO = Zalvitec.ixleVan.Facade.DTO.VirtualApplianceDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IVirtualApplianceDataManager
    {
        /// <summary>
        /// Saves the specified biz DTO.
        /// </summary>
        /// <param name="bizDTO">The biz DTO.</param>
        void Save(VirtualApplianceDTO bizDTO);

        /// <summary>
        /// Deletes the specified biz DTO.
        /// </summary>
        /// <param name="bizDTO">The biz DTO.</param>
        void Delete(VirtualApplianceDTO bizDTO);

        /// <summary>
        /// Undeletes the specified biz DTO.
        /// </summary>
        /// <param name="bizDTO">The biz DTO.</param>
        void Undelete(VirtualApplianceDTO bizDTO);

        /// <summary>
        /// Gets the virtual appliance by id.
        /// </summary>
        /// <param name="vaId">The id.</param>
        VirtualApplianceDTO GetVirtualApplianceById(Guid vaId);

        /// <summary>
        /// Gets all active virtual appliances.
        /// </summary>
        List<VirtualApplianceDTO> GetAllActiveVirtualAppliances();

        /// <summary>
        /// Gets the ids of all active virtual appliances by host name.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        List<Guid> GetAllActiveVirtualAppliancesByHostName(string hostName);

        /// <summary>
        /// Gets all virtual appliances by host name.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        List<VirtualApplianceDTO> GetAllVirtualAppliancesByHostName(string hostName);
    }
}
