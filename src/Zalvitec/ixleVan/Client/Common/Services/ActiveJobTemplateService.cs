using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    /// <summary>
    /// Holds the job template being worked on (and its unchanged original) for the views that share it.
    /// </summary>
    public class ActiveJobTemplateService : IActiveJobTemplateService
    {
        public JobTemplateDTO ActiveOriginalJobTemplateDTO { get; set; }

        public JobTemplateDTO ActiveJobTemplateDTO { get; set; }
    }
}
