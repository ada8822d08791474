/*
 * Updates one TransportTypeDTO at a time and lists them all; it declares no insert or delete.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using TransportTypeDTO = Zalvitec.ixleVan.Facade.DTO.TransportTypeDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface ITransportTypeDataManager
    {
        void Update(TransportTypeDTO dto);

        List<TransportTypeDTO> SelectAll();
    }
}
