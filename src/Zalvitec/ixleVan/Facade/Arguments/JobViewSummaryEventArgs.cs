/*
 * Carries a job view summary DTO through a settable property.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class JobViewSummaryEventArgs : EventArgs
    {
        public JobViewSummaryDTO JobViewSummaryDTO { get; set; }
    }
}
