/*
 * Bit-type values numbered 0 through 5 in order; None is pinned at 3.
 */
namespace Zalvitec.Common.Types
{
    public enum BitTypes
    {
        i386,
        x86_64,
        Unknown,
        None = 3,
        PEBit = 4,
        REBit = 5
    }
}
