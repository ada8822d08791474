namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces
{
    /// <summary>
    /// The options dialog: the tree of option pages and the workspace that shows the page chosen.
    /// </summary>
    public interface IOptionsView
    {
        /// <summary>The title of the node to select when the dialog opens (NodeNames), or null.</summary>
        string NodeToSelect { get; set; }
    }
}
