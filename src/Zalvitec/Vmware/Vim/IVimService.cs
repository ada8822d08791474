namespace Zalvitec.Vmware.Vim
{
    /// <summary>A versioned VimService proxy (VimService20 ... VimService50).</summary>
    public interface IVimService : IVimVersion
    {
    }

    /// <summary>A versioned ServiceContent (ServiceContent20 ... ServiceContent50).</summary>
    public interface IVimServiceContent : IVimVersion
    {
    }
}
