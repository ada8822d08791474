/*
 * Carries the transport types for a failover along with a flag saying whether the VA type is
 * selected.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class TransportFailoverEventArgs : EventArgs
    {
        public List<TransportTypeDTO> TransportTypeDtos { get; set; }

        public bool IsVaTypeSelected { get; set; }
    }
}
