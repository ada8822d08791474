using JobType = ixleVan.API.Types.Job.JobType;
using RestoreFlags = ixleVan.API.Types.Job.RestoreFlags;
using SpaceSavingTechnologyType = ixleVan.API.Types.Common.SpaceSavingTechnologyType;
namespace ixleVan.API.PowerShell.vAPIService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupJobTemplate))]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobTemplate", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    public class JobTemplate : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreateDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsCurrentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.JobActionType JobActionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.JobType JobTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] NotificationListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.Schedule ScheduleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid TemplateVersionIDField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                if ((this.CreateDateField.Equals(value) != true)) {
                    this.CreateDateField = value;
                    this.RaisePropertyChanged("CreateDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCurrent {
            get {
                return this.IsCurrentField;
            }
            set {
                if ((this.IsCurrentField.Equals(value) != true)) {
                    this.IsCurrentField = value;
                    this.RaisePropertyChanged("IsCurrent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeleted {
            get {
                return this.IsDeletedField;
            }
            set {
                if ((this.IsDeletedField.Equals(value) != true)) {
                    this.IsDeletedField = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEnabled {
            get {
                return this.IsEnabledField;
            }
            set {
                if ((this.IsEnabledField.Equals(value) != true)) {
                    this.IsEnabledField = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.JobActionType JobAction {
            get {
                return this.JobActionField;
            }
            set {
                if ((this.JobActionField.Equals(value) != true)) {
                    this.JobActionField = value;
                    this.RaisePropertyChanged("JobAction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobName {
            get {
                return this.JobNameField;
            }
            set {
                if ((object.ReferenceEquals(this.JobNameField, value) != true)) {
                    this.JobNameField = value;
                    this.RaisePropertyChanged("JobName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.JobType JobType {
            get {
                return this.JobTypeField;
            }
            set {
                if ((this.JobTypeField.Equals(value) != true)) {
                    this.JobTypeField = value;
                    this.RaisePropertyChanged("JobType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] NotificationList {
            get {
                return this.NotificationListField;
            }
            set {
                if ((object.ReferenceEquals(this.NotificationListField, value) != true)) {
                    this.NotificationListField = value;
                    this.RaisePropertyChanged("NotificationList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.Schedule Schedule {
            get {
                return this.ScheduleField;
            }
            set {
                if ((object.ReferenceEquals(this.ScheduleField, value) != true)) {
                    this.ScheduleField = value;
                    this.RaisePropertyChanged("Schedule");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TemplateVersionID {
            get {
                return this.TemplateVersionIDField;
            }
            set {
                if ((this.TemplateVersionIDField.Equals(value) != true)) {
                    this.TemplateVersionIDField = value;
                    this.RaisePropertyChanged("TemplateVersionID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, combined, original);
                } while ((object)current != (object)original);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = current;
                    System.ComponentModel.PropertyChangedEventHandler reduced = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, reduced, original);
                } while ((object)current != (object)original);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
            PropertyChangedField = this.PropertyChangedField;
            if ((PropertyChangedField != null)) {
                PropertyChangedField(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupJobTemplate", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    public class BackupJobTemplate : ixleVan.API.PowerShell.vAPIService.JobTemplate {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid BackupGroupIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ExcludedVMsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.BackupFlags FlagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] IncludedDisksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeVirtualizationObjectIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid InventorySourceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventorySourceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RetentionPolicySavePointsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SpaceSavingCountThreshholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SpaceSavingPercentSizeThreshholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Common.SpaceSavingTechnologyType SpaceSavingTechnologyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.Repository[] TargetRepositoriesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] TargetVMIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.TransportConfiguration TransportConfigurationField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid BackupGroupID {
            get {
                return this.BackupGroupIDField;
            }
            set {
                if ((this.BackupGroupIDField.Equals(value) != true)) {
                    this.BackupGroupIDField = value;
                    this.RaisePropertyChanged("BackupGroupID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ExcludedVMs {
            get {
                return this.ExcludedVMsField;
            }
            set {
                if ((object.ReferenceEquals(this.ExcludedVMsField, value) != true)) {
                    this.ExcludedVMsField = value;
                    this.RaisePropertyChanged("ExcludedVMs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.BackupFlags Flags {
            get {
                return this.FlagsField;
            }
            set {
                if ((this.FlagsField.Equals(value) != true)) {
                    this.FlagsField = value;
                    this.RaisePropertyChanged("Flags");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] IncludedDisks {
            get {
                return this.IncludedDisksField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludedDisksField, value) != true)) {
                    this.IncludedDisksField = value;
                    this.RaisePropertyChanged("IncludedDisks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeName {
            get {
                return this.InventoryNodeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeNameField, value) != true)) {
                    this.InventoryNodeNameField = value;
                    this.RaisePropertyChanged("InventoryNodeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeVirtualizationObjectId {
            get {
                return this.InventoryNodeVirtualizationObjectIdField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeVirtualizationObjectIdField, value) != true)) {
                    this.InventoryNodeVirtualizationObjectIdField = value;
                    this.RaisePropertyChanged("InventoryNodeVirtualizationObjectId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid InventorySourceId {
            get {
                return this.InventorySourceIdField;
            }
            set {
                if ((this.InventorySourceIdField.Equals(value) != true)) {
                    this.InventorySourceIdField = value;
                    this.RaisePropertyChanged("InventorySourceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventorySourceName {
            get {
                return this.InventorySourceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InventorySourceNameField, value) != true)) {
                    this.InventorySourceNameField = value;
                    this.RaisePropertyChanged("InventorySourceName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetentionPolicySavePoints {
            get {
                return this.RetentionPolicySavePointsField;
            }
            set {
                if ((this.RetentionPolicySavePointsField.Equals(value) != true)) {
                    this.RetentionPolicySavePointsField = value;
                    this.RaisePropertyChanged("RetentionPolicySavePoints");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SpaceSavingCountThreshhold {
            get {
                return this.SpaceSavingCountThreshholdField;
            }
            set {
                if ((this.SpaceSavingCountThreshholdField.Equals(value) != true)) {
                    this.SpaceSavingCountThreshholdField = value;
                    this.RaisePropertyChanged("SpaceSavingCountThreshhold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SpaceSavingPercentSizeThreshhold {
            get {
                return this.SpaceSavingPercentSizeThreshholdField;
            }
            set {
                if ((this.SpaceSavingPercentSizeThreshholdField.Equals(value) != true)) {
                    this.SpaceSavingPercentSizeThreshholdField = value;
                    this.RaisePropertyChanged("SpaceSavingPercentSizeThreshhold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Common.SpaceSavingTechnologyType SpaceSavingTechnologyType {
            get {
                return this.SpaceSavingTechnologyTypeField;
            }
            set {
                if ((this.SpaceSavingTechnologyTypeField.Equals(value) != true)) {
                    this.SpaceSavingTechnologyTypeField = value;
                    this.RaisePropertyChanged("SpaceSavingTechnologyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.Repository[] TargetRepositories {
            get {
                return this.TargetRepositoriesField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetRepositoriesField, value) != true)) {
                    this.TargetRepositoriesField = value;
                    this.RaisePropertyChanged("TargetRepositories");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] TargetVMIDs {
            get {
                return this.TargetVMIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetVMIDsField, value) != true)) {
                    this.TargetVMIDsField = value;
                    this.RaisePropertyChanged("TargetVMIDs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.TransportConfiguration TransportConfiguration {
            get {
                return this.TransportConfigurationField;
            }
            set {
                if ((object.ReferenceEquals(this.TransportConfigurationField, value) != true)) {
                    this.TransportConfigurationField = value;
                    this.RaisePropertyChanged("TransportConfiguration");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreJobTemplate", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    public class RestoreJobTemplate : ixleVan.API.PowerShell.vAPIService.JobTemplate {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.RestoreFlags RestoreFlagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.RestoreSavePoint[] SavePointListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.TransportConfiguration TransportConfigurationField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.RestoreFlags RestoreFlags {
            get {
                return this.RestoreFlagsField;
            }
            set {
                if ((this.RestoreFlagsField.Equals(value) != true)) {
                    this.RestoreFlagsField = value;
                    this.RaisePropertyChanged("RestoreFlags");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.RestoreSavePoint[] SavePointList {
            get {
                return this.SavePointListField;
            }
            set {
                if ((object.ReferenceEquals(this.SavePointListField, value) != true)) {
                    this.SavePointListField = value;
                    this.RaisePropertyChanged("SavePointList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.TransportConfiguration TransportConfiguration {
            get {
                return this.TransportConfigurationField;
            }
            set {
                if ((object.ReferenceEquals(this.TransportConfigurationField, value) != true)) {
                    this.TransportConfigurationField = value;
                    this.RaisePropertyChanged("TransportConfiguration");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Schedule", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    public class Schedule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DayOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.DaysOfWeek ExecutionDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.FirstDayOfWeekSetting FirstDayOfWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.RecurrenceType FrequencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalDayField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalHourField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalMinuteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MonthOfYearField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime NextRecurrenceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NextRecurrenceDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.DaysOfMonth OccurrenceOfDayInMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RangeEndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.ScheduleRangeLimitType RangeLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RangeMaxOccurrencesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RangeStartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.ScheduleType TypeOfScheduleField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DayOfMonth {
            get {
                return this.DayOfMonthField;
            }
            set {
                if ((this.DayOfMonthField.Equals(value) != true)) {
                    this.DayOfMonthField = value;
                    this.RaisePropertyChanged("DayOfMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.DaysOfWeek ExecutionDays {
            get {
                return this.ExecutionDaysField;
            }
            set {
                if ((this.ExecutionDaysField.Equals(value) != true)) {
                    this.ExecutionDaysField = value;
                    this.RaisePropertyChanged("ExecutionDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.FirstDayOfWeekSetting FirstDayOfWeek {
            get {
                return this.FirstDayOfWeekField;
            }
            set {
                if ((this.FirstDayOfWeekField.Equals(value) != true)) {
                    this.FirstDayOfWeekField = value;
                    this.RaisePropertyChanged("FirstDayOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.RecurrenceType Frequency {
            get {
                return this.FrequencyField;
            }
            set {
                if ((this.FrequencyField.Equals(value) != true)) {
                    this.FrequencyField = value;
                    this.RaisePropertyChanged("Frequency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Interval {
            get {
                return this.IntervalField;
            }
            set {
                if ((this.IntervalField.Equals(value) != true)) {
                    this.IntervalField = value;
                    this.RaisePropertyChanged("Interval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IntervalDay {
            get {
                return this.IntervalDayField;
            }
            set {
                if ((this.IntervalDayField.Equals(value) != true)) {
                    this.IntervalDayField = value;
                    this.RaisePropertyChanged("IntervalDay");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IntervalHour {
            get {
                return this.IntervalHourField;
            }
            set {
                if ((this.IntervalHourField.Equals(value) != true)) {
                    this.IntervalHourField = value;
                    this.RaisePropertyChanged("IntervalHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IntervalMinute {
            get {
                return this.IntervalMinuteField;
            }
            set {
                if ((this.IntervalMinuteField.Equals(value) != true)) {
                    this.IntervalMinuteField = value;
                    this.RaisePropertyChanged("IntervalMinute");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MonthOfYear {
            get {
                return this.MonthOfYearField;
            }
            set {
                if ((this.MonthOfYearField.Equals(value) != true)) {
                    this.MonthOfYearField = value;
                    this.RaisePropertyChanged("MonthOfYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime NextRecurrence {
            get {
                return this.NextRecurrenceField;
            }
            set {
                if ((this.NextRecurrenceField.Equals(value) != true)) {
                    this.NextRecurrenceField = value;
                    this.RaisePropertyChanged("NextRecurrence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NextRecurrenceDescription {
            get {
                return this.NextRecurrenceDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.NextRecurrenceDescriptionField, value) != true)) {
                    this.NextRecurrenceDescriptionField = value;
                    this.RaisePropertyChanged("NextRecurrenceDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.DaysOfMonth OccurrenceOfDayInMonth {
            get {
                return this.OccurrenceOfDayInMonthField;
            }
            set {
                if ((this.OccurrenceOfDayInMonthField.Equals(value) != true)) {
                    this.OccurrenceOfDayInMonthField = value;
                    this.RaisePropertyChanged("OccurrenceOfDayInMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RangeEndDate {
            get {
                return this.RangeEndDateField;
            }
            set {
                if ((this.RangeEndDateField.Equals(value) != true)) {
                    this.RangeEndDateField = value;
                    this.RaisePropertyChanged("RangeEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.ScheduleRangeLimitType RangeLimit {
            get {
                return this.RangeLimitField;
            }
            set {
                if ((this.RangeLimitField.Equals(value) != true)) {
                    this.RangeLimitField = value;
                    this.RaisePropertyChanged("RangeLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RangeMaxOccurrences {
            get {
                return this.RangeMaxOccurrencesField;
            }
            set {
                if ((this.RangeMaxOccurrencesField.Equals(value) != true)) {
                    this.RangeMaxOccurrencesField = value;
                    this.RaisePropertyChanged("RangeMaxOccurrences");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RangeStartDate {
            get {
                return this.RangeStartDateField;
            }
            set {
                if ((this.RangeStartDateField.Equals(value) != true)) {
                    this.RangeStartDateField = value;
                    this.RaisePropertyChanged("RangeStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                if ((this.StartTimeField.Equals(value) != true)) {
                    this.StartTimeField = value;
                    this.RaisePropertyChanged("StartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.ScheduleType TypeOfSchedule {
            get {
                return this.TypeOfScheduleField;
            }
            set {
                if ((this.TypeOfScheduleField.Equals(value) != true)) {
                    this.TypeOfScheduleField = value;
                    this.RaisePropertyChanged("TypeOfSchedule");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, combined, original);
                } while ((object)current != (object)original);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = current;
                    System.ComponentModel.PropertyChangedEventHandler reduced = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, reduced, original);
                } while ((object)current != (object)original);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
            PropertyChangedField = this.PropertyChangedField;
            if ((PropertyChangedField != null)) {
                PropertyChangedField(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TransportConfiguration", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    public class TransportConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AutoSelectTransportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RunLocalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseAdvancedTransportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseLanTransportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseSsLforLanField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AutoSelectTransport {
            get {
                return this.AutoSelectTransportField;
            }
            set {
                if ((this.AutoSelectTransportField.Equals(value) != true)) {
                    this.AutoSelectTransportField = value;
                    this.RaisePropertyChanged("AutoSelectTransport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RunLocal {
            get {
                return this.RunLocalField;
            }
            set {
                if ((this.RunLocalField.Equals(value) != true)) {
                    this.RunLocalField = value;
                    this.RaisePropertyChanged("RunLocal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseAdvancedTransport {
            get {
                return this.UseAdvancedTransportField;
            }
            set {
                if ((this.UseAdvancedTransportField.Equals(value) != true)) {
                    this.UseAdvancedTransportField = value;
                    this.RaisePropertyChanged("UseAdvancedTransport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseLanTransport {
            get {
                return this.UseLanTransportField;
            }
            set {
                if ((this.UseLanTransportField.Equals(value) != true)) {
                    this.UseLanTransportField = value;
                    this.RaisePropertyChanged("UseLanTransport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseSsLforLan {
            get {
                return this.UseSsLforLanField;
            }
            set {
                if ((this.UseSsLforLanField.Equals(value) != true)) {
                    this.UseSsLforLanField = value;
                    this.RaisePropertyChanged("UseSsLforLan");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, combined, original);
                } while ((object)current != (object)original);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = current;
                    System.ComponentModel.PropertyChangedEventHandler reduced = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, reduced, original);
                } while ((object)current != (object)original);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
            PropertyChangedField = this.PropertyChangedField;
            if ((PropertyChangedField != null)) {
                PropertyChangedField(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
