/*
 * Implements IActiveSavePointService with one settable list of save points held in the instance;
 * nothing here makes a remote call.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.DTO;

namespace ixleVan.API.Services.RepositoryService
{
    public class RemotedActiveSavePointServiceProxy : IActiveSavePointService
    {
        public List<SavePointDTO> ActiveSavePoints { get; set; }
    }
}
