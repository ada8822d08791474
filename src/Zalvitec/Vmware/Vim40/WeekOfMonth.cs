namespace Zalvitec.Vmware.Vim40 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public enum WeekOfMonth {
        
        /// <remarks/>
        first,
        
        /// <remarks/>
        second,
        
        /// <remarks/>
        third,
        
        /// <remarks/>
        fourth,
        
        /// <remarks/>
        last,
    }
}
