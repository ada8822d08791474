/*
 * Signals a detected storage vMotion with a fixed localized message; string.Format without
 * arguments still parses its braces.
 */
using System;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    public class StorageVmotionedException : System.Exception
    {
        public StorageVmotionedException() : base(string.Format(ixleVanCommonStrings.StorageVMotionDetected)) { }
    }
}
