// The virtual appliance options page's list (missing in the first commit): the grid's binding list of configured appliances.
using System.ComponentModel;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.Presenters
{
    internal class VAConfigurationBindingList<T> : BindingList<T>
    {
    }
}
