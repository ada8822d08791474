/*
 * Grid row holding a single network name, shown in column position 1.
 */
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    public class NetworkListItem
    {
        [ColumnHeader("Name", 1)]
        public string Name { get; set; }
    }
}
