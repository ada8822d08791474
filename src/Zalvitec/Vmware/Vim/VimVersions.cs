/*
 * Holds the version strings that each wrapper's Version property returns, and the interface
 * through which callers read that string.
 */
namespace Zalvitec.Vmware.Vim
{
    public static class VimVersion
    {
        public const string Version2 = "2.0";
        public const string Version25 = "2.5";
        public const string Version40 = "4.0";
        public const string Version50 = "5.0";
        // Always latest version
        public const string VersionLatest = "X.X";
    }

    public interface IVimVersion
    {
        string Version { get; }
    }
}
