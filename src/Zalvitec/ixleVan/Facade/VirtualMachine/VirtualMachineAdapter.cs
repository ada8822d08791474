/*
 * Serializable description of one VM network adapter, using lower-camel-case property names plus
 * two public fields, Label and Name.
 */
using System;

namespace Zalvitec.ixleVan.Facade.VirtualMachine
{
    [Serializable]
    public class VirtualMachineAdapter
    {
        /// <remarks/>
        public string addressType
        {
            get { return addressTypeField; }
            set { addressTypeField = value; }
        }

        /// <remarks/>
        public string macAddress
        {
            get { return macAddressField; }
            set { macAddressField = value; }
        }

        /// <remarks/>
        public int key { get; set; }

        /// <remarks/>
        public bool wakeOnLanEnabled
        {
            get { return wakeOnLanEnabledField; }
            set { wakeOnLanEnabledField = value; }
        }
                
        /// <remarks/>
        public bool wakeOnLanEnabledSpecified
        {
            get { return wakeOnLanEnabledFieldSpecified; }
            set { wakeOnLanEnabledFieldSpecified = value; }
        }
        
        #region Fields
        private string addressTypeField;
        private string macAddressField;        
        private bool wakeOnLanEnabledField;
        private bool wakeOnLanEnabledFieldSpecified;

        #endregion
        public string Label;
        public string Name;
    }

}
