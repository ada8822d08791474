/*
 * Reports a virtual machine in the wrong power state; the message comes from a localized template,
 * and the raw identifier stays in Identifier, which custom serialization writes and reads back
 * under the key Identifier.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualMachineInvalidPowerStateException : Exception
    {
        private string _Identifier;
        public string Identifier
        {
            get { return _Identifier; }
            private set { _Identifier = value; }
        }

        /// <summary>
        /// Static so both public constructors can build the same text inside their base calls.
        /// </summary>
        private static string __BuildMessage(string identifier)
        {
            return string.Format(
                ixleVanCommonStrings.ErrorVirtualMachineInvalidPowerState, identifier);
        }

        public VirtualMachineInvalidPowerStateException(string identifier) : base(__BuildMessage(identifier))
        {
            Identifier = identifier;
        }

        public VirtualMachineInvalidPowerStateException(string name, Exception inner)
            : base(__BuildMessage(name), inner)
        {
            Identifier = name;
        }

        protected VirtualMachineInvalidPowerStateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Identifier = info.GetString("Identifier");
        }

        /// <summary>
        /// Calls the base first so message and inner exception are stored, then adds Identifier for
        /// the protected constructor to read back.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Identifier", this.Identifier);
        }
    }
}
