/*
 * Abstract serializable base for restore save points, holding a machine's Guid, its name and its
 * repository.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public abstract class RestoreSavePointBaseDTO
    {
        public Guid MachineUUID { get; set; }

        public string MachineName { get; set; }

        public RepositoryDTO Repository { get; set; }

    }
}
