/*
 * Shares the active job template and a second slot for its original; any holder can set either.
 */
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.ServiceInterfaces
{
    public interface IActiveJobTemplateService
    {
        JobTemplateDTO ActiveOriginalJobTemplateDTO { get; set; }

        JobTemplateDTO ActiveJobTemplateDTO { get; set; }
    }
}
