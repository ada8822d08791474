namespace ixleVan.API.PowerShell.vAPIService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFlagInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineFlagInfo : DynamicData {
        
        private bool disableAccelerationFieldField;
        
        private bool disableAccelerationFieldSpecifiedField;
        
        private bool enableLoggingFieldField;
        
        private bool enableLoggingFieldSpecifiedField;
        
        private string htSharingFieldField;
        
        private bool runWithDebugInfoFieldField;
        
        private bool runWithDebugInfoFieldSpecifiedField;
        
        private bool useToeFieldField;
        
        private bool useToeFieldSpecifiedField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool disableAccelerationField {
            get {
                return this.disableAccelerationFieldField;
            }
            set {
                if ((this.disableAccelerationFieldField.Equals(value) != true)) {
                    this.disableAccelerationFieldField = value;
                    this.RaisePropertyChanged("disableAccelerationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool disableAccelerationFieldSpecified {
            get {
                return this.disableAccelerationFieldSpecifiedField;
            }
            set {
                if ((this.disableAccelerationFieldSpecifiedField.Equals(value) != true)) {
                    this.disableAccelerationFieldSpecifiedField = value;
                    this.RaisePropertyChanged("disableAccelerationFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enableLoggingField {
            get {
                return this.enableLoggingFieldField;
            }
            set {
                if ((this.enableLoggingFieldField.Equals(value) != true)) {
                    this.enableLoggingFieldField = value;
                    this.RaisePropertyChanged("enableLoggingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enableLoggingFieldSpecified {
            get {
                return this.enableLoggingFieldSpecifiedField;
            }
            set {
                if ((this.enableLoggingFieldSpecifiedField.Equals(value) != true)) {
                    this.enableLoggingFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enableLoggingFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string htSharingField {
            get {
                return this.htSharingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.htSharingFieldField, value) != true)) {
                    this.htSharingFieldField = value;
                    this.RaisePropertyChanged("htSharingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool runWithDebugInfoField {
            get {
                return this.runWithDebugInfoFieldField;
            }
            set {
                if ((this.runWithDebugInfoFieldField.Equals(value) != true)) {
                    this.runWithDebugInfoFieldField = value;
                    this.RaisePropertyChanged("runWithDebugInfoField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool runWithDebugInfoFieldSpecified {
            get {
                return this.runWithDebugInfoFieldSpecifiedField;
            }
            set {
                if ((this.runWithDebugInfoFieldSpecifiedField.Equals(value) != true)) {
                    this.runWithDebugInfoFieldSpecifiedField = value;
                    this.RaisePropertyChanged("runWithDebugInfoFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool useToeField {
            get {
                return this.useToeFieldField;
            }
            set {
                if ((this.useToeFieldField.Equals(value) != true)) {
                    this.useToeFieldField = value;
                    this.RaisePropertyChanged("useToeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool useToeFieldSpecified {
            get {
                return this.useToeFieldSpecifiedField;
            }
            set {
                if ((this.useToeFieldSpecifiedField.Equals(value) != true)) {
                    this.useToeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("useToeFieldSpecified");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualHardware", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualHardware : DynamicData {
        
        private VirtualDevice[] deviceFieldField;
        
        private int memoryMBFieldField;
        
        private int numCPUFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDevice[] deviceField {
            get {
                return this.deviceFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.deviceFieldField, value) != true)) {
                    this.deviceFieldField = value;
                    this.RaisePropertyChanged("deviceField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int memoryMBField {
            get {
                return this.memoryMBFieldField;
            }
            set {
                if ((this.memoryMBFieldField.Equals(value) != true)) {
                    this.memoryMBFieldField = value;
                    this.RaisePropertyChanged("memoryMBField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int numCPUField {
            get {
                return this.numCPUFieldField;
            }
            set {
                if ((this.numCPUFieldField.Equals(value) != true)) {
                    this.numCPUFieldField = value;
                    this.RaisePropertyChanged("numCPUField");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDevice", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualDevice : DynamicData {
        
        private VirtualDeviceBackingInfo backingFieldField;
        
        private VirtualDeviceConnectInfo connectableFieldField;
        
        private int controllerKeyFieldField;
        
        private bool controllerKeyFieldSpecifiedField;
        
        private Description deviceInfoFieldField;
        
        private int keyFieldField;
        
        private int unitNumberFieldField;
        
        private bool unitNumberFieldSpecifiedField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDeviceBackingInfo backingField {
            get {
                return this.backingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.backingFieldField, value) != true)) {
                    this.backingFieldField = value;
                    this.RaisePropertyChanged("backingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public VirtualDeviceConnectInfo connectableField {
            get {
                return this.connectableFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.connectableFieldField, value) != true)) {
                    this.connectableFieldField = value;
                    this.RaisePropertyChanged("connectableField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int controllerKeyField {
            get {
                return this.controllerKeyFieldField;
            }
            set {
                if ((this.controllerKeyFieldField.Equals(value) != true)) {
                    this.controllerKeyFieldField = value;
                    this.RaisePropertyChanged("controllerKeyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool controllerKeyFieldSpecified {
            get {
                return this.controllerKeyFieldSpecifiedField;
            }
            set {
                if ((this.controllerKeyFieldSpecifiedField.Equals(value) != true)) {
                    this.controllerKeyFieldSpecifiedField = value;
                    this.RaisePropertyChanged("controllerKeyFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Description deviceInfoField {
            get {
                return this.deviceInfoFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.deviceInfoFieldField, value) != true)) {
                    this.deviceInfoFieldField = value;
                    this.RaisePropertyChanged("deviceInfoField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int keyField {
            get {
                return this.keyFieldField;
            }
            set {
                if ((this.keyFieldField.Equals(value) != true)) {
                    this.keyFieldField = value;
                    this.RaisePropertyChanged("keyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int unitNumberField {
            get {
                return this.unitNumberFieldField;
            }
            set {
                if ((this.unitNumberFieldField.Equals(value) != true)) {
                    this.unitNumberFieldField = value;
                    this.RaisePropertyChanged("unitNumberField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool unitNumberFieldSpecified {
            get {
                return this.unitNumberFieldSpecifiedField;
            }
            set {
                if ((this.unitNumberFieldSpecifiedField.Equals(value) != true)) {
                    this.unitNumberFieldSpecifiedField = value;
                    this.RaisePropertyChanged("unitNumberFieldSpecified");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDeviceBackingInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualDeviceBackingInfo : DynamicData {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualDeviceConnectInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualDeviceConnectInfo : DynamicData {
        
        private bool allowGuestControlFieldField;
        
        private bool connectedFieldField;
        
        private bool startConnectedFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool allowGuestControlField {
            get {
                return this.allowGuestControlFieldField;
            }
            set {
                if ((this.allowGuestControlFieldField.Equals(value) != true)) {
                    this.allowGuestControlFieldField = value;
                    this.RaisePropertyChanged("allowGuestControlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool connectedField {
            get {
                return this.connectedFieldField;
            }
            set {
                if ((this.connectedFieldField.Equals(value) != true)) {
                    this.connectedFieldField = value;
                    this.RaisePropertyChanged("connectedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool startConnectedField {
            get {
                return this.startConnectedFieldField;
            }
            set {
                if ((this.startConnectedFieldField.Equals(value) != true)) {
                    this.startConnectedFieldField = value;
                    this.RaisePropertyChanged("startConnectedField");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Description", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class Description : DynamicData {
        
        private string labelFieldField;
        
        private string summaryFieldField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string labelField {
            get {
                return this.labelFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.labelFieldField, value) != true)) {
                    this.labelFieldField = value;
                    this.RaisePropertyChanged("labelField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string summaryField {
            get {
                return this.summaryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.summaryFieldField, value) != true)) {
                    this.summaryFieldField = value;
                    this.RaisePropertyChanged("summaryField");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineNetworkShaperInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineNetworkShaperInfo : DynamicData {
        
        private long averageBpsFieldField;
        
        private bool averageBpsFieldSpecifiedField;
        
        private long burstSizeFieldField;
        
        private bool burstSizeFieldSpecifiedField;
        
        private bool enabledFieldField;
        
        private bool enabledFieldSpecifiedField;
        
        private long peakBpsFieldField;
        
        private bool peakBpsFieldSpecifiedField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long averageBpsField {
            get {
                return this.averageBpsFieldField;
            }
            set {
                if ((this.averageBpsFieldField.Equals(value) != true)) {
                    this.averageBpsFieldField = value;
                    this.RaisePropertyChanged("averageBpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool averageBpsFieldSpecified {
            get {
                return this.averageBpsFieldSpecifiedField;
            }
            set {
                if ((this.averageBpsFieldSpecifiedField.Equals(value) != true)) {
                    this.averageBpsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("averageBpsFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long burstSizeField {
            get {
                return this.burstSizeFieldField;
            }
            set {
                if ((this.burstSizeFieldField.Equals(value) != true)) {
                    this.burstSizeFieldField = value;
                    this.RaisePropertyChanged("burstSizeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool burstSizeFieldSpecified {
            get {
                return this.burstSizeFieldSpecifiedField;
            }
            set {
                if ((this.burstSizeFieldSpecifiedField.Equals(value) != true)) {
                    this.burstSizeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("burstSizeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enabledField {
            get {
                return this.enabledFieldField;
            }
            set {
                if ((this.enabledFieldField.Equals(value) != true)) {
                    this.enabledFieldField = value;
                    this.RaisePropertyChanged("enabledField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enabledFieldSpecified {
            get {
                return this.enabledFieldSpecifiedField;
            }
            set {
                if ((this.enabledFieldSpecifiedField.Equals(value) != true)) {
                    this.enabledFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enabledFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long peakBpsField {
            get {
                return this.peakBpsFieldField;
            }
            set {
                if ((this.peakBpsFieldField.Equals(value) != true)) {
                    this.peakBpsFieldField = value;
                    this.RaisePropertyChanged("peakBpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool peakBpsFieldSpecified {
            get {
                return this.peakBpsFieldSpecifiedField;
            }
            set {
                if ((this.peakBpsFieldSpecifiedField.Equals(value) != true)) {
                    this.peakBpsFieldSpecifiedField = value;
                    this.RaisePropertyChanged("peakBpsFieldSpecified");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ToolsConfigInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class ToolsConfigInfo : DynamicData {
        
        private bool afterPowerOnFieldField;
        
        private bool afterPowerOnFieldSpecifiedField;
        
        private bool afterResumeFieldField;
        
        private bool afterResumeFieldSpecifiedField;
        
        private bool beforeGuestRebootFieldField;
        
        private bool beforeGuestRebootFieldSpecifiedField;
        
        private bool beforeGuestShutdownFieldField;
        
        private bool beforeGuestShutdownFieldSpecifiedField;
        
        private bool beforeGuestStandbyFieldField;
        
        private bool beforeGuestStandbyFieldSpecifiedField;
        
        private int toolsVersionFieldField;
        
        private bool toolsVersionFieldSpecifiedField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterPowerOnField {
            get {
                return this.afterPowerOnFieldField;
            }
            set {
                if ((this.afterPowerOnFieldField.Equals(value) != true)) {
                    this.afterPowerOnFieldField = value;
                    this.RaisePropertyChanged("afterPowerOnField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterPowerOnFieldSpecified {
            get {
                return this.afterPowerOnFieldSpecifiedField;
            }
            set {
                if ((this.afterPowerOnFieldSpecifiedField.Equals(value) != true)) {
                    this.afterPowerOnFieldSpecifiedField = value;
                    this.RaisePropertyChanged("afterPowerOnFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterResumeField {
            get {
                return this.afterResumeFieldField;
            }
            set {
                if ((this.afterResumeFieldField.Equals(value) != true)) {
                    this.afterResumeFieldField = value;
                    this.RaisePropertyChanged("afterResumeField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool afterResumeFieldSpecified {
            get {
                return this.afterResumeFieldSpecifiedField;
            }
            set {
                if ((this.afterResumeFieldSpecifiedField.Equals(value) != true)) {
                    this.afterResumeFieldSpecifiedField = value;
                    this.RaisePropertyChanged("afterResumeFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestRebootField {
            get {
                return this.beforeGuestRebootFieldField;
            }
            set {
                if ((this.beforeGuestRebootFieldField.Equals(value) != true)) {
                    this.beforeGuestRebootFieldField = value;
                    this.RaisePropertyChanged("beforeGuestRebootField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestRebootFieldSpecified {
            get {
                return this.beforeGuestRebootFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestRebootFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestRebootFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestRebootFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestShutdownField {
            get {
                return this.beforeGuestShutdownFieldField;
            }
            set {
                if ((this.beforeGuestShutdownFieldField.Equals(value) != true)) {
                    this.beforeGuestShutdownFieldField = value;
                    this.RaisePropertyChanged("beforeGuestShutdownField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestShutdownFieldSpecified {
            get {
                return this.beforeGuestShutdownFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestShutdownFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestShutdownFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestShutdownFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestStandbyField {
            get {
                return this.beforeGuestStandbyFieldField;
            }
            set {
                if ((this.beforeGuestStandbyFieldField.Equals(value) != true)) {
                    this.beforeGuestStandbyFieldField = value;
                    this.RaisePropertyChanged("beforeGuestStandbyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool beforeGuestStandbyFieldSpecified {
            get {
                return this.beforeGuestStandbyFieldSpecifiedField;
            }
            set {
                if ((this.beforeGuestStandbyFieldSpecifiedField.Equals(value) != true)) {
                    this.beforeGuestStandbyFieldSpecifiedField = value;
                    this.RaisePropertyChanged("beforeGuestStandbyFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int toolsVersionField {
            get {
                return this.toolsVersionFieldField;
            }
            set {
                if ((this.toolsVersionFieldField.Equals(value) != true)) {
                    this.toolsVersionFieldField = value;
                    this.RaisePropertyChanged("toolsVersionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool toolsVersionFieldSpecified {
            get {
                return this.toolsVersionFieldSpecifiedField;
            }
            set {
                if ((this.toolsVersionFieldSpecifiedField.Equals(value) != true)) {
                    this.toolsVersionFieldSpecifiedField = value;
                    this.RaisePropertyChanged("toolsVersionFieldSpecified");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SharesLevel", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public enum SharesLevel : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        low = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        normal = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        high = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        custom = 3,
    }
}
