using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.JobModule.WorkItems
{
    /// <summary>
    /// Options, backup and restore: the general settings the job configuration page reads and saves.
    /// </summary>
    public class BackupRestoreWorkItemController : WorkItemController
    {
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService { get; set; }

        public override void Run()
        {
        }

        public ConfigOptionsGeneralDTO GetGeneralDTO()
        {
            return ConfigOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.General) as ConfigOptionsGeneralDTO;
        }

        public void SaveGeneralData(ConfigOptionsGeneralDTO dto)
        {
            ConfigOptionsService.SaveConfigOptions(dto);
        }
    }
}
