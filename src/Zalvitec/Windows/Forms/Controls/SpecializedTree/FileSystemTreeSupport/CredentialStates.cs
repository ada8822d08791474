namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>The outcome of connecting to a network path with credentials.</summary>
    public enum CredentialStates
    {
        Unknown,
        Unprovided,
        Connected,
        Cancelled,
        Failed
    }

    /// <summary>A node that can be connected again with other credentials.</summary>
    public interface IReCredentializable
    {
        CredentialStates CredentialState { get; set; }

        void AddConnection(string userName, string password);
    }
}
