using System;

namespace Zalvitec.Common
{
    /// <summary>
    /// The machine UUID as the BIOS (and vCenter) writes it: WMI gives the first three fields byte-swapped.
    /// </summary>
    public static class GuidExtensions
    {
        public static Guid ConvertToAddmFormat(this Guid uuid)
        {
            byte[] bytes = uuid.ToByteArray();
            Array.Reverse(bytes, 0, 4);
            Array.Reverse(bytes, 4, 2);
            Array.Reverse(bytes, 6, 2);
            return new Guid(bytes);
        }
    }
}
