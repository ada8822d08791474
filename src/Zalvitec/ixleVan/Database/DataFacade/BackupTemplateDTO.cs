/*
 * Carries one backup template version as twenty values: its id, a byte type code, three integer
 * counts or thresholds and fifteen boolean options. Every property stores its value and calls the
 * inherited PropertyHasChanged only when the new value differs from the stored one, so repeated
 * assignments of the same value make no call. The all-parameters constructor writes every field
 * directly and makes no such call. With the empty constructor the id is Guid.Empty, every number
 * is zero and every flag is false. None of the values is validated or related to another here.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for BackupTemplate database object
    /// </summary>
    [Serializable]
    public class BackupTemplateDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public BackupTemplateDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public BackupTemplateDTO(System.Guid templateVersionId, byte spaceSavingTypeId, int retentionPolicyNumberOfSavePoints, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, bool backupOnlyIfPoweredOnFlag, bool checkFreeSpaceOnDestinationFlag, bool useCompressionFlag, bool updateVMNotesFlag, bool enableGuestQuiescingFlag, bool forceFullOnNextRun, bool performNetworkBackupOnFailureFlag, bool useAdvancedTransport, bool enableActiveBlockTracking, bool useCatalogFlag, bool autoSelectTransport, bool useSSLforLAN, bool runLocal, bool vSSLogTruncate, bool vSSAppQuiescing)
        {
            // All twenty values are positional and fifteen of them are bool, so swapping two flag
            // arguments compiles and silently stores each setting in the other's field; named
            // arguments at call sites guard against this. The three int parameters have the same
            // risk among themselves.
            _templateVersionId = templateVersionId;
            // A byte holds 0 to 255; the value is stored as given and nothing here checks it
            // against a known list of types.
            _spaceSavingTypeId = spaceSavingTypeId;
            // No lower or upper bound is enforced, so zero and negative counts are stored
            // unchanged.
            _retentionPolicyNumberOfSavePoints = retentionPolicyNumberOfSavePoints;
            _spaceSavingCountThreshold = spaceSavingCountThreshold;
            // The value is stored as given with no range check, so 150 or -5 is accepted like any
            // other integer.
            _spaceSavingPercentSizeThreshold = spaceSavingPercentSizeThreshold;
            _backupOnlyIfPoweredOnFlag = backupOnlyIfPoweredOnFlag;
            _checkFreeSpaceOnDestinationFlag = checkFreeSpaceOnDestinationFlag;
            _useCompressionFlag = useCompressionFlag;
            _updateVMNotesFlag = updateVMNotesFlag;
            _enableGuestQuiescingFlag = enableGuestQuiescingFlag;
            _forceFullOnNextRun = forceFullOnNextRun;
            _performNetworkBackupOnFailureFlag = performNetworkBackupOnFailureFlag;
            _useAdvancedTransport = useAdvancedTransport;
            _enableActiveBlockTracking = enableActiveBlockTracking;
            _useCatalogFlag = useCatalogFlag;
            _autoSelectTransport = autoSelectTransport;
            _useSSLforLAN = useSSLforLAN;
            _runLocal = runLocal;
            _vSSLogTruncate = vSSLogTruncate;
            _vSSAppQuiescing = vSSAppQuiescing;
        }

        /// <summary>
        /// Encapsulated field for TemplateVersionId
        /// </summary>
        private System.Guid _templateVersionId = System.Guid.Empty;
        public System.Guid TemplateVersionId
        {
            get { return _templateVersionId; }
            set
            {
                // Guid.Empty is both the default and a value a caller can assign, so an unset id
                // cannot be told apart from one explicitly set to Guid.Empty.
                if (_templateVersionId != value)
                {
                    _templateVersionId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for SpaceSavingTypeId
        /// </summary>
        private byte _spaceSavingTypeId;
        public byte SpaceSavingTypeId
        {
            get { return _spaceSavingTypeId; }
            set
            {
                // Setting 3 when 3 is stored skips the call; setting 4 stores it and calls
                // PropertyHasChanged once.
                if (_spaceSavingTypeId != value)
                {
                    _spaceSavingTypeId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for RetentionPolicyNumberOfSavePoints
        /// </summary>
        private int _retentionPolicyNumberOfSavePoints;
        public int RetentionPolicyNumberOfSavePoints
        {
            get { return _retentionPolicyNumberOfSavePoints; }
            set
            {
                // Changing 5 to 6 and back to 5 calls PropertyHasChanged twice even though the
                // final value matches the first.
                if (_retentionPolicyNumberOfSavePoints != value)
                {
                    _retentionPolicyNumberOfSavePoints = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for SpaceSavingCountThreshold
        /// </summary>
        private int _spaceSavingCountThreshold;
        public int SpaceSavingCountThreshold
        {
            get { return _spaceSavingCountThreshold; }
            set
            {
                // Integer comparison is exact, so every distinct value, including a negative one,
                // counts as a change.
                if (_spaceSavingCountThreshold != value)
                {
                    _spaceSavingCountThreshold = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for SpaceSavingPercentSizeThreshold
        /// </summary>
        private int _spaceSavingPercentSizeThreshold;
        public int SpaceSavingPercentSizeThreshold
        {
            get { return _spaceSavingPercentSizeThreshold; }
            set
            {
                // No clamping happens on assignment, so the stored value is always exactly what
                // was last set.
                if (_spaceSavingPercentSizeThreshold != value)
                {
                    _spaceSavingPercentSizeThreshold = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for BackupOnlyIfPoweredOnFlag
        /// </summary>
        private bool _backupOnlyIfPoweredOnFlag;
        public bool BackupOnlyIfPoweredOnFlag
        {
            get { return _backupOnlyIfPoweredOnFlag; }
            set
            {
                // Each boolean setter behaves the same way: the call is made only on a real flip
                // between true and false.
                if (_backupOnlyIfPoweredOnFlag != value)
                {
                    _backupOnlyIfPoweredOnFlag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for CheckFreeSpaceOnDestinationFlag
        /// </summary>
        private bool _checkFreeSpaceOnDestinationFlag;
        public bool CheckFreeSpaceOnDestinationFlag
        {
            get { return _checkFreeSpaceOnDestinationFlag; }
            set
            {
                if (_checkFreeSpaceOnDestinationFlag != value)
                {
                    _checkFreeSpaceOnDestinationFlag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for UseCompressionFlag
        /// </summary>
        private bool _useCompressionFlag;
        public bool UseCompressionFlag
        {
            get { return _useCompressionFlag; }
            set
            {
                if (_useCompressionFlag != value)
                {
                    _useCompressionFlag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for UpdateVMNotesFlag
        /// </summary>
        private bool _updateVMNotesFlag;
        public bool UpdateVMNotesFlag
        {
            get { return _updateVMNotesFlag; }
            set
            {
                if (_updateVMNotesFlag != value)
                {
                    _updateVMNotesFlag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for EnableGuestQuiescingFlag
        /// </summary>
        private bool _enableGuestQuiescingFlag;
        public bool EnableGuestQuiescingFlag
        {
            get { return _enableGuestQuiescingFlag; }
            set
            {
                if (_enableGuestQuiescingFlag != value)
                {
                    _enableGuestQuiescingFlag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for ForceFullOnNextRun
        /// </summary>
        private bool _forceFullOnNextRun;
        public bool ForceFullOnNextRun
        {
            get { return _forceFullOnNextRun; }
            set
            {
                // Nothing in this class clears or resets this flag; it keeps whatever value was
                // last assigned or passed to the constructor.
                if (_forceFullOnNextRun != value)
                {
                    _forceFullOnNextRun = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for PerformNetworkBackupOnFailureFlag
        /// </summary>
        private bool _performNetworkBackupOnFailureFlag;
        public bool PerformNetworkBackupOnFailureFlag
        {
            get { return _performNetworkBackupOnFailureFlag; }
            set
            {
                if (_performNetworkBackupOnFailureFlag != value)
                {
                    _performNetworkBackupOnFailureFlag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for UseAdvancedTransport
        /// </summary>
        private bool _useAdvancedTransport;
        public bool UseAdvancedTransport
        {
            get { return _useAdvancedTransport; }
            set
            {
                if (_useAdvancedTransport != value)
                {
                    _useAdvancedTransport = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for EnableActiveBlockTracking
        /// </summary>
        private bool _enableActiveBlockTracking;
        public bool EnableActiveBlockTracking
        {
            get { return _enableActiveBlockTracking; }
            set
            {
                if (_enableActiveBlockTracking != value)
                {
                    // The field and the property share a name apart from the leading underscore
                    // and case, and the constructor parameter reuses it, so renaming one should
                    // rename all three.
                    _enableActiveBlockTracking = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for UseCatalogFlag
        /// </summary>
        private bool _useCatalogFlag;
        public bool UseCatalogFlag
        {
            get { return _useCatalogFlag; }
            set
            {
                if (_useCatalogFlag != value)
                {
                    _useCatalogFlag = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for AutoSelectTransport
        /// </summary>
        private bool _autoSelectTransport;
        public bool AutoSelectTransport
        {
            get { return _autoSelectTransport; }
            set
            {
                if (_autoSelectTransport != value)
                {
                    _autoSelectTransport = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for UseSSLforLAN
        /// </summary>
        private bool _useSSLforLAN;
        public bool UseSSLforLAN
        {
            get { return _useSSLforLAN; }
            set
            {
                if (_useSSLforLAN != value)
                {
                    _useSSLforLAN = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for RunLocal
        /// </summary>
        private bool _runLocal;
        public bool RunLocal
        {
            get { return _runLocal; }
            set
            {
                if (_runLocal != value)
                {
                    _runLocal = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for VSSLogTruncate
        /// </summary>
        private bool _vSSLogTruncate;
        public bool VSSLogTruncate
        {
            get { return _vSSLogTruncate; }
            set
            {
                if (_vSSLogTruncate != value)
                {
                    // Property VSSLogTruncate is backed by field _vSSLogTruncate and filled by
                    // constructor parameter vSSLogTruncate; the casing differs across the three.
                    _vSSLogTruncate = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for VSSAppQuiescing
        /// </summary>
        private bool _vSSAppQuiescing;
        public bool VSSAppQuiescing
        {
            get { return _vSSAppQuiescing; }
            set
            {
                if (_vSSAppQuiescing != value)
                {
                    // Like every flag here, it defaults to false when the empty constructor is
                    // used.
                    _vSSAppQuiescing = value;
                    PropertyHasChanged();
                }
            }
        }

    }
}
