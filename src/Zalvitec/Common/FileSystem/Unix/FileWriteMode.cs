/*
 * Whether writing a Unix file truncates existing content or not.
 */
namespace Zalvitec.Common.FileSystem.Unix
{
    public enum FileWriteMode
    {
        Truncate,
        NoTruncate
    }
}
