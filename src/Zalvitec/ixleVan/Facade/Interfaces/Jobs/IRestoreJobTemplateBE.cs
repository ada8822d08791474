/*
 * Defines a restore job template with settable transport configuration, the set of save points to
 * restore and restore flags, together with everything IRepositoryCapable requires.
 */
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IRestoreJobTemplateBE : IJobTemplateBE<RestoreJobTemplateBaseDTO>, IRepositoryCapable
    {
		TransportConfigurationDTO TransportConfiguration { get; set; }

        RestoreSavePointSetDTO SavePoints { get; set; }

        RestoreFlagTypes Flags { get; set; }
    }
}
