namespace ixleVan.API.PowerShell.vAPIService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DynamicData", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineDefaultPowerOpInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineConfigInfoDatastoreUrlPair))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.OptionValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.ToolsConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineAffinityInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineConsolePreferences))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.SharesInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.ResourceAllocationInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.HostCpuIdInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualHardware))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineFileInfo))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineFlagInfo))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualDevice))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualDeviceBackingInfo))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualDeviceConnectInfo))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.Description))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::ixleVan.API.PowerShell.vAPIService.VirtualMachineNetworkShaperInfo))]
    public class DynamicData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private ixleVan.API.PowerShell.vAPIService.DynamicProperty[] dynamicPropertyFieldField;

        private string dynamicTypeFieldField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.DynamicProperty[] dynamicPropertyField {
            get {
                return this.dynamicPropertyFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.dynamicPropertyFieldField, value) != true)) {
                    this.dynamicPropertyFieldField = value;
                    this.RaisePropertyChanged("dynamicPropertyField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string dynamicTypeField {
            get {
                return this.dynamicTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.dynamicTypeFieldField, value) != true)) {
                    this.dynamicTypeFieldField = value;
                    this.RaisePropertyChanged("dynamicTypeField");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConfigInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineConfigInfo : ixleVan.API.PowerShell.vAPIService.DynamicData {
        
        private string annotationFieldField;

        private string changeVersionFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineConsolePreferences consolePreferencesFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineAffinityInfo cpuAffinityFieldField;

        private ixleVan.API.PowerShell.vAPIService.ResourceAllocationInfo cpuAllocationFieldField;

        private ixleVan.API.PowerShell.vAPIService.HostCpuIdInfo[] cpuFeatureMaskFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineConfigInfoDatastoreUrlPair[] datastoreUrlFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineDefaultPowerOpInfo defaultPowerOpsFieldField;

        private ixleVan.API.PowerShell.vAPIService.OptionValue[] extraConfigFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineFileInfo filesFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineFlagInfo flagsFieldField;

        private string guestFullNameFieldField;

        private string guestIdFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualHardware hardwareFieldField;

        private string locationIdFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineAffinityInfo memoryAffinityFieldField;

        private ixleVan.API.PowerShell.vAPIService.ResourceAllocationInfo memoryAllocationFieldField;

        private System.DateTime modifiedFieldField;

        private string nameFieldField;

        private ixleVan.API.PowerShell.vAPIService.VirtualMachineNetworkShaperInfo networkShaperFieldField;

        private bool templateFieldField;

        private ixleVan.API.PowerShell.vAPIService.ToolsConfigInfo toolsFieldField;

        private string uuidFieldField;

        private string versionFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string annotationField {
            get {
                return this.annotationFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.annotationFieldField, value) != true)) {
                    this.annotationFieldField = value;
                    this.RaisePropertyChanged("annotationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string changeVersionField {
            get {
                return this.changeVersionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.changeVersionFieldField, value) != true)) {
                    this.changeVersionFieldField = value;
                    this.RaisePropertyChanged("changeVersionField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineConsolePreferences consolePreferencesField {
            get {
                return this.consolePreferencesFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.consolePreferencesFieldField, value) != true)) {
                    this.consolePreferencesFieldField = value;
                    this.RaisePropertyChanged("consolePreferencesField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineAffinityInfo cpuAffinityField {
            get {
                return this.cpuAffinityFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.cpuAffinityFieldField, value) != true)) {
                    this.cpuAffinityFieldField = value;
                    this.RaisePropertyChanged("cpuAffinityField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.ResourceAllocationInfo cpuAllocationField {
            get {
                return this.cpuAllocationFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.cpuAllocationFieldField, value) != true)) {
                    this.cpuAllocationFieldField = value;
                    this.RaisePropertyChanged("cpuAllocationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.HostCpuIdInfo[] cpuFeatureMaskField {
            get {
                return this.cpuFeatureMaskFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.cpuFeatureMaskFieldField, value) != true)) {
                    this.cpuFeatureMaskFieldField = value;
                    this.RaisePropertyChanged("cpuFeatureMaskField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineConfigInfoDatastoreUrlPair[] datastoreUrlField {
            get {
                return this.datastoreUrlFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.datastoreUrlFieldField, value) != true)) {
                    this.datastoreUrlFieldField = value;
                    this.RaisePropertyChanged("datastoreUrlField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineDefaultPowerOpInfo defaultPowerOpsField {
            get {
                return this.defaultPowerOpsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultPowerOpsFieldField, value) != true)) {
                    this.defaultPowerOpsFieldField = value;
                    this.RaisePropertyChanged("defaultPowerOpsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.OptionValue[] extraConfigField {
            get {
                return this.extraConfigFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.extraConfigFieldField, value) != true)) {
                    this.extraConfigFieldField = value;
                    this.RaisePropertyChanged("extraConfigField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineFileInfo filesField {
            get {
                return this.filesFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.filesFieldField, value) != true)) {
                    this.filesFieldField = value;
                    this.RaisePropertyChanged("filesField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineFlagInfo flagsField {
            get {
                return this.flagsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.flagsFieldField, value) != true)) {
                    this.flagsFieldField = value;
                    this.RaisePropertyChanged("flagsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string guestFullNameField {
            get {
                return this.guestFullNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.guestFullNameFieldField, value) != true)) {
                    this.guestFullNameFieldField = value;
                    this.RaisePropertyChanged("guestFullNameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string guestIdField {
            get {
                return this.guestIdFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.guestIdFieldField, value) != true)) {
                    this.guestIdFieldField = value;
                    this.RaisePropertyChanged("guestIdField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualHardware hardwareField {
            get {
                return this.hardwareFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.hardwareFieldField, value) != true)) {
                    this.hardwareFieldField = value;
                    this.RaisePropertyChanged("hardwareField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string locationIdField {
            get {
                return this.locationIdFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.locationIdFieldField, value) != true)) {
                    this.locationIdFieldField = value;
                    this.RaisePropertyChanged("locationIdField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineAffinityInfo memoryAffinityField {
            get {
                return this.memoryAffinityFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.memoryAffinityFieldField, value) != true)) {
                    this.memoryAffinityFieldField = value;
                    this.RaisePropertyChanged("memoryAffinityField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.ResourceAllocationInfo memoryAllocationField {
            get {
                return this.memoryAllocationFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.memoryAllocationFieldField, value) != true)) {
                    this.memoryAllocationFieldField = value;
                    this.RaisePropertyChanged("memoryAllocationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime modifiedField {
            get {
                return this.modifiedFieldField;
            }
            set {
                if ((this.modifiedFieldField.Equals(value) != true)) {
                    this.modifiedFieldField = value;
                    this.RaisePropertyChanged("modifiedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string nameField {
            get {
                return this.nameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.nameFieldField, value) != true)) {
                    this.nameFieldField = value;
                    this.RaisePropertyChanged("nameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.VirtualMachineNetworkShaperInfo networkShaperField {
            get {
                return this.networkShaperFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.networkShaperFieldField, value) != true)) {
                    this.networkShaperFieldField = value;
                    this.RaisePropertyChanged("networkShaperField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool templateField {
            get {
                return this.templateFieldField;
            }
            set {
                if ((this.templateFieldField.Equals(value) != true)) {
                    this.templateFieldField = value;
                    this.RaisePropertyChanged("templateField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ixleVan.API.PowerShell.vAPIService.ToolsConfigInfo toolsField {
            get {
                return this.toolsFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.toolsFieldField, value) != true)) {
                    this.toolsFieldField = value;
                    this.RaisePropertyChanged("toolsField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string uuidField {
            get {
                return this.uuidFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.uuidFieldField, value) != true)) {
                    this.uuidFieldField = value;
                    this.RaisePropertyChanged("uuidField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string versionField {
            get {
                return this.versionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.versionFieldField, value) != true)) {
                    this.versionFieldField = value;
                    this.RaisePropertyChanged("versionField");
                }
            }
        }
    }
}
