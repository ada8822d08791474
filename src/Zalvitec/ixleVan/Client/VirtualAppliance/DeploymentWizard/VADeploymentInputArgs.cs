/*
 * Input arguments that carry the deployment DTO and the add or edit mode into the wizard's views
 * and presenters.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    public class VADeploymentInputArgs : AddEditInputArgs<VADeploymentDTO>
    {
        public VADeploymentInputArgs(VADeploymentDTO dto, AddEditMode mode)
            : base(dto, mode)
        {
        }

        /// <summary>
        /// Extra flag set by callers next to the DTO and mode.
        /// </summary>
        public bool VASupportsLargeMemory { get; set; }
    }
}
