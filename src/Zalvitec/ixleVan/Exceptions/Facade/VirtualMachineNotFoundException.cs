/*
 * Reports a virtual machine that could not be found, choosing between two localized messages by
 * whether an inventory is given, and keeping identifier and inventory as properties that custom
 * serialization round-trips.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class VirtualMachineNotFoundException : System.Exception
    {
        private string _Identifier;
        private string _Inventory;
        public string Identifier
        {
            get { return _Identifier; }
            private set { _Identifier = value; }
        }
        public string Inventory
        {
            get { return _Inventory; }
            private set { _Inventory = value; }
        }


        /// <summary>
        /// A null or empty inventory selects the unknown-host template, which gets only the
        /// identifier; otherwise both values fill the second template. Example: ('vm-1', null) and
        /// ('vm-1', '') give the same message, while ('vm-1', 'esx01') names both.
        /// </summary>
        private static string __BuildMessage(string identifier, string inventory)
        {
            if (string.IsNullOrEmpty(inventory))
            {
                return string.Format(ixleVanCommonStrings.ErrorVirtualMachineNotFoundUnknownHost,
                    identifier);
            }
            return string.Format(
                ixleVanCommonStrings.ErrorVirtualMachineNotFound, identifier, inventory);
        }

        public VirtualMachineNotFoundException(string identifier, string inventory) : base(__BuildMessage(identifier, inventory))
        {
            this.Identifier = identifier;
            this.Inventory = inventory;
        }

        public VirtualMachineNotFoundException(string name, string inventory, Exception inner)
            : base(__BuildMessage(name, inventory), inner)
        {
            this.Identifier = name;
            this.Inventory = inventory;
        }

        /// <summary>
        /// Reads both keys written by GetObjectData; each must be present in the serialized data.
        /// </summary>
        protected VirtualMachineNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Identifier = info.GetString("Identifier");
            Inventory = info.GetString("Inventory");
        }

        /// <summary>
        /// Adds both properties after the base state under the keys the protected constructor
        /// reads, so renaming a key on one side breaks the round trip.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Identifier", this.Identifier);
            info.AddValue("Inventory", this.Inventory);
        }
    }
}
