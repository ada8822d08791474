/*
 * Defines serializable record classes, each deriving from DTOBase, that keep one row's values in
 * private fields and expose them through properties. Each class has two constructors. The
 * parameterless one keeps the field initializers. The full one writes every backing field directly
 * and never calls PropertyHasChanged. A backing-field property setter compares the incoming value
 * with the stored one and, only when they differ, stores it and calls the inherited
 * PropertyHasChanged. The auto-properties at the end of JobSearchTemplateDTO skip this check and
 * never notify. The classes share no state and need no particular order of calls.
 */
using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    #region [ Class: InventorySourceConnectionDTO ]
    
    /// <summary>
    /// Holds one connection record: an address, API and SSH user names, passwords and ports, a root
    /// password, created and updated times, a deleted flag and an agent install directory.
    /// Passwords are byte arrays and ports are nullable ints, so a null port stays distinct from
    /// port 0.
    /// </summary>
    [Serializable]
    public class InventorySourceConnectionDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	/// <summary>
    	/// These initializers matter only for the parameterless constructor. A new empty instance
    	/// has Guid.Empty as its id, type id 0, and empty Address and ApiUserName. The SSH user
    	/// name, agent directory and all three password arrays start null.
    	/// </summary>
    	private Guid _inventorySourceConnectionId = Guid.Empty;
    	private byte _inventorySourceConnectionTypeId = default(byte);
    	private string _address = String.Empty;
    	private string _apiUserName = String.Empty;
    	private byte[] _apiPassword;
    	private int? _apiPort;
    	private string _sshUserName;
    	private byte[] _sshPassword;
    	private int? _sshPort;
    	private byte[] _rootPassword;
    	/// <summary>
    	/// _createdDate has no initializer, so a parameterless instance holds DateTime.MinValue
    	/// until it is set, while _updatedDate starts null.
    	/// </summary>
    	private DateTime _createdDate;
    	private DateTime? _updatedDate;
    	private bool _isDeleted;
    	private string _agentInstallDir;
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public InventorySourceConnectionDTO()
		{
		}

		/// <summary>
		/// Assigns all fourteen arguments straight to the backing fields, so building a loaded
		/// record raises no PropertyHasChanged. Arguments are stored as given, null strings and
		/// arrays included. Arrays are kept by reference, so later edits to a caller's array show
		/// through this object.
		/// </summary>
		public InventorySourceConnectionDTO(Guid inventorySourceConnectionId, byte inventorySourceConnectionTypeId, String address, String apiUserName, byte[] apiPassword, int? apiPort, string sshUserName, byte[] sshPassword, int? sshPort, byte[] rootPassword, DateTime createdDate, DateTime? updatedDate, bool isDeleted, string agentInstallDir)
		{
			_inventorySourceConnectionId 	= inventorySourceConnectionId;
			_inventorySourceConnectionTypeId 	= inventorySourceConnectionTypeId;
			_address 	= address;
			_apiUserName 	= apiUserName;
			_apiPassword 	= apiPassword;
			_apiPort 	= apiPort;
			_sshUserName 	= sshUserName;
			_sshPassword 	= sshPassword;
			_sshPort 	= sshPort;
			_rootPassword 	= rootPassword;
			_createdDate 	= createdDate;
			_updatedDate 	= updatedDate;
			_isDeleted 	= isDeleted;
			_agentInstallDir 	= agentInstallDir;
		}

		#endregion

		#region	[ Properties ]
		
		/// <summary>
		/// Setter pattern used by every backing-field property in this file: a value equal to the
		/// stored one is ignored. Assigning the same Guid twice in a row therefore calls
		/// PropertyHasChanged at most once.
		/// </summary>
		public Guid InventorySourceConnectionId
		{
			get { return _inventorySourceConnectionId; }
			set { 
				if (_inventorySourceConnectionId != value) {
					_inventorySourceConnectionId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte InventorySourceConnectionTypeId
		{
			get { return _inventorySourceConnectionTypeId; }
			set { 
				if (_inventorySourceConnectionTypeId != value) {
					_inventorySourceConnectionTypeId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// String != compares contents. Setting Address to a different string object with the same
		/// characters is not a change, but going from String.Empty to null is.
		/// </summary>
		public string Address
		{
			get { return _address; }
			set { 
				if (_address != value) {
					_address = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string ApiUserName
		{
			get { return _apiUserName; }
			set { 
				if (_apiUserName != value) {
					_apiUserName = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// For byte arrays, != compares references. Assigning a newly built array with identical
		/// bytes still calls PropertyHasChanged, and editing the stored array's bytes in place
		/// never does. SshPassword and RootPassword behave the same way.
		/// </summary>
		public byte[] ApiPassword
		{
			get { return _apiPassword; }
			set { 
				if (_apiPassword != value) {
					_apiPassword = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable comparison treats null and any value as different and two nulls as equal. Going
		/// from null to 22 notifies, but setting null over null does not.
		/// </summary>
		public int? ApiPort
		{
			get { return _apiPort; }
			set { 
				if (_apiPort != value) {
					_apiPort = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string SshUserName
		{
			get { return _sshUserName; }
			set { 
				if (_sshUserName != value) {
					_sshUserName = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte[] SshPassword
		{
			get { return _sshPassword; }
			set { 
				if (_sshPassword != value) {
					_sshPassword = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public int? SshPort
		{
			get { return _sshPort; }
			set { 
				if (_sshPort != value) {
					_sshPort = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte[] RootPassword
		{
			get { return _rootPassword; }
			set { 
				if (_rootPassword != value) {
					_rootPassword = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// DateTime != compares ticks only and ignores Kind. Replacing a local time with a UTC time
		/// of the same tick count is not seen as a change.
		/// </summary>
		public DateTime CreatedDate
		{
			get { return _createdDate; }
			set { 
				if (_createdDate != value) {
					_createdDate = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public DateTime? UpdatedDate
		{
			get { return _updatedDate; }
			set { 
				if (_updatedDate != value) {
					_updatedDate = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// A plain bool here, unlike the nullable IsDeleted of JobSearchTemplateDTO. Flipping it is
		/// stored and notified like any other field, and nothing else in this class reacts to it.
		/// </summary>
		public bool IsDeleted
		{
			get { return _isDeleted; }
			set { 
				if (_isDeleted != value) {
					_isDeleted = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string AgentInstallDir
		{
			get { return _agentInstallDir; }
			set { 
				if (_agentInstallDir != value) {
					_agentInstallDir = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: JobDTO ]
    
    /// <summary>
    /// Holds one job record: its id, a template version id, three byte-coded ids for state, status
    /// and type, a start time, an optional end time and an error string.
    /// </summary>
    [Serializable]
    public class JobDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	/// <summary>
    	/// A parameterless instance starts with both Guids empty, all three byte ids at 0,
    	/// StartTime at DateTime.MinValue, and EndTime and Error null.
    	/// </summary>
    	private Guid _jobId = Guid.Empty;
    	private Guid _templateVersionId = Guid.Empty;
    	private byte _jobStateId = default(byte);
    	private byte _jobStatusId = default(byte);
    	private byte _jobTypeId = default(byte);
    	private DateTime _startTime;
    	private DateTime? _endTime;
    	private string _error;
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public JobDTO()
		{
		}

		/// <summary>
		/// Copies its eight arguments into the fields without going through the setters, so no
		/// change notification is raised. No argument is checked, so an EndTime earlier than
		/// StartTime is kept as given.
		/// </summary>
		public JobDTO(Guid jobId, Guid templateVersionId, byte jobStateId, byte jobStatusId, byte jobTypeId, DateTime startTime, DateTime? endTime, string error)
		{
			_jobId 	= jobId;
			_templateVersionId 	= templateVersionId;
			_jobStateId 	= jobStateId;
			_jobStatusId 	= jobStatusId;
			_jobTypeId 	= jobTypeId;
			_startTime 	= startTime;
			_endTime 	= endTime;
			_error 	= error;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid JobId
		{
			get { return _jobId; }
			set { 
				if (_jobId != value) {
					_jobId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public Guid TemplateVersionId
		{
			get { return _templateVersionId; }
			set { 
				if (_templateVersionId != value) {
					_templateVersionId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// JobStateId and JobStatusId are separate fields with separate notifications; setting one
		/// never touches the other.
		/// </summary>
		public byte JobStateId
		{
			get { return _jobStateId; }
			set { 
				if (_jobStateId != value) {
					_jobStateId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte JobStatusId
		{
			get { return _jobStatusId; }
			set { 
				if (_jobStatusId != value) {
					_jobStatusId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte JobTypeId
		{
			get { return _jobTypeId; }
			set { 
				if (_jobTypeId != value) {
					_jobTypeId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public DateTime StartTime
		{
			get { return _startTime; }
			set { 
				if (_startTime != value) {
					_startTime = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// Being nullable, EndTime tells an unset end apart from a set one. Clearing it back to
		/// null counts as a change and notifies.
		/// </summary>
		public DateTime? EndTime
		{
			get { return _endTime; }
			set { 
				if (_endTime != value) {
					_endTime = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// Null and empty are different values here: setting Error from null to String.Empty calls
		/// PropertyHasChanged.
		/// </summary>
		public string Error
		{
			get { return _error; }
			set { 
				if (_error != value) {
					_error = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: JobSearchTemplateDTO ]
    
    /// <summary>
    /// Holds a saved set of job search criteria. Apart from the id, name and template type id,
    /// every criterion is nullable, so an unset criterion stays distinct from a real value such as
    /// type 0 or Guid.Empty.
    /// </summary>
    [Serializable]
    public class JobSearchTemplateDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	/// <summary>
    	/// With the parameterless constructor, Name starts as String.Empty, while
    	/// VirtualMachineName and every nullable field start null.
    	/// </summary>
    	private Guid _jobSearchTemplateId = Guid.Empty;
    	private string _name = String.Empty;
    	private byte _jobSearchTemplateTypeId = default(byte);
    	private byte? _jobTypeId;
    	private byte? _jobStatusId;
    	private byte? _taskStatusId;
    	private DateTime? _fromDate;
    	private DateTime? _toDate;
    	private Guid? _inventorySourceConnectionId;
    	private string _virtualMachineName;
    	private Guid? _repositoryId;
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public JobSearchTemplateDTO()
		{
		}

		/// <summary>
		/// Sets the eleven backing fields directly, bypassing change notification. It does not
		/// touch the seven auto-properties below, so they stay null after either constructor.
		/// </summary>
		public JobSearchTemplateDTO(Guid jobSearchTemplateId, String name, byte jobSearchTemplateTypeId, byte? jobTypeId, byte? jobStatusId, byte? taskStatusId, DateTime? fromDate, DateTime? toDate, Guid? inventorySourceConnectionId, string virtualMachineName, Guid? repositoryId)
		{
			_jobSearchTemplateId 	= jobSearchTemplateId;
			_name 	= name;
			_jobSearchTemplateTypeId 	= jobSearchTemplateTypeId;
			_jobTypeId 	= jobTypeId;
			_jobStatusId 	= jobStatusId;
			_taskStatusId 	= taskStatusId;
			_fromDate 	= fromDate;
			_toDate 	= toDate;
			_inventorySourceConnectionId 	= inventorySourceConnectionId;
			_virtualMachineName 	= virtualMachineName;
			_repositoryId 	= repositoryId;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid JobSearchTemplateId
		{
			get { return _jobSearchTemplateId; }
			set { 
				if (_jobSearchTemplateId != value) {
					_jobSearchTemplateId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string Name
		{
			get { return _name; }
			set { 
				if (_name != value) {
					_name = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte JobSearchTemplateTypeId
		{
			get { return _jobSearchTemplateTypeId; }
			set { 
				if (_jobSearchTemplateTypeId != value) {
					_jobSearchTemplateTypeId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte? JobTypeId
		{
			get { return _jobTypeId; }
			set { 
				if (_jobTypeId != value) {
					_jobTypeId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte? JobStatusId
		{
			get { return _jobStatusId; }
			set { 
				if (_jobStatusId != value) {
					_jobStatusId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte? TaskStatusId
		{
			get { return _taskStatusId; }
			set { 
				if (_taskStatusId != value) {
					_taskStatusId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// FromDate and ToDate are stored independently, and no setter checks that FromDate is not
		/// after ToDate.
		/// </summary>
		public DateTime? FromDate
		{
			get { return _fromDate; }
			set { 
				if (_fromDate != value) {
					_fromDate = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public DateTime? ToDate
		{
			get { return _toDate; }
			set { 
				if (_toDate != value) {
					_toDate = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable here, unlike the non-nullable InventorySourceConnectionId of
		/// InventorySourceConnectionDTO and ReplicateTaskDTO.
		/// </summary>
		public Guid? InventorySourceConnectionId
		{
			get { return _inventorySourceConnectionId; }
			set { 
				if (_inventorySourceConnectionId != value) {
					_inventorySourceConnectionId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string VirtualMachineName
		{
			get { return _virtualMachineName; }
			set { 
				if (_virtualMachineName != value) {
					_virtualMachineName = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public Guid? RepositoryId
		{
			get { return _repositoryId; }
			set { 
				if (_repositoryId != value) {
					_repositoryId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// The auto-properties from here on have compiler-generated storage and no equality check,
		/// so setting them never calls PropertyHasChanged. Code that relies on that call must use
		/// the properties above.
		/// </summary>
		public Guid? TemplateId { get; set; }
		
		public Guid? TemplateVersionId { get; set; }
		
		public bool? HasRecurrence { get; set; }
		
		public bool? IsEnabled { get; set; }
		
		public bool? IsDeleted { get; set; }
		
		public bool? IsCurrent { get; set; }
		
		/// <summary>
		/// The name ends in an uppercase ID, unlike the other Id properties, so anything that binds
		/// by property name must use this exact spelling.
		/// </summary>
		public Guid? BackupGroupID { get; set; }
		
		#endregion

    }
    
    #endregion

    #region [ Class: LicenseDTO ]
    
    /// <summary>
    /// Pairs a product name with license content held as raw bytes. The getter returns the stored
    /// array itself, not a copy.
    /// </summary>
    [Serializable]
    public class LicenseDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private string _productName = String.Empty;
    	/// <summary>
    	/// default(byte[]) is null, so LicenseInfo is null on a parameterless instance, while
    	/// ProductName starts as String.Empty.
    	/// </summary>
    	private byte[] _licenseInfo = default(byte[]);
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public LicenseDTO()
		{
		}

		public LicenseDTO(String productName, byte[] licenseInfo)
		{
			_productName 	= productName;
			_licenseInfo 	= licenseInfo;
		}

		#endregion

		#region	[ Properties ]
		
		public string ProductName
		{
			get { return _productName; }
			set { 
				if (_productName != value) {
					_productName = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// Reference comparison: only assigning a different array object raises PropertyHasChanged,
		/// even if the contents are unchanged.
		/// </summary>
		public byte[] LicenseInfo
		{
			get { return _licenseInfo; }
			set { 
				if (_licenseInfo != value) {
					_licenseInfo = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: LicenseFeatureHostDTO ]
    
    /// <summary>
    /// Links a feature name and a host to an int id and a CpusUsed byte array. It is the only class
    /// here whose id is an int, and that id starts at 0.
    /// </summary>
    [Serializable]
    public class LicenseFeatureHostDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private int _licenseFeatureHostId = default(int);
    	private string _featureName = String.Empty;
    	private string _host = String.Empty;
    	/// <summary>
    	/// _cpusUsed has no initializer and starts null, while FeatureName and Host start as
    	/// String.Empty.
    	/// </summary>
    	private byte[] _cpusUsed;
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public LicenseFeatureHostDTO()
		{
		}

		public LicenseFeatureHostDTO(int licenseFeatureHostId, string featureName, string host, byte[] cpusUsed)
		{
			_licenseFeatureHostId 	= licenseFeatureHostId;
			_featureName 	= featureName;
			_host 	= host;
			_cpusUsed 	= cpusUsed;
		}

		#endregion

		#region	[ Properties ]
		
		public int LicenseFeatureHostId
		{
			get { return _licenseFeatureHostId; }
			set { 
				if (_licenseFeatureHostId != value) {
					_licenseFeatureHostId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string FeatureName
		{
			get { return _featureName; }
			set { 
				if (_featureName != value) {
					_featureName = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string Host
		{
			get { return _host; }
			set { 
				if (_host != value) {
					_host = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// Uses the same array-reference comparison as the other byte[] properties.
		/// </summary>
		public byte[] CpusUsed
		{
			get { return _cpusUsed; }
			set { 
				if (_cpusUsed != value) {
					_cpusUsed = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: LicenseFileDTO ]
    
    /// <summary>
    /// Holds a license file's content as a string, together with its id and ImportedOn time.
    /// </summary>
    [Serializable]
    public class LicenseFileDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private Guid _licenseFileId = Guid.Empty;
    	/// <summary>
    	/// _licenseFile starts null, and default(DateTime) leaves ImportedOn at DateTime.MinValue
    	/// until it is set.
    	/// </summary>
    	private string _licenseFile;
    	private DateTime _importedOn = default(DateTime);
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public LicenseFileDTO()
		{
		}

		public LicenseFileDTO(Guid licenseFileId, string licenseFile, DateTime importedOn)
		{
			_licenseFileId 	= licenseFileId;
			_licenseFile 	= licenseFile;
			_importedOn 	= importedOn;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid LicenseFileId
		{
			get { return _licenseFileId; }
			set { 
				if (_licenseFileId != value) {
					_licenseFileId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string LicenseFile
		{
			get { return _licenseFile; }
			set { 
				if (_licenseFile != value) {
					_licenseFile = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public DateTime ImportedOn
		{
			get { return _importedOn; }
			set { 
				if (_importedOn != value) {
					_importedOn = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: NotificationDTO ]
    
    /// <summary>
    /// Links an email address to a template version id under its own notification id. The address
    /// is stored as given, with no format check.
    /// </summary>
    [Serializable]
    public class NotificationDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private Guid _notificationId = Guid.Empty;
    	private Guid _templateVersionId = Guid.Empty;
    	private string _emailAddress = String.Empty;
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public NotificationDTO()
		{
		}

		public NotificationDTO(Guid notificationId, Guid templateVersionId, String emailAddress)
		{
			_notificationId 	= notificationId;
			_templateVersionId 	= templateVersionId;
			_emailAddress 	= emailAddress;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid NotificationId
		{
			get { return _notificationId; }
			set { 
				if (_notificationId != value) {
					_notificationId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public Guid TemplateVersionId
		{
			get { return _templateVersionId; }
			set { 
				if (_templateVersionId != value) {
					_templateVersionId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string EmailAddress
		{
			get { return _emailAddress; }
			set { 
				if (_emailAddress != value) {
					_emailAddress = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: RecurrenceDTO ]
    
    /// <summary>
    /// Holds the schedule values for one template version, keyed only by TemplateVersionId. Every
    /// field is a value type, so none can be null, and unset values read as 0, false or
    /// DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class RecurrenceDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private Guid _templateVersionId = Guid.Empty;
    	private DateTime _startTime = default(DateTime);
    	private byte _dayOfMonth = default(byte);
    	private byte _daysOfWeek = default(byte);
    	private byte _frequency = default(byte);
    	/// <summary>
    	/// Interval, RangeMaxOccurrences and the three Interval* fields are int while the other
    	/// counters are byte. So only these can go negative or exceed 255, and no setter checks the
    	/// range.
    	/// </summary>
    	private int _interval = default(int);
    	private byte _monthOfYear = default(byte);
    	private byte _occurenceOfDayInMonth = default(byte);
    	private bool _scheduleType = default(bool);
    	private DateTime _rangeEndDate = default(DateTime);
    	private byte _rangeLimit = default(byte);
    	private int _rangeMaxOccurrences = default(int);
    	private DateTime _rangeStartDate = default(DateTime);
    	private int _intervalDay = default(int);
    	private int _intervalHour = default(int);
    	private int _intervalMinute = default(int);
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public RecurrenceDTO()
		{
		}

		/// <summary>
		/// Takes all sixteen values in field order and assigns them directly, so a loaded schedule
		/// raises no PropertyHasChanged. Values are not checked, so a DayOfMonth of 0 or 40 is kept
		/// as given.
		/// </summary>
		public RecurrenceDTO(Guid templateVersionId, DateTime startTime, byte dayOfMonth, byte daysOfWeek, byte frequency, int interval, byte monthOfYear, byte occurenceOfDayInMonth, bool scheduleType, DateTime rangeEndDate, byte rangeLimit, int rangeMaxOccurrences, DateTime rangeStartDate, int intervalDay, int intervalHour, int intervalMinute)
		{
			_templateVersionId 	= templateVersionId;
			_startTime 	= startTime;
			_dayOfMonth 	= dayOfMonth;
			_daysOfWeek 	= daysOfWeek;
			_frequency 	= frequency;
			_interval 	= interval;
			_monthOfYear 	= monthOfYear;
			_occurenceOfDayInMonth 	= occurenceOfDayInMonth;
			_scheduleType 	= scheduleType;
			_rangeEndDate 	= rangeEndDate;
			_rangeLimit 	= rangeLimit;
			_rangeMaxOccurrences 	= rangeMaxOccurrences;
			_rangeStartDate 	= rangeStartDate;
			_intervalDay 	= intervalDay;
			_intervalHour 	= intervalHour;
			_intervalMinute 	= intervalMinute;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid TemplateVersionId
		{
			get { return _templateVersionId; }
			set { 
				if (_templateVersionId != value) {
					_templateVersionId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public DateTime StartTime
		{
			get { return _startTime; }
			set { 
				if (_startTime != value) {
					_startTime = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte DayOfMonth
		{
			get { return _dayOfMonth; }
			set { 
				if (_dayOfMonth != value) {
					_dayOfMonth = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte DaysOfWeek
		{
			get { return _daysOfWeek; }
			set { 
				if (_daysOfWeek != value) {
					_daysOfWeek = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte Frequency
		{
			get { return _frequency; }
			set { 
				if (_frequency != value) {
					_frequency = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public int Interval
		{
			get { return _interval; }
			set { 
				if (_interval != value) {
					_interval = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte MonthOfYear
		{
			get { return _monthOfYear; }
			set { 
				if (_monthOfYear != value) {
					_monthOfYear = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte OccurenceOfDayInMonth
		{
			get { return _occurenceOfDayInMonth; }
			set { 
				if (_occurenceOfDayInMonth != value) {
					_occurenceOfDayInMonth = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool ScheduleType
		{
			get { return _scheduleType; }
			set { 
				if (_scheduleType != value) {
					_scheduleType = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public DateTime RangeEndDate
		{
			get { return _rangeEndDate; }
			set { 
				if (_rangeEndDate != value) {
					_rangeEndDate = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte RangeLimit
		{
			get { return _rangeLimit; }
			set { 
				if (_rangeLimit != value) {
					_rangeLimit = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public int RangeMaxOccurrences
		{
			get { return _rangeMaxOccurrences; }
			set { 
				if (_rangeMaxOccurrences != value) {
					_rangeMaxOccurrences = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// RangeStartDate and RangeEndDate are not nullable, so an absent date reads as
		/// DateTime.MinValue rather than null, and nothing here orders them against each other.
		/// </summary>
		public DateTime RangeStartDate
		{
			get { return _rangeStartDate; }
			set { 
				if (_rangeStartDate != value) {
					_rangeStartDate = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// IntervalDay, IntervalHour and IntervalMinute are separate fields with separate checks.
		/// Setting all three to new values calls PropertyHasChanged three times.
		/// </summary>
		public int IntervalDay
		{
			get { return _intervalDay; }
			set { 
				if (_intervalDay != value) {
					_intervalDay = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public int IntervalHour
		{
			get { return _intervalHour; }
			set { 
				if (_intervalHour != value) {
					_intervalHour = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public int IntervalMinute
		{
			get { return _intervalMinute; }
			set { 
				if (_intervalMinute != value) {
					_intervalMinute = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: ReplicateTaskDTO ]
    
    /// <summary>
    /// Holds per-task settings: a task id, a non-nullable connection id, target identifiers as
    /// strings, two XML payloads as strings and two bool flags. TargetVirtualApplianceId is its
    /// only nullable value-type field.
    /// </summary>
    [Serializable]
    public class ReplicateTaskDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private Guid _taskId = Guid.Empty;
    	private Guid _inventorySourceConnectionId = Guid.Empty;
    	/// <summary>
    	/// The target UUID, both XML strings and TargetHostMoRefId have no initializer and start
    	/// null on a parameterless instance. Both Guids start as Guid.Empty and both flags start
    	/// false.
    	/// </summary>
    	private string _targetVirtualMachineUuid;
    	private string _cIDXml;
    	private string _cBTXml;
    	private bool _failOver = default(bool);
    	private bool _testFailOver = default(bool);
    	private Guid? _targetVirtualApplianceId;
    	private string _targetHostMoRefId;
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public ReplicateTaskDTO()
		{
		}

		public ReplicateTaskDTO(Guid taskId, Guid inventorySourceConnectionId, string targetVirtualMachineUuid, string cIDXml, string cBTXml, bool failOver, bool testFailOver, Guid? targetVirtualApplianceId, string targetHostMoRefId)
		{
			_taskId 	= taskId;
			_inventorySourceConnectionId 	= inventorySourceConnectionId;
			_targetVirtualMachineUuid 	= targetVirtualMachineUuid;
			_cIDXml 	= cIDXml;
			_cBTXml 	= cBTXml;
			_failOver 	= failOver;
			_testFailOver 	= testFailOver;
			_targetVirtualApplianceId 	= targetVirtualApplianceId;
			_targetHostMoRefId 	= targetHostMoRefId;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid TaskId
		{
			get { return _taskId; }
			set { 
				if (_taskId != value) {
					_taskId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public Guid InventorySourceConnectionId
		{
			get { return _inventorySourceConnectionId; }
			set { 
				if (_inventorySourceConnectionId != value) {
					_inventorySourceConnectionId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string TargetVirtualMachineUuid
		{
			get { return _targetVirtualMachineUuid; }
			set { 
				if (_targetVirtualMachineUuid != value) {
					_targetVirtualMachineUuid = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// CIDXml and CBTXml are compared as strings. Reassigning identical XML text raises no
		/// notification, but any difference, whitespace included, does.
		/// </summary>
		public string CIDXml
		{
			get { return _cIDXml; }
			set { 
				if (_cIDXml != value) {
					_cIDXml = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string CBTXml
		{
			get { return _cBTXml; }
			set { 
				if (_cBTXml != value) {
					_cBTXml = value;
   					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// FailOver and TestFailOver are independent fields, and nothing here stops both from being
		/// true at once.
		/// </summary>
		public bool FailOver
		{
			get { return _failOver; }
			set { 
				if (_failOver != value) {
					_failOver = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool TestFailOver
		{
			get { return _testFailOver; }
			set { 
				if (_testFailOver != value) {
					_testFailOver = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public Guid? TargetVirtualApplianceId
		{
			get { return _targetVirtualApplianceId; }
			set { 
				if (_targetVirtualApplianceId != value) {
					_targetVirtualApplianceId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public string TargetHostMoRefId
		{
			get { return _targetHostMoRefId; }
			set { 
				if (_targetHostMoRefId != value) {
					_targetHostMoRefId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: ReplicateTemplateDTO ]
    
    /// <summary>
    /// Holds replication options for one template version: a byte-coded technology type and six
    /// bool switches, all false on a parameterless instance.
    /// </summary>
    [Serializable]
    public class ReplicateTemplateDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private Guid _templateVersionId = Guid.Empty;
    	private byte _replicationTechnologyTypeId = default(byte);
    	private bool _replicatePoweredOnOnly = default(bool);
    	private bool _checkDestinationFreeSpace = default(bool);
    	private bool _useCompression = default(bool);
    	private bool _updateNotes = default(bool);
    	private bool _enableGuestQuiescing = default(bool);
    	private bool _enableABM = default(bool);
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public ReplicateTemplateDTO()
		{
		}

		/// <summary>
		/// Assigns the eight values directly, in field order, so no notification is raised.
		/// </summary>
		public ReplicateTemplateDTO(Guid templateVersionId, byte replicationTechnologyTypeId, bool replicatePoweredOnOnly, bool checkDestinationFreeSpace, bool useCompression, bool updateNotes, bool enableGuestQuiescing, bool enableABM)
		{
			_templateVersionId 	= templateVersionId;
			_replicationTechnologyTypeId 	= replicationTechnologyTypeId;
			_replicatePoweredOnOnly 	= replicatePoweredOnOnly;
			_checkDestinationFreeSpace 	= checkDestinationFreeSpace;
			_useCompression 	= useCompression;
			_updateNotes 	= updateNotes;
			_enableGuestQuiescing 	= enableGuestQuiescing;
			_enableABM 	= enableABM;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid TemplateVersionId
		{
			get { return _templateVersionId; }
			set { 
				if (_templateVersionId != value) {
					_templateVersionId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public byte ReplicationTechnologyTypeId
		{
			get { return _replicationTechnologyTypeId; }
			set { 
				if (_replicationTechnologyTypeId != value) {
					_replicationTechnologyTypeId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool ReplicatePoweredOnOnly
		{
			get { return _replicatePoweredOnOnly; }
			set { 
				if (_replicatePoweredOnOnly != value) {
					_replicatePoweredOnOnly = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool CheckDestinationFreeSpace
		{
			get { return _checkDestinationFreeSpace; }
			set { 
				if (_checkDestinationFreeSpace != value) {
					_checkDestinationFreeSpace = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool UseCompression
		{
			get { return _useCompression; }
			set { 
				if (_useCompression != value) {
					_useCompression = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool UpdateNotes
		{
			get { return _updateNotes; }
			set { 
				if (_updateNotes != value) {
					_updateNotes = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool EnableGuestQuiescing
		{
			get { return _enableGuestQuiescing; }
			set { 
				if (_enableGuestQuiescing != value) {
					_enableGuestQuiescing = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public bool EnableABM
		{
			get { return _enableABM; }
			set { 
				if (_enableABM != value) {
					_enableABM = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion

    #region [ Class: ReplicateTemplateTaskDeviceMappingDTO ]
    
    /// <summary>
    /// Links one task id to one device mapping id, both starting as Guid.Empty. Each instance holds
    /// a single pair, so several mappings for one task need several instances.
    /// </summary>
    [Serializable]
    public class ReplicateTemplateTaskDeviceMappingDTO : DTOBase
    {
    	#region [ Declarations ]
    
    	private Guid _replicateTemplateTaskId = Guid.Empty;
    	private Guid _deviceMappingId = Guid.Empty;
    	
    	#endregion

   		#region [ Constructors and Destructors ]

		public ReplicateTemplateTaskDeviceMappingDTO()
		{
		}

		/// <summary>
		/// Stores the pair as given; Guid.Empty is accepted for either side.
		/// </summary>
		public ReplicateTemplateTaskDeviceMappingDTO(Guid replicateTemplateTaskId, Guid deviceMappingId)
		{
			_replicateTemplateTaskId 	= replicateTemplateTaskId;
			_deviceMappingId 	= deviceMappingId;
		}

		#endregion

		#region	[ Properties ]
		
		public Guid ReplicateTemplateTaskId
		{
			get { return _replicateTemplateTaskId; }
			set { 
				if (_replicateTemplateTaskId != value) {
					_replicateTemplateTaskId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		public Guid DeviceMappingId
		{
			get { return _deviceMappingId; }
			set { 
				if (_deviceMappingId != value) {
					_deviceMappingId = value;
   					PropertyHasChanged();
				}
			}
		}
		
		#endregion

    }
    
    #endregion
} // ixleVan.Database.DataFacade
