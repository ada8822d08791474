/*
 * Service-side client manager: it combines client registration with IService and IManager, and
 * declares an On-prefixed notification mirroring a method on IClientCallback with the same
 * argument types for every member except SetDebugger. The three job-view list notifications
 * present on the callback have no counterpart here. Names differ in places: OnInventoryRootAdded
 * and OnSendMsgAddAsync correspond to the callback's InventoryRootAdded and SendMsgAddAsync.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
	public interface IClientManager : IClientRegistration, IService, IManager
	{
		//Service Status Notification
		void OnServiceStatusChanged(ServiceStatusChangedEventArgs e);
		void SetDebugger(IDebugger debugger);


		//Connection Notification
		void OnConnectionAdded(ConnectionDTOEventArgs e);
		void OnConnectionRemoved(ConnectionDTOEventArgs e);
		void OnConnectionEdited(ConnectionDTOEventArgs e);
		void OnNoConnections();
		/// <summary>
		/// Argument order is (dto, result) and (dto, message), matching the callback's
		/// OnEndAddAsync and SendMsgAddAsync.
		/// </summary>
		void OnEndAddAsync(ConnectionDTO dto, AsyncResultArgs result);
		void OnSendMsgAddAsync(ConnectionDTO dto, AsyncResultArgs message);
		//Inventory notification
		void OnInventoryRootAdded(IInventoryNode inv);
		void OnInventoryRootBeginLoad(string connectionName);
		void OnInventoryLoadFailure(InventoryLoadFailureEventArgs e);
		void OnInventoryRefreshBegin();
		void OnInventoryRootRemoved(InventoryNodeDTO inv);
		void OnInventoryNodeChanged(InventoryNodeDTO dto);
		void OnInventoryNodeAdded(InventoryNodeDTO dto);
		void OnInventoryNodeMoved(InventoryNodeDTO dto);
		void OnInventoryNodeRemoved(InventoryNodeDTO dto);
		void OnHostLoadCompleted();

		//Converted Physical Machines notification

		void OnPhysicalInventoryNodeBeginLoad(string e);
		void OnPhysicalInventoryNodeAdded(IInventoryNode node);
		void OnPhysicalInventoryLoadFailure(InventoryLoadFailureEventArgs e);
		void OnPhysicalInventoryRefreshBegin();
		void OnPhysicalInventoryNodeRemoved(IInventoryNode inv);

		void OnJobTemplateChanged(JobTemplateEventArgs e);
		void OnSendMsgAddOrUpdateRepository(AddOrUpdateRepositoryEventArgs e);
		void OnRepositoryChanged(RepositoryEventArgs e);
		void OnJobTaskChanged(JobTaskChangedEventArgs e);
		void OnJobChanged(JobChangedEventArgs e);
		void OnSavePointChanged(SavePointChangedEventArgs e);
		void OnSavePointChangedFailure(SavePointChangedFailureEventArgs e);
		void OnSavePointDeleteStatusChanged(SavePointDeleteStatusChangedEventArgs e);
		void OnSavePointVMChanged(SavePointVMChangedEventArgs e);
		void OnJobViewSummaryCountChanged(JobViewSummaryEventArgs e);
		
		void OnLicensesChanged(LicensesChangedEventArgs e);
		void OnLicenseInvalid(LicenseInvalidEventArgs e);
		void OnLicenseValid(LicenseValidEventArgs e);
		void OnLicenseValidationMessage(LicenseValidationMessageEventArgs e);
		void OnHostLicenseChange(HostLicenseChangeEventArgs e);
		void OnLegacyBackupImportChanged(LegacyBackupImportEventArgs e);
		void OnBackupGroupChanged(BackupGroupDTO dto);
		void OnBackupGroupAdded(BackupGroupDTO dto);
		void OnBackupGroupRemoved(BackupGroupDTO dto);
        void OnBugReportCompleted(BugReport.BugReport result);
        void OnJobDataPurgeCompleted();

        void OnFlrFailure(FlrFailureEventArgs message);

	    void OnVaProgressMessage(TaskStateChangeEventArgs e);
	}
}
