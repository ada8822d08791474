// Stands in for VMware's VDDK (VixDiskLib) .NET wrapper: the open flags the callers pass as an int to the VDDK target device.
namespace VixDiskLib
{
    public static class API
    {
        public static class OpenFlags
        {
            public const int VIXDISKLIB_FLAG_OPEN_UNBUFFERED = 1;
            public const int VIXDISKLIB_FLAG_OPEN_SINGLE_LINK = 2;
            public const int VIXDISKLIB_FLAG_OPEN_READ_ONLY = 4;
        }
    }
}
