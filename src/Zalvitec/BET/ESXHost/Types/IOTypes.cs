/*
 * Enumerates five I/O type names, numbered implicitly from zero: sftp is 0, phys is 4.
 */
namespace Zalvitec.BET.ESXHost.Types
{
    public enum IOTypes
    {
        sftp,
        cifs,
        ftp,
        osftp,
        phys,
    }
}
