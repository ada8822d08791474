/*
 * Contract for turning shell command text into an escaped string.
 */
namespace Zalvitec.Common.FileSystem
{
    public interface IShellEscaper
    {
        string Escape(string shellCommandText);
    }
}
