using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.Jobs;
using System.Reflection;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.WorkItems;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Arguments;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{

	public class OptionsSelectView_Presenter<T> : PresenterBase
	{
		#region Private Variables

		private readonly WorkItem _workItem;
		private readonly BindingList<FlagListingItem<T>> _flagTypesList = new BindingList<FlagListingItem<T>>();
		private JobTemplateDTO _jobDTO = null;

		private OptionsSelectView<T> _view;
		private IActiveJobTemplateService _activeJobTemplateService;
		private IJobWizardInitializationService _jobWizardInitializationService;

        private bool _originalUseCompressionSetting = false;
		private bool disposedValue;

		#endregion

		#region Constructors

		/// <summary>
		/// Public Ctor
		/// </summary>
		[InjectionConstructor]
		public OptionsSelectView_Presenter([ServiceDependency] WorkItem workItem)
		{
			_workItem = workItem;
			_workItem.Items.Add(this);

			// one row for each option of T: its single-bit values that have a readable description, each value once
			foreach (T flag in Enum.GetValues(typeof(T)))
			{
				int value = Convert.ToInt32(flag);
				if (value != 0 && (value & (value - 1)) == 0 && !_flagTypesList.Any(item => item.FlagType.Equals(flag))
					&& Attribute.IsDefined(typeof(T).GetField(flag.ToString()), typeof(Zalvitec.ixleVan.Localization.ReadableDescriptionAttribute)))
				{
					_flagTypesList.Add(new FlagListingItem<T>(flag, false));
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the Selection Screen for the Options Screen.
		/// </summary>
		internal OptionsSelectView<T> View
		{
			set { _view = value; }
			get { return _view; }
		}

		#endregion

		#region IDisposable Members

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposedValue)
			{
				if (disposing)
				{
					if (_workItem != null)
					{
						_workItem.Items.Remove(this);
					    _workItem.Items.Remove(_view);
					}
				}
			}
			this.disposedValue = true;
		}

		#endregion

		#region DependancyParts

		/// <summary>
		/// IActiveJobTemplateSvc
		/// </summary>
		[ServiceDependency]
		public IActiveJobTemplateService ActiveJobTemplateService
		{
			set { _activeJobTemplateService = value; }
		}

		/// <summary>
		/// IJobWizardInitializationSvc
		/// </summary>
		[ServiceDependency]
		public IJobWizardInitializationService JobWizardInitializationService
		{
			set { _jobWizardInitializationService = value; }
		}

		/// <summary>
		/// Get and set the BackUp Job from the active Job
		/// </summary>
		internal void getJobTemplate()
		{
			_jobDTO = _activeJobTemplateService.ActiveJobTemplateDTO;
		}

		/// <summary>
		/// Initializes the view with the active job template
		/// </summary>
		internal void InitializeView()
		{
			getJobTemplate();
		}

		#endregion

		#region FlagTypesList

		/// <summary>
		/// Gets the FlagTypeList bound to the Grid
		/// </summary>
		internal BindingList<FlagListingItem<T>> FlagTypesList
		{
			get { return _flagTypesList; }
		}

		/// <summary>
		/// Updates the FlagTypeList with the Flags from the Job,
		/// and sets the current Active FlagListingItems in the BindingList
		/// as checked.
		/// </summary>
		public void UpdateFlagTypesList()
		{
			//First we need to get a list of the individual flags
			List<T> jobFlagsList = new List<T>();
			PropertyInfo jobFlagsPropertyInfo = _jobDTO.GetType().GetProperty("Flags", typeof(T));
			int flagValue = (int)jobFlagsPropertyInfo.GetValue(_jobDTO, null);

			String jobFlagsString = Enum.Format(typeof(T), flagValue, "G");
			String[] jobFlagsStringsArray = jobFlagsString.Split(',');

			foreach (string flag in jobFlagsStringsArray)
			{
				string normalized = flag.Trim();
				FieldInfo fieldInfo = typeof(T).GetField(normalized);

				jobFlagsList.Add((T)fieldInfo.GetValue(null));
			}

			//Now that we have the flags in the job we need to set			
			//the checked flags in the checklist
			foreach (FlagListingItem<T> flagItem in _flagTypesList)
			{
				if (jobFlagsList.Contains((T)Enum.Parse(typeof(T), "AllFlags")))
				{
					flagItem.IsChecked = true;
				}
				else
				{
					flagItem.IsChecked = jobFlagsList.Contains(flagItem.FlagType);
				}
			}
            if (_jobDTO != null)
            {
                //set the class level original compression setting after updating default storing overrides
                PropertyInfo originalCompressionPropertyInfo = _jobDTO.GetType().GetProperty("Flags", typeof(T));
                _originalUseCompressionSetting = (((int)(BackupFlagTypes)originalCompressionPropertyInfo.GetValue(_jobDTO, null)) & (int)BackupFlagTypes.USE_COMPRESSION) == (int)BackupFlagTypes.USE_COMPRESSION;
            }

		    BackupJobTemplateDTO backupTemplateDto = _jobDTO as BackupJobTemplateDTO;
            bool isDataStoreTarget = backupTemplateDto != null && backupTemplateDto.IncludedRepositories[0].Type == RepositoryTypes.VMwareSecondaryDatastore;
            bool isVClouldDatastore = backupTemplateDto != null && backupTemplateDto.IncludedRepositories[0].Type == RepositoryTypes.VCloudSecondaryDatastore;
            // Disable Compression if target source is a Datastore / vCloud Datastore
            foreach (FlagListingItem<T> flagItem in FlagTypesList)
            {
                if (flagItem.FlagType.Equals(BackupFlagTypes.USE_COMPRESSION))
                {
                    flagItem.IsChecked = (!isDataStoreTarget && !isVClouldDatastore) && _originalUseCompressionSetting;
                    flagItem.AllowEdit = (!isDataStoreTarget && !isVClouldDatastore);
                    break;
                }
            }
		}

		/// <summary>
		/// Sets the selected flag values in job templates flag property
		/// </summary>
		public void SetTemplateFlagTypes()
		{
			int returnFlagValue = 0;

			foreach (FlagListingItem<T> flagItem in _flagTypesList)
			{
				if (flagItem.IsChecked &&
					!returnFlagValue.Equals(Enum.Parse(typeof(T), "NoFlags")))
				{
					returnFlagValue += (int)Enum.Parse(typeof(T), Enum.GetName(typeof(T), flagItem.FlagType));
				}
			}

			PropertyInfo jobFlagsPropertyInfo = _jobDTO.GetType().GetProperty("Flags", typeof(T));
			jobFlagsPropertyInfo.SetValue(_jobDTO, Enum.ToObject(typeof(T), returnFlagValue), null);
		}

		#endregion

		#region Task Failover methods

		/// <summary>
		/// Shows the Task Failover Shell View
		/// </summary>
		public void ShowTaskFailoverShellView()
		{
            TaskFailoverWorkItem _replTaskFailoverWorkItem = _workItem.Items.Get<TaskFailoverWorkItem>(WorkItemNames.TASK_FAILOVER_WORK_ITEM);
            if (_replTaskFailoverWorkItem == null)
            {
                _replTaskFailoverWorkItem = _workItem.Items.AddNew<TaskFailoverWorkItem>(WorkItemNames.TASK_FAILOVER_WORK_ITEM);
            }
            _replTaskFailoverWorkItem.Run();
		}

		/// <summary>
		/// Handler to save Task Failover options in our JobDTO
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		[EventSubscription("SaveTaskFailoverOptions", ThreadOption.UserInterface)]
		public void SaveTaskFailoverOptionsHandler(object sender, TransportFailoverEventArgs e)
		{			
			_jobDTO.TransportFailoverList = e.TransportTypeDtos;
			SetTransportFailoverString();
		}

		/// <summary>
		/// Sets the Transport Failover string on the view
		/// </summary>
		public void SetTransportFailoverString()
		{	
			if (_jobDTO.Type == JobTypes.Replication)
			{
				View.SetTransportFailoverString(((ReplWorkItemBase)_workItem).GetTransportFailoverString());
			}
		}

		public bool IsTechnologyTypeHybrid()
		{
			return _jobDTO.Type == JobTypes.Replication && ((ReplWorkItemBase)_workItem).IsTechnologyTypeHybrid;
		}

		#endregion

	}
}
