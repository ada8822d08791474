/*
 * Drives the repository list area of the client. It answers add and edit repository events by
 * opening a dialog for each repository type in a short-lived child work item, and it builds the
 * type-grouped tree data from repository DTOs. Views are created once per ID in the work item's
 * Items and reused by both Show overloads. The toolbar buttons depend on the "Repositories" group
 * that Show registers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

using Zalvitec.ixleVan.Localization.Properties;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
	public class RepositoryListWorkItemController : WorkItemController, IToolbarController
	{
		/// <summary>
		/// ID under which Show() stores and later finds its own RepositoryView in WorkItem.Items.
		/// </summary>
		private const string VIEW_ID_REPOSITORY_LIST = "RepositoryListView";

		/// <summary>
		/// The CAB event broker delivers this topic on the UI thread, so the modal dialogs below
		/// can be shown directly.
		/// </summary>
		[EventSubscription("local://AddRepository", ThreadOption.UserInterface)]
		public void OnAddRepository(object sender, AddRepositoryEventArgs e)
		{
			// Each repository type maps to its own dialog controller; adding a type needs a case
			// here and in OnEditRepository, otherwise the default case throws.
			switch (e.RepositoryType) {
				case RepositoryTypes.SFTP:
					// The child work item exists only while RunDialog runs; in every case the
					// using block disposes it once the dialog returns.
					using (ControlledWorkItem<AddSftpRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddSftpRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog();
					}
					break;
				case RepositoryTypes.CIFS:
					using (ControlledWorkItem<AddCifsRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddCifsRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog();
					}
					break;
				case RepositoryTypes.FTP:
					using (ControlledWorkItem<AddFtpRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddFtpRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog();
					}
					break;
				case RepositoryTypes.NFS:
					using (ControlledWorkItem<AddNfsRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddNfsRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog();
					}
					break;
				case RepositoryTypes.NVSD:
					using (ControlledWorkItem<AddNVSDRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddNVSDRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog();
					}
					break;
				case RepositoryTypes.DD_BOOST:
					using (ControlledWorkItem<AddDDBoostRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddDDBoostRepositoryWorkItemController>>())
					{
						workItem.Controller.RunDialog();
					}
					break;
				default:
					throw new System.InvalidOperationException(string.Format("{0}:{1}", ixleVanCommonStrings.UnsupportedRepositoryType, e.RepositoryType));
			}
		}

		[EventSubscription("local://EditRepository", ThreadOption.UserInterface)]
		public void OnEditRepository(object sender, EditRepositoryEventArgs e)
		{
			switch (e.RepositoryType) {
				case RepositoryTypes.SFTP:
					using (ControlledWorkItem<AddSftpRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddSftpRepositoryWorkItemController>>()) {
						// These are the same dialogs used for adding, but here RunDialog receives
						// the existing DTO to edit.
						workItem.Controller.RunDialog(e.DTO);
					}
					break;
				case RepositoryTypes.CIFS:
					using (ControlledWorkItem<AddCifsRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddCifsRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog(e.DTO);
					}
					break;
				case RepositoryTypes.FTP:
					using (ControlledWorkItem<AddFtpRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddFtpRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog(e.DTO);
					}
					break;
				case RepositoryTypes.NFS:
					using (ControlledWorkItem<AddNfsRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddNfsRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog(e.DTO);
					}
					break;
				case RepositoryTypes.NVSD:
					using (ControlledWorkItem<AddNVSDRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddNVSDRepositoryWorkItemController>>()) {
						workItem.Controller.RunDialog(e.DTO);
					}
					break;
				case RepositoryTypes.DD_BOOST:
					using (ControlledWorkItem<AddDDBoostRepositoryWorkItemController> workItem = WorkItem.WorkItems.AddNew<ControlledWorkItem<AddDDBoostRepositoryWorkItemController>>())
					{
						workItem.Controller.RunDialog(e.DTO);
					}
					break;
				default:
					throw new System.InvalidOperationException(string.Format("{0}:{1}", ixleVanCommonStrings.UnsupportedRepositoryType, e.RepositoryType));
			}
		}


		/// <summary>
		/// Builds fresh tree data on each call: six type nodes in the fixed order CIFS, SFTP, FTP,
		/// NFS, NVSD, DD Boost, then every DTO list from the dictionary is handed to AddItemNode.
		/// The dictionary keys are not used. With an empty dictionary, AddItemNode is never called.
		/// </summary>
		public static BindingList<RepositoryTree> RefreshRepositoryList(Dictionary<string, BindingList<RepositoryDTO>> repositoryItems)
		{
			BindingList<RepositoryTree> list = new BindingList<RepositoryTree>();
			RepositoryTreeRepositoryNode cifsrepoNode = new RepositoryTreeRepositoryNode();

			list.Add(cifsrepoNode.CIFSNode);
			list.Add(cifsrepoNode.SFTPNode);
			list.Add(cifsrepoNode.FTPNode);
			list.Add(cifsrepoNode.NFSNode);
			list.Add(cifsrepoNode.NVSDNode);
			list.Add(cifsrepoNode.DDBNode);

			foreach (var kvp in repositoryItems) {
				cifsrepoNode.AddItemNode(kvp.Value);
			}

			return list;
		}

		/// <summary>
		/// Re-selects tree nodes by repository ID in the first RepositoryView found; with no such
		/// view nothing happens. Existing selections are cleared first, and an empty list selects
		/// the default node instead.
		/// </summary>
		public void SelectRepositories(List<Guid> repositories)
		{
			RepositoryView repositoryView = null;

			ICollection<object> views = WorkItem.Items.FindByType(typeof(RepositoryView));

			if (views.Count > 0) {
				repositoryView = views.Select(obj => obj as RepositoryView).FirstOrDefault();

				if (repositoryView == null) {
					return;
				}

				repositoryView.ClearRepositoryTreeSelections();

				if (repositories.Count == 0) {
					repositoryView.SelectDefaultRepositoryTreeNode();
					return;
				}

				foreach (var repo in repositories) {
					repositoryView.SelectRepositoryTreeNode(repo);
				}
			}
		}

		/// <summary>
		/// Running the work item shows nothing; the view appears only through Show.
		/// </summary>
		public override void Run()
		{

		}

		public List<TbButton> GetToolbarButtons(string activeGroup)
		{
			List<TbButton> buttons = new List<TbButton>();

			if (activeGroup == "Repositories") {
				buttons.Add(new TbButton(ixleVanCommonStrings.Remove, "local://RemoveSavePoint", Shortcut.None, Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.SavepointRemove16x16, false, TbButton.ButtonType.Button, 50));
			}
			return buttons;
		}

		/// <summary>
		/// Places the list view, created or reused under VIEW_ID_REPOSITORY_LIST with the standard
		/// toolbar, as the "Repositories" group in the main explorer bar, filling its area.
		/// </summary>
		public void Show()
		{
			UIExtensionSite mainExplorerBar = WorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_EXPLORER_BAR];

			RepositoryView testView = getView(VIEW_ID_REPOSITORY_LIST);

			if (testView != null)
				testView.SetupToolBar(false);
			testView.Dock = DockStyle.Fill;
			UIHelper.AddOutlookBarGroup("Repositories",
				ixleVanCommonStrings.MyRepositories,
				ixleVanCommonStrings.ManageYourRepositoryConnections,
				Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.Repository16x16,
				mainExplorerBar, testView);
		}

		/// <summary>
		/// Shows the view registered under the caller's id in another workspace; each distinct id
		/// gets its own RepositoryView, and alternateToolbar picks the toolbar setup.
		/// </summary>
		public void Show(Microsoft.Practices.CompositeUI.SmartParts.IWorkspace parentWorkSpace, string id, bool alternateToolbar)
		{
			RepositoryView testView = getView(id);
			if (testView != null)
				testView.SetupToolBar(alternateToolbar);
			parentWorkSpace.Show(testView);
		}

		/// <summary>
		/// Get-or-create by ID: the first call adds a new RepositoryView to WorkItem.Items under
		/// that ID, and later calls with the same ID return that same instance.
		/// </summary>
		private RepositoryView getView(string ID)
		{
			RepositoryView view = WorkItem.Items.Get<RepositoryView>(ID);

			if (view == null) {
				view = WorkItem.Items.AddNew<RepositoryView>(ID);
			}

			return view;
		}
	}
}
