/*
 * Reports an invalid snapshot configuration for a virtual machine, filling its name into a
 * localized template that the ESXi variant also uses, with a host, as its inner text.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class SnapshotConfigurationInvalidException : System.Exception
    {
        public SnapshotConfigurationInvalidException(string vm) : base(__BuildMessage(vm))
        {
        }

        public SnapshotConfigurationInvalidException(string vm, System.Exception inner)
            : base(__BuildMessage(vm), inner)
        {
        }

        private static string __BuildMessage(string vm)
        {
            return string.Format(ixleVanCommonStrings.ErrorSnapshotConfigurationInvalid, vm);
        }

        protected SnapshotConfigurationInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }
    }
}
