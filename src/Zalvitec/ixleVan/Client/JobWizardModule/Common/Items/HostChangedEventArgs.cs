/*
 * Event arguments that carry the host system node a host change refers to.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Items
{
    public class HostChangedEventArgs : EventArgs
    {
        private readonly HostSystemNodeDTO _hostSystemNodeDTO;

        public HostChangedEventArgs(HostSystemNodeDTO hostSystemNodeDTO)
        {
            _hostSystemNodeDTO = hostSystemNodeDTO;
        }

        public HostSystemNodeDTO HostSystemNodeDTO
        {
            get { return _hostSystemNodeDTO; }
        }
    }
}
