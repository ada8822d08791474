using System.ComponentModel;

namespace Zalvitec.ixleVan.Client.CatalogModule.Components
{
    /// <summary>
    /// The catalog search results the search grid binds to.
    /// </summary>
    public class CatalogBindingList<T> : BindingList<T>
    {
    }

    /// <summary>
    /// The repositories the advanced search grid binds to.
    /// </summary>
    public class AdvancedRepoBindingList<T> : BindingList<T>
    {
    }

    /// <summary>
    /// The VMs the advanced search grid binds to.
    /// </summary>
    public class AdvancedVMBindingList<T> : BindingList<T>
    {
    }
}
