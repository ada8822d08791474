/*
 * A restore job that adds a transport configuration to the base restore job data; neither
 * constructor sets that configuration.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class RestoreJobDTO : RestoreJobBaseDTO
    {
        public RestoreJobDTO()
        {
            
        }
        public RestoreJobDTO(Guid id) : base(id) { }

        public TransportConfigurationDTO TransportConfiguration { get; set; }
    }
}
