/*
 * Shares one settable list of active save points between client components.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.ServiceInterfaces
{
    public interface IActiveSavePointService
    {
        List<SavePointDTO> ActiveSavePoints { get; set; }
    }
}
