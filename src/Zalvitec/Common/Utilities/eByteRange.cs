/*
 * Byte size units in ascending order, from bytes up to terabytes.
 */
namespace Zalvitec.Common.Utilities
{
    public enum eByteRange
    {
        Bytes,
        KiloBytes,
        MegaBytes,
        GigaBytes,
        TeraBytes
    }
}
