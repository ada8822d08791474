/*
 * Callback contract a client passes to RegisterClient so notifications can be delivered to it.
 * Apart from ClientIdentifier every member returns void; five take no argument, SendMsgAddAsync
 * and OnEndAddAsync take a connection plus AsyncResultArgs, and the rest take a single event-args
 * object, DTO, node or name string. The methods group by subject: connections, virtual and
 * physical inventory, job templates, repositories, jobs and tasks, save points, job views,
 * licenses, backup groups, bug reports, data purge, Flr failures and VA progress.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
	public interface IClientCallback
	{
		/// <summary>
		/// ClientIdentifier is a Guid, the same type RegisterClient takes as clientID alongside
		/// this callback.
		/// </summary>
		Guid ClientIdentifier { get; }

		void OnServiceStatusChanged(ServiceStatusChangedEventArgs e);
		/// <summary>
		/// Root additions arrive as IInventoryNode while root removals and node changes arrive as
		/// InventoryNodeDTO, so handlers cannot assume one node type across these members.
		/// </summary>
		void InventoryRootAdded(IInventoryNode dto);
		void SendMsgAddAsync(ConnectionDTO dto, AsyncResultArgs message);
		void OnEndAddAsync(ConnectionDTO dto, AsyncResultArgs result);
		void OnConnectionAdded(ConnectionDTOEventArgs args);
		void OnConnectionRemoved(ConnectionDTOEventArgs args);
		void OnConnectionEdited(ConnectionDTOEventArgs args);
		void OnNoConnections();
		void InventoryRootBeginLoad(string connectionName);
		void InventoryLoadFailure(InventoryLoadFailureEventArgs e);
		void InventoryRefreshBegin();
		void InventoryRootRemoved(InventoryNodeDTO dto);
		void InventoryNodeChanged(InventoryNodeDTO dto);
		void InventoryNodeAdded(InventoryNodeDTO dto);
		void InventoryNodeMoved(InventoryNodeDTO dto);
		void InventoryNodeRemoved(InventoryNodeDTO dto);
		void OnHostLoadCompleted();
		void PhysicalInventoryNodeBeginLoad(string connectionName);
		void PhysicalInventoryNodeAdded(IInventoryNode node);
		void PhysicalInventoryLoadFailure(InventoryLoadFailureEventArgs e);
		void PhysicalInventoryRefreshBegin();
		void PhysicalInventoryNodeRemoved(IInventoryNode inv);
		void OnJobTemplateChanged(JobTemplateEventArgs e);
		void OnSendMsgAddOrUpdateRepository(AddOrUpdateRepositoryEventArgs e);
		void OnRepositoryChanged(RepositoryEventArgs e);
		void OnJobTaskChanged(JobTaskChangedEventArgs e);
		void OnJobChanged(JobChangedEventArgs e);
		void OnSavePointChanged(SavePointChangedEventArgs e);
		void OnSavePointChangedFailure(SavePointChangedFailureEventArgs e);
		void OnSavePointDeleteStatusChanged(SavePointDeleteStatusChangedEventArgs e);
		void OnSavePointVMChanged(SavePointVMChangedEventArgs e);
		/// <summary>
		/// The recent, upcoming and current job-view notifications appear here but not on
		/// IClientManager, which declares only the summary count.
		/// </summary>
		void OnJobViewRecentChanged(JobViewRecentChangedEventArgs e);
		void OnJobViewUpcomingChanged(JobViewUpcomingChangedEventArgs e);
		void OnJobViewCurrentChanged(JobViewCurrentChangedEventArgs e);
		void OnJobViewSummaryCountChanged(JobViewSummaryEventArgs e);
		void OnLicensesChanged(LicensesChangedEventArgs e);
		void OnLicenseValid(LicenseValidEventArgs e);
		void OnLicenseInvalid(LicenseInvalidEventArgs e);
		void OnLicenseValidationMessage(LicenseValidationMessageEventArgs e);
		void OnHostLicenseChange(HostLicenseChangeEventArgs e);
		void OnLegacyBackupImportChanged(LegacyBackupImportEventArgs e);
		void OnBackupGroupChanged(BackupGroupDTO dto);
		void OnBackupGroupAdded(BackupGroupDTO dto);
		void OnBackupGroupRemoved(BackupGroupDTO dto);
        void OnBugReportCompleted(Zalvitec.ixleVan.Facade.BugReport.BugReport report);

        void OnJobDataPurgeCompleted();

        void OnFlrFailure(FlrFailureEventArgs error);

	    void OnVaProgressMessage(TaskStateChangeEventArgs e);
	}
}
