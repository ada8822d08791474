using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    /// <summary>
    /// Holds the save points selected in the save point views.
    /// </summary>
    public class ActiveSavePointService : IActiveSavePointService
    {
        private List<SavePointDTO> _activeSavePoints = new List<SavePointDTO>();

        public List<SavePointDTO> ActiveSavePoints
        {
            get { return _activeSavePoints; }
            set { _activeSavePoints = value ?? new List<SavePointDTO>(); }
        }
    }
}
