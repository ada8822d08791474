/*
 * Shows a tree of saved report templates grouped under one root node per report type, with a
 * toolbar and a context menu to add, edit, remove and run them. The presenter supplies the
 * report-type descriptions that become the roots and receives every add, edit, remove and run
 * request. The view itself only updates the tree and the enabled state of the toolbar buttons.
 * Root nodes are found again by comparing their displayed text with the localized type names.
 * Selecting a report with the left mouse button publishes it through a globally scoped
 * event-broker topic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Client.ReportViewModule.Interfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Views
{
	/// <summary>
	/// Composite UI smart part that lets the user manage report templates through a tree. Each
	/// report node's Tag holds its ReportDTO, and each root node's Tag holds the IItemDescription
	/// it was built from. Every selection-dependent action reads the first selected node, so
	/// keeping those tags in place is what lets handlers tell reports from roots.
	/// </summary>
	[SmartPart]
	public class ReportTemplateView : UserControl, IReportTemplateView
	{
		/// <summary>
		/// Key of the single UltraToolbar created in InitializeComponent. The constructor's caption
		/// lookups fail if the two strings differ.
		/// </summary>
		private const string REPORTS_TOOLBAR = "UltraToolbarReport";
		/// <summary>
		/// Set once through the Presenter property and used by every action that leaves the view.
		/// </summary>
		private ReportTemplatePresenter _presenter;

		private System.ComponentModel.IContainer components = null;
		private Zalvitec.Windows.Forms.Controls.Panel panelTreeView;
		private Zalvitec.Windows.Forms.Controls.Tree reportsTree;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReportTemplateView_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReportTemplateView_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReportTemplateView_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ReportTemplateView_Toolbars_Dock_Area_Bottom;
		private Zalvitec.Windows.Forms.Controls.ToolBarManager toolBarManagerReport;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripReport;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;

		/// <summary>
		/// Tool keys stay as the English strings built in InitializeComponent, and
		/// toolBarManagerReport_ToolClick switches on those keys. The constructor replaces only the
		/// visible captions with localized text. It does so both on the toolbar's own tool
		/// instances and on the manager's root tool collection.
		/// </summary>
		public ReportTemplateView()
		{
			InitializeComponent();

			toolBarManagerReport.Toolbars[REPORTS_TOOLBAR].Tools["Add"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Add;
			toolBarManagerReport.Toolbars[REPORTS_TOOLBAR].Tools["Edit"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Edit;
			toolBarManagerReport.Toolbars[REPORTS_TOOLBAR].Tools["Remove"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Remove;
			toolBarManagerReport.Toolbars[REPORTS_TOOLBAR].Tools["Run"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Run;

			toolBarManagerReport.Tools["Add"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Add;
			toolBarManagerReport.Tools["Backup Job Summary Report"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.BackupJobSummaryReport;
			toolBarManagerReport.Tools["Restore Job Summary Report"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.RestoreJobSummaryReport;
			toolBarManagerReport.Tools["Restore Task Report"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.RestoreTaskReport;
			toolBarManagerReport.Tools["Replicate Job Summary Report"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.ReplicateJobSummaryReport;
			toolBarManagerReport.Tools["Replicate Task Report"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.ReplicateTaskReport;
			toolBarManagerReport.Tools["Backup Task Report"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.BackupTaskReport;
			toolBarManagerReport.Tools["Edit"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Edit;
			toolBarManagerReport.Tools["Run"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Run;
			toolBarManagerReport.Tools["Remove"].SharedProps.Caption = Localization.Properties.ixleVanCommonStrings.Remove;

			addToolStripMenuItem.Text = Localization.Properties.ixleVanCommonStrings.Add;
		}

		/// <summary>
		/// The Composite UI builder creates the presenter because of CreateNew. The setter links
		/// the presenter back to this view so its calls can reach the view's methods.
		/// </summary>
		[CreateNew]
		public ReportTemplatePresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
			get
			{
				return _presenter;
			}
		}

		/// <summary>
		/// Published under the global "SelectReportEvent" topic. Subscribers anywhere in the event
		/// broker's scope receive the chosen ReportDTO.
		/// </summary>
		[EventPublication("SelectReportEvent", PublicationScope.Global)]
		public event EventHandler<DataEventArgs<ReportDTO>> SelectReportEventHandler;

		/// <summary>
		/// Runs as an injection method. It dereferences _presenter, so the Presenter property must
		/// already be set.
		/// </summary>
		[InjectionMethod]
		public void Initialize()
		{
			_presenter.InitializeView();
		}

		/// <summary>
		/// Builds the tree in two passes. First it adds one root per report-type description. Then
		/// it adds each report under the root that matches its Type. The second pass depends on the
		/// first, because roots are found by their localized text, not by reference.
		/// </summary>
		public void RenderReports(List<ReportDTO> reports)
		{
			List<IItemDescription> reportDescriptions = Presenter.GetReportTypeDescriptions();
			foreach (IItemDescription description in reportDescriptions)
			{
				if (description != null)
				{
					// The node key is the description's Id as a string, and its display text
					// starts as the raw Name.
					UltraTreeNode reportNode = reportsTree.Nodes.Add(description.Id.ToString(), description.Name);
					if (reportNode != null)
					{
						reportNode.Tag = description;
						// Matches the English description names and swaps in localized text and an
						// icon. The localized text is what FindNode and GetSelectedNodeType
						// compare against later. A description whose Name is not one of these six
						// keeps its raw Name, so root lookups by type will not find it unless the
						// two strings happen to be equal.
						switch (description.Name)
						{
							case "Backup Task Report":
								reportNode.Override.NodeAppearance.Image = Properties.Resources.BackupReport16x16;
								reportNode.Text = Localization.Properties.ixleVanCommonStrings.BackupTaskReport;
								break;
							case "Restore Task Report":
								reportNode.Override.NodeAppearance.Image = Properties.Resources.RestoreReport16x16;
								reportNode.Text = Localization.Properties.ixleVanCommonStrings.RestoreTaskReport;
								break;
							case "Replicate Task Report":
								reportNode.Override.NodeAppearance.Image = Properties.Resources.ReplicationReport16x16;
								reportNode.Text = Localization.Properties.ixleVanCommonStrings.ReplicateTaskReport;
								break;
							case "Backup Job Summary Report":
								reportNode.Override.NodeAppearance.Image = Properties.Resources.BackupSummaryReport16x16;
								reportNode.Text = Localization.Properties.ixleVanCommonStrings.BackupJobSummaryReport;
								break;
							case "Restore Job Summary Report":
								reportNode.Override.NodeAppearance.Image = Properties.Resources.RestoreSummaryReport16x16;
								reportNode.Text = Localization.Properties.ixleVanCommonStrings.RestoreJobSummaryReport;
								break;
							case "Replicate Job Summary Report":
								reportNode.Override.NodeAppearance.Image = Properties.Resources.ReplicationSummaryReport16x16;
								reportNode.Text = Localization.Properties.ixleVanCommonStrings.ReplicateJobSummaryReport;
								break;
						}
					}
				}
			}

			// Each lookup returns the first top-level node whose text equals the localized name,
			// or null. Every report type in the list needs its root created above, because the
			// results are used directly below.
			UltraTreeNode rootBackupNode = GetBackupReportNode();
			UltraTreeNode rootRestoreNode = GetRestoreReportNode();
			UltraTreeNode rootReplicateNode = GetReplicateReportNode();
			UltraTreeNode rootBackupJobSummaryReportNode = GetBackupJobSummaryReportNode();
			UltraTreeNode rootRestoreJobSummaryReportNode = GetRestoreJobSummaryReportNode();
			UltraTreeNode rootReplicateJobSummaryReportNode = GetReplicateJobSummaryReportNode();
			foreach (ReportDTO reportDTO in reports)
			{
				UltraTreeNode reportNode = null;
				switch (reportDTO.Type)
				{
					case Facade.Enumerations.ReportType.Backup:
						reportNode = rootBackupNode.Nodes.Add(reportDTO.Id.ToString(), reportDTO.Name);
						break;
					case Facade.Enumerations.ReportType.Restore:
						reportNode = rootRestoreNode.Nodes.Add(reportDTO.Id.ToString(), reportDTO.Name);
						break;
					case Facade.Enumerations.ReportType.Replicate:
						reportNode = rootReplicateNode.Nodes.Add(reportDTO.Id.ToString(), reportDTO.Name);
						break;
					case Facade.Enumerations.ReportType.BackupJobSummary:
						reportNode = rootBackupJobSummaryReportNode.Nodes.Add(reportDTO.Id.ToString(), reportDTO.Name);
						break;
					case Facade.Enumerations.ReportType.RestoreJobSummary:
						reportNode = rootRestoreJobSummaryReportNode.Nodes.Add(reportDTO.Id.ToString(), reportDTO.Name);
						break;
					case Facade.Enumerations.ReportType.ReplicateJobSummary:
						reportNode = rootReplicateJobSummaryReportNode.Nodes.Add(reportDTO.Id.ToString(), reportDTO.Name);
						break;
				}
				// Tagging with the DTO marks the node as a report rather than a root for
				// GetSelectedNodeType, the mouse handlers and RunReport.
				reportNode.Tag = reportDTO;
			}
			// The tree sorts ascending through the designer override, so nodes appear in sorted
			// order regardless of input order.
			reportsTree.ExpandAll();
		}

		/// <summary>
		/// Nothing is added when the root for reportType is not in the tree. GetReportNode throws
		/// ArgumentException when reportType is outside the six known types.
		/// </summary>
		public void AddReportToTree(ReportDTO reportDTO, ReportType reportType)
		{
			UltraTreeNode reportNode = GetReportNode(reportType);
			if (reportNode != null)
			{
				UltraTreeNode newReportNode = reportNode.Nodes.Add(reportDTO.Id.ToString(), reportDTO.Name);
				newReportNode.Tag = reportDTO;
				// The new node becomes the current selection, so the Edit, Remove and Run paths
				// act on it next.
				newReportNode.Selected = true;
				reportsTree.ExpandAll();
			}
		}

		/// <summary>
		/// Finds the report by Id among the children of its type's root, not by reference. A DTO
		/// with the same Id from another source still removes the node.
		/// </summary>
		public void RemoveReportFromTree(ReportDTO reportDTO, ReportType reportType)
		{
			UltraTreeNode reportNode = GetReportNode(reportType);
			if (reportNode != null)
			{
				foreach (UltraTreeNode node in reportNode.Nodes)
				{
					ReportDTO removeReportDTO = node.Tag as ReportDTO;
					if (removeReportDTO != null
						&& removeReportDTO.Id == reportDTO.Id)
					{
						// Leaving the loop immediately after removal stops the enumeration from
						// continuing over a collection that has just changed. Only the first node
						// with a matching Id is removed.
						node.Remove();
						break;
					}
				}
			}
		}

		public void AddReport(ReportType reportType)
		{
			_presenter.AddReport(reportType);
		}

		public void EditReport()
		{
			// The type comes from the text of the selected node's parent. For a root or no
			// selection it becomes the non-member value from GetReportType, but in those cases the
			// tag check below skips the presenter call.
			ReportNodeType currentNodeType = GetSelectedNodeType();
			ReportType reportType = GetReportType(currentNodeType);
			if (reportsTree.SelectedNodes.Count > 0)
			{
				ReportDTO report = reportsTree.SelectedNodes[0].Tag as ReportDTO;
				if (report != null)
				{
					_presenter.EditReport(report, reportType);
				}
			}
		}

		public void RemoveReport(ReportDTO report)
		{
			_presenter.RemoveReport(report);
		}

		public void RunReport(ReportDTO report)
		{
			_presenter.RunReport(report);
		}

		/// <summary>
		/// Switches on the tool keys set in InitializeComponent, not on the localized captions. The
		/// keys must therefore stay unchanged even when display text changes. The six type keys
		/// live under the Add popup, which raises no action of its own.
		/// </summary>
		private void toolBarManagerReport_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "Backup Task Report":
					AddReport(ReportType.Backup);
					break;
				case "Restore Task Report":
					AddReport(ReportType.Restore);
					break;
				case "Backup Job Summary Report":
					AddReport(ReportType.BackupJobSummary);
					break;
				case "Restore Job Summary Report":
					AddReport(ReportType.RestoreJobSummary);
					break;
				case "Replicate Job Summary Report":
					AddReport(ReportType.ReplicateJobSummary);
					break;
				case "Replicate Task Report":
					AddReport(ReportType.Replicate);
					break;
				case "Edit":
					EditReport();
					break;
				case "Remove":
					RemoveReport();
					break;
				case "Run":
					RunReport();
					break;
			}
		}

		private void reportsTree_AfterSelect(object sender, SelectEventArgs e)
		{
			EnableButtons();
		}

		/// <summary>
		/// A right click replaces the whole selection with the node under the cursor, or with
		/// nothing over empty space. This lets Edit, Remove, Run and the context menu, which all
		/// read SelectedNodes[0], act on the clicked node. A left click publishes the selected
		/// report, and selecting a root publishes nothing because its tag is not a ReportDTO.
		/// </summary>
		private void reportsTree_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				Zalvitec.Windows.Forms.Controls.Tree tree = sender as Zalvitec.Windows.Forms.Controls.Tree;
				if (tree != null)
				{
					if (tree.SelectedNodes.Count >= 1)
					{
						foreach (UltraTreeNode treeNode in tree.SelectedNodes)
						{
							treeNode.Selected = false;
						}
					}
					UltraTreeNode mouseNode = tree.GetNodeFromPoint(e.X, e.Y);
					if (mouseNode != null)
						mouseNode.Selected = true;
				}
			}
			else if (e.Button == MouseButtons.Left)
			{
				Zalvitec.Windows.Forms.Controls.Tree tree = sender as Zalvitec.Windows.Forms.Controls.Tree;
				if (tree != null
					&& reportsTree.SelectedNodes.Count != 0)
				{
					ReportDTO report = reportsTree.SelectedNodes[0].Tag as ReportDTO;
					if (report != null)
						SelectReport(report);
				}
			}
		}

		/// <summary>
		/// Rebuilds the context menu on every opening from the selected node's type. Example: a
		/// right click on the localized "Backup Task Report" root gives BackupReportRoot, and the
		/// menu offers only adding a backup task report. Any report leaf gives Edit, Remove and
		/// Run. Empty space gives the full Add submenu.
		/// </summary>
		private void contextMenuStripReport_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var contextMenu = sender as ContextMenuStrip;
			if (contextMenu.SourceControl is Zalvitec.Windows.Forms.Controls.Tree)
			{
				ReportNodeType nodeType = GetSelectedNodeType();
				switch (nodeType)
				{
					case ReportNodeType.BackupReportRoot:
						ShowAddBackupReportMenu();
						break;
					case ReportNodeType.RestoreReportRoot:
						ShowAddRestoreReportMenu();
						break;
					case ReportNodeType.ReplicateReportRoot:
						ShowAddReplicateReportMenu();
						break;
					case ReportNodeType.BackupJobSummaryReportRoot:
						ShowAddBackupJobSummaryReportMenu();
						break;
					case ReportNodeType.RestoreJobSummaryReportRoot:
						ShowAddRestoreJobSummaryReportMenu();
						break;
					case ReportNodeType.ReplicateJobSummaryReportRoot:
						ShowAddReplicateJobSummaryReportMenu();
						break;
					case ReportNodeType.BackupReport:
					case ReportNodeType.RestoreReport:
					case ReportNodeType.ReplicateReport:
					case ReportNodeType.BackupJobSummaryReport:
					case ReportNodeType.RestoreJobSummaryReport:
					case ReportNodeType.ReplicateJobSummaryReport:
						ShowEditRemoveRunReportMenu();
						break;
					default:
						ShowAddReportMenu();
						break;
				}
			}
		}

		/// <summary>
		/// A double click on empty space clears the selection and returns. A double click on a node
		/// runs the first selected report, and the right-click selection rules above keep that
		/// aligned with the clicked node. Roots do nothing because their tags are not ReportDTOs.
		/// </summary>
		private void reportsTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			UltraTreeNode clickedTreeNode = reportsTree.GetNodeFromPoint(e.X, e.Y);
			if (clickedTreeNode == null)
			{
				// Clear selected tree nodes
				if (reportsTree.SelectedNodes.Count >= 1)
				{
					foreach (UltraTreeNode treeNode in reportsTree.SelectedNodes)
					{
						treeNode.Selected = false;
					}
				}
				return;
			}
			if (reportsTree.SelectedNodes.Count != 0)
			{
				ReportDTO report = reportsTree.SelectedNodes[0].Tag as ReportDTO;
				if (report != null)
					Presenter.RunReport(report);
			}
		}

		/// <summary>
		/// Cancelling suppresses the toolbar's list dropdown, so users cannot open it to change the
		/// toolbar.
		/// </summary>
		private void toolBarManagerReport_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// Produces a single Add item whose submenu holds one entry per report type. Each entry's
		/// anonymous handler passes its fixed ReportType to AddReport.
		/// </summary>
		private void ShowAddReportMenu()
		{
			// Clearing first drops the items from the previous opening, including the designer's
			// original Add item. Handlers are attached only to newly created items, so they never
			// pile up across openings.
			contextMenuStripReport.Items.Clear();

			// Add
			ToolStripMenuItem addReportMenuItem = new ToolStripMenuItem();
			addReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.Add;
			addReportMenuItem.Name = "AddToolStripMenuItem";
			addReportMenuItem.Image = Properties.Resources.ReportAdd16x16;

			contextMenuStripReport.Items.Add(addReportMenuItem);

			// Backup Job Summary Report
			ToolStripMenuItem backupJobSummaryReportMenuItem= new ToolStripMenuItem();
			backupJobSummaryReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.BackupJobSummaryReport;
			backupJobSummaryReportMenuItem.Name = "BackupJobSummaryReportToolStripMenuItem";
			backupJobSummaryReportMenuItem.Image = Properties.Resources.BackupSummaryReport16x16;
			backupJobSummaryReportMenuItem.Click += delegate { AddReport(ReportType.BackupJobSummary); };

			addReportMenuItem.DropDownItems.Add(backupJobSummaryReportMenuItem);

			// Backup Task Report
			ToolStripMenuItem backupReportMenuItem = new ToolStripMenuItem();
			backupReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.BackupTaskReport;
			backupReportMenuItem.Name = "BackupReportToolStripMenuItem";
			backupReportMenuItem.Image = Properties.Resources.BackupReport16x16;
			backupReportMenuItem.Click += delegate { AddReport(ReportType.Backup); };

			addReportMenuItem.DropDownItems.Add(backupReportMenuItem);

			// Replicate Job Summary Report
			ToolStripMenuItem replicateJobSummaryReportMenuItem= new ToolStripMenuItem();
			replicateJobSummaryReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.ReplicateJobSummaryReport;
			replicateJobSummaryReportMenuItem.Name = "ReplicateJobSummaryReportToolStripMenuItem";
			replicateJobSummaryReportMenuItem.Image = Properties.Resources.ReplicationSummaryReport16x16;
			replicateJobSummaryReportMenuItem.Click += delegate { AddReport(ReportType.ReplicateJobSummary); };

			addReportMenuItem.DropDownItems.Add(replicateJobSummaryReportMenuItem);

			// Replicate Task Report
			ToolStripMenuItem replicateReportMenuItem = new ToolStripMenuItem();
			replicateReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.ReplicateTaskReport;
			replicateReportMenuItem.Name = "ReplicateReportToolStripMenuItem";
			replicateReportMenuItem.Image = Properties.Resources.ReplicationReport16x16;
			replicateReportMenuItem.Click += delegate { AddReport(ReportType.Replicate); };

			addReportMenuItem.DropDownItems.Add(replicateReportMenuItem);

			// Restore Job Summary Report
			ToolStripMenuItem restoreJobSummaryReportMenuItem= new ToolStripMenuItem();
			restoreJobSummaryReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.RestoreJobSummaryReport;
			restoreJobSummaryReportMenuItem.Name = "RestoreJobSummaryReportToolStripMenuItem";
			restoreJobSummaryReportMenuItem.Image = Properties.Resources.RestoreSummaryReport16x16;
			restoreJobSummaryReportMenuItem.Click += delegate { AddReport(ReportType.RestoreJobSummary); };

			addReportMenuItem.DropDownItems.Add(restoreJobSummaryReportMenuItem);

			// Restore Report
			ToolStripMenuItem restoreReportMenuItem = new ToolStripMenuItem();
			restoreReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.RestoreTaskReport;
			restoreReportMenuItem.Name = "RestoreReportToolStripMenuItem";
			restoreReportMenuItem.Image = Properties.Resources.RestoreReport16x16;
			restoreReportMenuItem.Click += delegate { AddReport(ReportType.Restore); };
			
			addReportMenuItem.DropDownItems.Add(restoreReportMenuItem);
		}

		/// <summary>
		/// Shown only for report leaves. The three handlers call the parameterless EditReport,
		/// RemoveReport and RunReport, which act on the current selection rather than on a captured
		/// node.
		/// </summary>
		private void ShowEditRemoveRunReportMenu()
		{
			contextMenuStripReport.Items.Clear();

			// Edit Report
			ToolStripMenuItem editMenuItem = new ToolStripMenuItem();
			editMenuItem.Text = Localization.Properties.ixleVanCommonStrings.Edit;
			editMenuItem.Name = "EditReportToolStripMenuItem";
			editMenuItem.Image = Properties.Resources.ReportConfigure16x16;
			editMenuItem.Click += delegate { EditReport(); };

			contextMenuStripReport.Items.Add(editMenuItem);

			// Remove Report
			ToolStripMenuItem removeMenuItem = new ToolStripMenuItem();
			removeMenuItem.Text = Localization.Properties.ixleVanCommonStrings.Remove;
			removeMenuItem.Name = "RemoveReportToolStripMenuItem";
			removeMenuItem.Image = Properties.Resources.ReportRemove16x16;
			removeMenuItem.Click += delegate { RemoveReport(); };

			contextMenuStripReport.Items.Add(removeMenuItem);

			// Run Report
			ToolStripMenuItem runMenuItem = new ToolStripMenuItem();
			runMenuItem.Text = Localization.Properties.ixleVanCommonStrings.Run;
			runMenuItem.Name = "RunReportToolStripMenuItem";
			runMenuItem.Image = Properties.Resources.ReportRun16x16;
			runMenuItem.Click += delegate { RunReport(); };

			contextMenuStripReport.Items.Add(runMenuItem);
		}

		/// <summary>
		/// Each root-specific menu offers one Add item fixed to that root's ReportType. The five
		/// methods that follow use the same pattern.
		/// </summary>
		private void ShowAddBackupReportMenu()
		{
			contextMenuStripReport.Items.Clear();

			// Add Backup Report
			ToolStripMenuItem addBackupReportMenuItem = new ToolStripMenuItem();
			addBackupReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.AddBackupTaskReport;
			addBackupReportMenuItem.Name = "AddBackupReportToolStripMenuItem";
			addBackupReportMenuItem.Image = Properties.Resources.BackupReport16x16;
			addBackupReportMenuItem.Click += delegate { AddReport(ReportType.Backup); };

			contextMenuStripReport.Items.Add(addBackupReportMenuItem);
		}

		private void ShowAddRestoreReportMenu()
		{
			contextMenuStripReport.Items.Clear();

			// Add Restore Report
			ToolStripMenuItem addRestoreReportMenuItem = new ToolStripMenuItem();
			addRestoreReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.AddRestoreTaskReport;
			addRestoreReportMenuItem.Name = "AddRestoreReportToolStripMenuItem";
			addRestoreReportMenuItem.Image = Properties.Resources.RestoreReport16x16;
			addRestoreReportMenuItem.Click += delegate { AddReport(ReportType.Restore); };

			contextMenuStripReport.Items.Add(addRestoreReportMenuItem);
		}

		private void ShowAddReplicateReportMenu()
		{
			contextMenuStripReport.Items.Clear();

			// Add Replicate Report
			ToolStripMenuItem addReplicateReportMenuItem = new ToolStripMenuItem();
			addReplicateReportMenuItem.Text = Localization.Properties.ixleVanCommonStrings.AddReplicateTaskReport;
			addReplicateReportMenuItem.Name = "AddReplicateReportToolStripMenuItem";
			addReplicateReportMenuItem.Image = Properties.Resources.ReplicationReport16x16;
			addReplicateReportMenuItem.Click += delegate { AddReport(ReportType.Replicate); };

			contextMenuStripReport.Items.Add(addReplicateReportMenuItem);
		}

		private void ShowAddBackupJobSummaryReportMenu()
		{
			contextMenuStripReport.Items.Clear();

			// Add Backup Job Summary Report
			ToolStripMenuItem addBackupJobSummaryMenuItem= new ToolStripMenuItem();
			addBackupJobSummaryMenuItem.Text = Localization.Properties.ixleVanCommonStrings.AddBackupJobSummaryReport;
			addBackupJobSummaryMenuItem.Name = "AddBackupJobSummaryReportToolStripMenuItem";
			addBackupJobSummaryMenuItem.Image = Properties.Resources.BackupSummaryReport16x16;
			addBackupJobSummaryMenuItem.Click += delegate { AddReport(ReportType.BackupJobSummary); };

			contextMenuStripReport.Items.Add(addBackupJobSummaryMenuItem);
		}

		private void ShowAddRestoreJobSummaryReportMenu()
		{
			contextMenuStripReport.Items.Clear();

			// Add Restore Job Summary Report
			ToolStripMenuItem addRestoreJobSummaryMenuItem= new ToolStripMenuItem();
			addRestoreJobSummaryMenuItem.Text = Localization.Properties.ixleVanCommonStrings.AddRestoreJobSummaryReport;
			addRestoreJobSummaryMenuItem.Name = "AddRestoreJobSummaryReportToolStripMenuItem";
			addRestoreJobSummaryMenuItem.Image = Properties.Resources.RestoreSummaryReport16x16;
			addRestoreJobSummaryMenuItem.Click += delegate { AddReport(ReportType.RestoreJobSummary); };

			contextMenuStripReport.Items.Add(addRestoreJobSummaryMenuItem);
		}

		private void ShowAddReplicateJobSummaryReportMenu()
		{
			contextMenuStripReport.Items.Clear();

			// Add Replicate Job Summary Report
			ToolStripMenuItem addReplicateJobSummaryMenuItem= new ToolStripMenuItem();
			addReplicateJobSummaryMenuItem.Text = Localization.Properties.ixleVanCommonStrings.AddReplicateJobSummaryReport;
			addReplicateJobSummaryMenuItem.Name = "AddReplicateJobSummaryReportToolStripMenuItem";
			addReplicateJobSummaryMenuItem.Image = Properties.Resources.ReplicationSummaryReport16x16;
			addReplicateJobSummaryMenuItem.Click += delegate { AddReport(ReportType.ReplicateJobSummary); };

			contextMenuStripReport.Items.Add(addReplicateJobSummaryMenuItem);
		}

		/// <summary>
		/// Maps a report type to its root node through the text lookups. It may return null when no
		/// root carries the localized name, and callers check for that. Any other enum value throws
		/// ArgumentException.
		/// </summary>
		private UltraTreeNode GetReportNode(ReportType reportType)
		{
			switch (reportType)
			{
				case ReportType.Backup:
					return GetBackupReportNode();
				case ReportType.Restore:
					return GetRestoreReportNode();
				case ReportType.Replicate:
					return GetReplicateReportNode();
				case ReportType.BackupJobSummary:
					return GetBackupJobSummaryReportNode();
				case ReportType.RestoreJobSummary:
					return GetRestoreJobSummaryReportNode();
				case ReportType.ReplicateJobSummary:
					return GetReplicateJobSummaryReportNode();
				default:
					throw new ArgumentException("Invalid report type specified.");
			}
		}

		/// <summary>
		/// Scans only top-level nodes and returns the first whose text matches exactly, using
		/// case-sensitive ordinal string equality.
		/// </summary>
		private UltraTreeNode FindNode(string nodeDescription)
		{
			foreach (UltraTreeNode rootNode in reportsTree.Nodes)
			{
				if (rootNode.Text == nodeDescription)
					return rootNode;
			}
			return null;
		}

		/// <summary>
		/// Each of these six lookups ties a report type to its root only through the localized
		/// string. Changing a resource string or the text set in RenderReports changes which node
		/// is found.
		/// </summary>
		private UltraTreeNode GetBackupReportNode()
		{
			return FindNode(Localization.Properties.ixleVanCommonStrings.BackupTaskReport); 
		}

		private UltraTreeNode GetRestoreReportNode()
		{
			return FindNode(Localization.Properties.ixleVanCommonStrings.RestoreTaskReport); 
		}

		private UltraTreeNode GetReplicateReportNode()
		{
			return FindNode(Localization.Properties.ixleVanCommonStrings.ReplicateTaskReport); 
		}

		private UltraTreeNode GetBackupJobSummaryReportNode()
		{
			return FindNode(Localization.Properties.ixleVanCommonStrings.BackupJobSummaryReport); 
		}

		private UltraTreeNode GetRestoreJobSummaryReportNode()
		{
			return FindNode(Localization.Properties.ixleVanCommonStrings.RestoreJobSummaryReport); 
		}

		private UltraTreeNode GetReplicateJobSummaryReportNode()
		{
			return FindNode(Localization.Properties.ixleVanCommonStrings.ReplicateJobSummaryReport); 
		}

		/// <summary>
		/// Requires at least one selected node, because SelectedNodes[0] is read without checking
		/// the count. The callers are the Run toolbar button, enabled for report leaves by
		/// EnableButtons, and the menu item shown only for report leaves.
		/// </summary>
		private void RunReport()
		{
			ReportDTO report = reportsTree.SelectedNodes[0].Tag as ReportDTO;
			if (report != null)
			{
				RunReport(report);
			}
		}

		/// <summary>
		/// Has the same selection requirement as RunReport. The report type is taken from the
		/// parent's text before the node is removed, because a detached node has no parent to read
		/// afterward.
		/// </summary>
		private void RemoveReport()
		{
			ReportNodeType nodeType = GetSelectedNodeType();
			ReportType reportType = GetReportType(nodeType);
			ReportDTO report = reportsTree.SelectedNodes[0].Tag as ReportDTO;
			if (report != null)
			{
				// Example: for a report named "Nightly", the message is the localized confirmation
				// text followed by " [Nightly]?".
				string confirmMessage = String.Format("{0} [{1}]?", Localization.Properties.ixleVanCommonStrings.ConfirmRemoveReport, report.Name);
				// Button2 makes No the default, so pressing Enter keeps the report.
				DialogResult result = MessageBox.Show(confirmMessage, Localization.Properties.ixleVanCommonStrings.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					// The tree node is removed first, and then the presenter is asked to delete
					// the report.
					RemoveReportFromTree(report, reportType);
					RemoveReport(report);
				}
			}
		}

		/// <summary>
		/// Called after every selection change. Edit, Run and Remove are enabled only when the
		/// first selected node is a report leaf. A root, empty selection or unrecognized node
		/// disables all three, which matches their disabled start in InitializeComponent.
		/// </summary>
		private void EnableButtons()
		{
			ReportNodeType nodeType = GetSelectedNodeType();
			switch (nodeType)
			{
				case ReportNodeType.BackupReport:
				case ReportNodeType.RestoreReport:
				case ReportNodeType.ReplicateReport:
				case ReportNodeType.BackupJobSummaryReport:
				case ReportNodeType.RestoreJobSummaryReport:
				case ReportNodeType.ReplicateJobSummaryReport:
					toolBarManagerReport.Tools["Edit"].SharedProps.Enabled = true;
					toolBarManagerReport.Tools["Run"].SharedProps.Enabled = true;
					toolBarManagerReport.Tools["Remove"].SharedProps.Enabled = true;
					return;
				default:
					toolBarManagerReport.Tools["Edit"].SharedProps.Enabled = false;
					toolBarManagerReport.Tools["Run"].SharedProps.Enabled = false;
					toolBarManagerReport.Tools["Remove"].SharedProps.Enabled = false;
					break;
			}
		}

		/// <summary>
		/// Classifies the first selected node in two steps. A node tagged with a ReportDTO is a
		/// leaf and is classified by its parent's text. Any other node is classified by its own
		/// text as a root. Example: a report under the localized "Restore Task Report" root gives
		/// RestoreReport, and the root itself gives RestoreReportRoot.
		/// </summary>
		private ReportNodeType GetSelectedNodeType()
		{
			if (reportsTree.SelectedNodes.Count > 0)
			{
				UltraTreeNode selectedNode = reportsTree.SelectedNodes[0];
				// Report leaves always sit under a root in this view, so Parent is expected to be
				// non-null here.
				if (selectedNode.Tag is ReportDTO)
				{
					string parentText = selectedNode.Parent.Text;
					if (parentText != null)
					{
						if (parentText == Localization.Properties.ixleVanCommonStrings.BackupTaskReport)
							return ReportNodeType.BackupReport;
						if (parentText == Localization.Properties.ixleVanCommonStrings.RestoreTaskReport)
							return ReportNodeType.RestoreReport;
						if (parentText == Localization.Properties.ixleVanCommonStrings.ReplicateTaskReport)
							return ReportNodeType.ReplicateReport;
						if (parentText == Localization.Properties.ixleVanCommonStrings.BackupJobSummaryReport)
							return ReportNodeType.BackupJobSummaryReport;
						if (parentText == Localization.Properties.ixleVanCommonStrings.RestoreJobSummaryReport)
							return ReportNodeType.RestoreJobSummaryReport;
						if (parentText == Localization.Properties.ixleVanCommonStrings.ReplicateJobSummaryReport)
							return ReportNodeType.ReplicateJobSummaryReport;
						// A report under a root with an unrecognized name returns None rather than
						// falling through to the root checks.
						return ReportNodeType.None;
					}
				}
				string nodeText = selectedNode.Text;
				if (nodeText != null)
				{
					if (nodeText == Localization.Properties.ixleVanCommonStrings.BackupTaskReport)
						return ReportNodeType.BackupReportRoot;
					if (nodeText == Localization.Properties.ixleVanCommonStrings.RestoreTaskReport)
						return ReportNodeType.RestoreReportRoot;
					if (nodeText == Localization.Properties.ixleVanCommonStrings.ReplicateTaskReport)
						return ReportNodeType.ReplicateReportRoot;
					if (nodeText == Localization.Properties.ixleVanCommonStrings.BackupJobSummaryReport)
						return ReportNodeType.BackupJobSummaryReportRoot;
					if (nodeText == Localization.Properties.ixleVanCommonStrings.RestoreJobSummaryReport)
						return ReportNodeType.RestoreJobSummaryReportRoot;
					if (nodeText == Localization.Properties.ixleVanCommonStrings.ReplicateJobSummaryReport)
						return ReportNodeType.ReplicateJobSummaryReportRoot;
				}
			}
			return ReportNodeType.None;
		}

		/// <summary>
		/// Converts only leaf node types, because root and None types have no report to act on.
		/// Callers get the non-member value for those types, and EditReport and RemoveReport then
		/// skip the presenter because the tag is not a ReportDTO.
		/// </summary>
		private static ReportType GetReportType(ReportNodeType nodeType)
		{
			ReportType reportType = (ReportType)(-1); // none of them (the facade's ReportType has no None)
			switch (nodeType)
			{
				case ReportNodeType.BackupReport:
					reportType = ReportType.Backup;
					break;
				case ReportNodeType.RestoreReport:
					reportType = ReportType.Restore;
					break;
				case ReportNodeType.ReplicateReport:
					reportType = ReportType.Replicate;
					break;
				case ReportNodeType.BackupJobSummaryReport:
					reportType = ReportType.BackupJobSummary;
					break;
				case ReportNodeType.RestoreJobSummaryReport:
					reportType = ReportType.RestoreJobSummary;
					break;
				case ReportNodeType.ReplicateJobSummaryReport:
					reportType = ReportType.ReplicateJobSummary;
					break;
			}
			return reportType;
		}

		/// <summary>
		/// Raises the published event only when at least one subscriber is attached, so publishing
		/// with no listeners does nothing.
		/// </summary>
		public void SelectReport(ReportDTO report)
		{
			if (SelectReportEventHandler != null)
			{
				SelectReportEventHandler(this, new DataEventArgs<ReportDTO>(report));
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns the panel, tree, context menu and toolbar
		/// manager created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout as follows. A top-docked toolbar holds an Add popup plus Edit, Remove
		/// and Run, and the three action buttons start disabled. A tree fills the rest and sorts
		/// its nodes ascending. The tree uses contextMenuStripReport as its context menu. Tool keys
		/// created here are the strings matched in the constructor and in
		/// toolBarManagerReport_ToolClick. The event wiring at the end of each control's block
		/// connects the tree and toolbar handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbarReport");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Add");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Add");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup Job Summary Report");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup Task Report");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Replicate Job Summary Report");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Replicate Task Report");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restore Job Summary Report");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restore Task Report");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup Task Report");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restore Task Report");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Run");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup Job Summary Report");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restore Job Summary Report");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Replicate Job Summary Report");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Replicate Task Report");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			this.panelTreeView = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.reportsTree = new Zalvitec.Windows.Forms.Controls.Tree(this.components);
			this.contextMenuStripReport = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ReportTemplateView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolBarManagerReport = new Zalvitec.Windows.Forms.Controls.ToolBarManager(this.components);
			this._ReportTemplateView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ReportTemplateView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.panelTreeView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.reportsTree)).BeginInit();
			this.contextMenuStripReport.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolBarManagerReport)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTreeView
			// 
			this.panelTreeView.Controls.Add(this.reportsTree);
			this.panelTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTreeView.Location = new System.Drawing.Point(0, 48);
			this.panelTreeView.Name = "panelTreeView";
			this.panelTreeView.Padding = new System.Windows.Forms.Padding(2, 2, 2, 1);
			this.panelTreeView.Size = new System.Drawing.Size(206, 507);
			this.panelTreeView.TabIndex = 9;
			// 
			// reportsTree
			// 
			this.reportsTree.AllOrNothingChildren = false;
			this.reportsTree.ContextMenuStrip = this.contextMenuStripReport;
			this.reportsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportsTree.HasCheckBoxes = false;
			this.reportsTree.HideSelection = false;
			this.reportsTree.IndeterminateAncestors = false;
			this.reportsTree.Location = new System.Drawing.Point(2, 2);
			this.reportsTree.Name = "reportsTree";
			_override1.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
			this.reportsTree.Override = _override1;
			this.reportsTree.SelectChildrenforParent = false;
			this.reportsTree.Size = new System.Drawing.Size(202, 504);
			this.reportsTree.TabIndex = 0;
			this.reportsTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.reportsTree_AfterSelect);
			this.reportsTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.reportsTree_MouseDoubleClick);
			this.reportsTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.reportsTree_MouseUp);
			// 
			// contextMenuStripReport
			// 
			this.contextMenuStripReport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem});
			this.contextMenuStripReport.Name = "contextMenuStripReport";
			this.contextMenuStripReport.Size = new System.Drawing.Size(97, 26);
			this.contextMenuStripReport.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripReport_Opening);
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(96, 22);
			this.addToolStripMenuItem.Text = "Add";
			// 
			// _ReportTemplateView_Toolbars_Dock_Area_Left
			// 
			this._ReportTemplateView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReportTemplateView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._ReportTemplateView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ReportTemplateView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReportTemplateView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 48);
			this._ReportTemplateView_Toolbars_Dock_Area_Left.Name = "_ReportTemplateView_Toolbars_Dock_Area_Left";
			this._ReportTemplateView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 507);
			this._ReportTemplateView_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolBarManagerReport;
			// 
			// toolBarManagerReport
			// 
			appearance1.TextVAlignAsString = "Middle";
			this.toolBarManagerReport.Appearance = appearance1;
			this.toolBarManagerReport.DesignerFlags = 1;
			this.toolBarManagerReport.DockWithinContainer = this;
			this.toolBarManagerReport.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3});
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Text = "UltraToolbarReport";
			this.toolBarManagerReport.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			this.toolBarManagerReport.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.NoGlyph;
			appearance2.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.ReportAdd16x16;
			popupMenuTool2.SharedProps.AppearancesSmall.Appearance = appearance2;
			popupMenuTool2.SharedProps.Caption = "Add";
			popupMenuTool2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9});
			appearance3.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.BackupReport16x16;
			buttonTool10.SharedProps.AppearancesSmall.Appearance = appearance3;
			buttonTool10.SharedProps.Caption = "Backup Task Report";
			buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance4.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.ReportAdd16x16;
			buttonTool11.SharedProps.AppearancesLarge.Appearance = appearance4;
			appearance5.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.RestoreReport16x16;
			buttonTool11.SharedProps.AppearancesSmall.Appearance = appearance5;
			buttonTool11.SharedProps.Caption = "Restore Task Report";
			buttonTool11.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			appearance6.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.ReportConfigure16x16;
			buttonTool12.SharedProps.AppearancesSmall.Appearance = appearance6;
			buttonTool12.SharedProps.Caption = "Edit";
			buttonTool12.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool12.SharedProps.Enabled = false;
			appearance7.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.ReportRun16x16;
			buttonTool13.SharedProps.AppearancesSmall.Appearance = appearance7;
			buttonTool13.SharedProps.Caption = "Run";
			buttonTool13.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool13.SharedProps.Enabled = false;
			appearance8.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.ReportRemove16x16;
			buttonTool14.SharedProps.AppearancesSmall.Appearance = appearance8;
			buttonTool14.SharedProps.Caption = "Remove";
			buttonTool14.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool14.SharedProps.Enabled = false;
			appearance9.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.BackupSummaryReport16x16;
			buttonTool15.SharedProps.AppearancesSmall.Appearance = appearance9;
			buttonTool15.SharedProps.Caption = "Backup Job Summary Report";
			appearance10.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.RestoreSummaryReport16x16;
			buttonTool16.SharedProps.AppearancesSmall.Appearance = appearance10;
			buttonTool16.SharedProps.Caption = "Restore Job Summary Report";
			appearance11.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.ReplicationSummaryReport16x16;
			buttonTool17.SharedProps.AppearancesSmall.Appearance = appearance11;
			buttonTool17.SharedProps.Caption = "Replicate Job Summary Report";
			appearance12.Image = global::Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources.ReplicationReport16x16;
			buttonTool18.SharedProps.AppearancesSmall.Appearance = appearance12;
			buttonTool18.SharedProps.Caption = "Replicate Task Report";
			this.toolBarManagerReport.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool2,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18});
			this.toolBarManagerReport.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.toolBarManagerReport_BeforeToolbarListDropdown);
			this.toolBarManagerReport.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolBarManagerReport_ToolClick);
			// 
			// _ReportTemplateView_Toolbars_Dock_Area_Right
			// 
			this._ReportTemplateView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReportTemplateView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._ReportTemplateView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ReportTemplateView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReportTemplateView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(206, 48);
			this._ReportTemplateView_Toolbars_Dock_Area_Right.Name = "_ReportTemplateView_Toolbars_Dock_Area_Right";
			this._ReportTemplateView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 507);
			this._ReportTemplateView_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolBarManagerReport;
			// 
			// _ReportTemplateView_Toolbars_Dock_Area_Top
			// 
			this._ReportTemplateView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReportTemplateView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._ReportTemplateView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ReportTemplateView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReportTemplateView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ReportTemplateView_Toolbars_Dock_Area_Top.Name = "_ReportTemplateView_Toolbars_Dock_Area_Top";
			this._ReportTemplateView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(206, 48);
			this._ReportTemplateView_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolBarManagerReport;
			// 
			// _ReportTemplateView_Toolbars_Dock_Area_Bottom
			// 
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 555);
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.Name = "_ReportTemplateView_Toolbars_Dock_Area_Bottom";
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(206, 0);
			this._ReportTemplateView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolBarManagerReport;
			// 
			// ReportTemplateView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelTreeView);
			this.Controls.Add(this._ReportTemplateView_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ReportTemplateView_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ReportTemplateView_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ReportTemplateView_Toolbars_Dock_Area_Bottom);
			this.Name = "ReportTemplateView";
			this.Size = new System.Drawing.Size(206, 555);
			this.panelTreeView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.reportsTree)).EndInit();
			this.contextMenuStripReport.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolBarManagerReport)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
