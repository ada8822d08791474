using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataFacade
{
	#region Using Directives

	using System;

	#endregion

	/// <summary>
	/// Data transfer Object.  
	/// Reference to the database table: 'RestoreTemplate'
	/// </summary>
	[Serializable]
	public class RestoreTemplateDTO : DTOBase
	{

		#region Private Declarations

		/// <summary>
		/// This field starts as Guid.Empty, so an unset template version reads as Guid.Empty rather
		/// than null.
		/// </summary>
		private Guid _templateVersionId = Guid.Empty;
		/// <summary>
		/// Every flag is false in a default instance, and _restoreType is 0. Only the constructor
		/// or the setters change them.
		/// </summary>
		private Boolean _powerOnAfterRestoreFlag;
		private Boolean _overwriteVMFlag;
		private Boolean _overwriteDiskFilesFlag;
		private Boolean _updateVMNotesFlag;
		private Boolean _performNetworkRestoreOnFailureFlag;
		private Boolean _useAdvancedTransport;
		private Boolean _autoSelectTransport;
		private Boolean _useSSLforLAN;
		private Boolean _runLocal;
		private byte _restoreType;

        

        #endregion

		#region Properties

		/// <summary>
		/// Get or set TemplateVersionId value
		/// </summary>
		public Guid  TemplateVersionId
		{
			get { return _templateVersionId; } 
			set
			{ 
				if (_templateVersionId != value)
				{
					_templateVersionId = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set PowerOnAfterRestoreFlag value
		/// </summary>
		public Boolean  PowerOnAfterRestoreFlag
		{
			get { return _powerOnAfterRestoreFlag; } 
			set
			{ 
				// Boolean setters report only a real flip. Assigning false to a flag that is
				// already false calls nothing.
				if (_powerOnAfterRestoreFlag != value)
				{
					_powerOnAfterRestoreFlag = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set OverwriteVMFlag value
		/// </summary>
		public Boolean  OverwriteVMFlag
		{
			get { return _overwriteVMFlag; } 
			set
			{ 
				if (_overwriteVMFlag != value)
				{
					_overwriteVMFlag = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set OverwriteDiskFilesFlag value
		/// </summary>
		public Boolean  OverwriteDiskFilesFlag
		{
			get { return _overwriteDiskFilesFlag; } 
			set
			{ 
				if (_overwriteDiskFilesFlag != value)
				{
					_overwriteDiskFilesFlag = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set UpdateVMNotesFlag value
		/// </summary>
		public Boolean  UpdateVMNotesFlag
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
		/// Get or set PerformNetworkRestoreOnFailureFlag value
		/// </summary>
		public Boolean  PerformNetworkRestoreOnFailureFlag
		{
			get { return _performNetworkRestoreOnFailureFlag; } 
			set
			{ 
				if (_performNetworkRestoreOnFailureFlag != value)
				{
					_performNetworkRestoreOnFailureFlag = value;
					PropertyHasChanged(); 
				}
			}
		}

		/// <summary>
		/// Get or set UseAdvancedTransport value
		/// </summary>
		public Boolean  UseAdvancedTransport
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
		/// Get or set AutoSelectTransport value
		/// </summary>
		public Boolean  AutoSelectTransport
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
		/// Get or set UseSSLforLAN value
		/// </summary>
		public Boolean  UseSSLforLAN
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
		/// Get or set RunLocal value
		/// </summary>
		public Boolean  RunLocal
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
		/// Get or set RestoreType value
		/// </summary>
		public byte  RestoreType
		{
			get { return _restoreType; } 
			set
			{ 
				// Any byte value from 0 to 255 is accepted here without a range check.
				if (_restoreType != value)
				{
					_restoreType = value;
					PropertyHasChanged(); 
				}
			}
		}
	
	
		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Initialize a new instance of RestoreTemplateDTO
		/// </summary>
		public RestoreTemplateDTO()
		{
		}
	
		/// <summary>
		/// Initialize a new instance of RestoreTemplateDTO  
		/// with values to all non defaultable constructor parameters
		/// </summary>
		public RestoreTemplateDTO(Guid  templateVersionId, Boolean  powerOnAfterRestoreFlag, Boolean  overwriteVMFlag, Boolean  overwriteDiskFilesFlag, Boolean  updateVMNotesFlag, Boolean  performNetworkRestoreOnFailureFlag, Boolean  useAdvancedTransport, Boolean  autoSelectTransport, Boolean  useSSLforLAN, Boolean  runLocal, byte  restoreType)
		{
			// The constructor writes the fields directly and calls PropertyHasChanged for none of
			// them. All parameters between the first and the last are Booleans, so swapping two
			// arguments compiles without error and sets the wrong flag.
			_templateVersionId = templateVersionId;
			_powerOnAfterRestoreFlag = powerOnAfterRestoreFlag;
			_overwriteVMFlag = overwriteVMFlag;
			_overwriteDiskFilesFlag = overwriteDiskFilesFlag;
			_updateVMNotesFlag = updateVMNotesFlag;
			_performNetworkRestoreOnFailureFlag = performNetworkRestoreOnFailureFlag;
			_useAdvancedTransport = useAdvancedTransport;
			_autoSelectTransport = autoSelectTransport;
			_useSSLforLAN = useSSLforLAN;
			_runLocal = runLocal;
			_restoreType = restoreType;
		}
		
	#endregion
	}

}
