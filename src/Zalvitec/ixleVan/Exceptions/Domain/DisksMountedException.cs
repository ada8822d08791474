/*
 * Signals that disks are mounted, taking either a ready message or the vm and va names, which fill
 * the localized DisksMountedOnVa text in that order.
 */
using System;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class DisksMountedException : System.Exception
    {
        public DisksMountedException(string message) : base(message) { }

        public DisksMountedException(string vm, string va)
            : base(
                string.Format(ixleVanCommonStrings.DisksMountedOnVa, vm, va))
        { }

    }
}
