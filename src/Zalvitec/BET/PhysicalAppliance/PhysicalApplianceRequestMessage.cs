/*
 * Base class for appliance request messages, holding a name, a transaction Guid and a request
 * type. Because Name and CommandType are JsonIgnore, GetJsonMessage emits messageType,
 * transactionGuid and any public properties a subclass adds. GetMessage returns null unless a
 * subclass overrides it.
 */
using System;
using Newtonsoft.Json;
using Zalvitec.BET;

namespace Zalvitec.BET.PhysicalAppliance
{
    public abstract class PhysicalApplianceRequestMessage
    {
        protected string _name;
        protected Guid TransactionGuid;
        protected PAConstants.PhysicalApplianceMessageDefs.RequestMessageType _commandType;

        public PhysicalApplianceRequestMessage() {
        }

        public PhysicalApplianceRequestMessage(string name) {
            this.Name = name;
        }

        [JsonIgnore]
        public string Name
        {
            get { return _name; }
            set { _name = value;}
        }

        public virtual PAConstants.PhysicalApplianceMessageDefs.RequestMessageType messageType {
            get { return _commandType; }
            set { _commandType = value; }
        }

        public virtual Guid transactionGuid {
            get {return TransactionGuid;}
            set {TransactionGuid = value;}
        }

        [JsonIgnore]
        public Int32 CommandType
        {
            // Read-only numeric view of the same field that messageType sets.
            get { return (Int32)_commandType; }
        }


        public virtual string GetMessage() {
            return null;
        }

        public virtual string GetJsonMessage()
        {
            // SerializeObject uses the runtime type, so properties declared in subclasses are
            // included.
            return JsonConvert.SerializeObject(this);
        }



    }
}
