/*
 * Hosts repository setup as a page of the startup wizard: a list workspace on the left and, on the
 * right, a repository-type combo box above a detail workspace. Whenever the page is shown from
 * Next or Back, it records the sending wizard and has the root work item's repository-list
 * controller show its list view, creating that work item on first use. The injected presenter
 * initializes the page on Load, supplies the type list and hears about type changes. It also
 * toggles the wizard's Next button through ValidSettings and InvalidSettings. The header text
 * decides whether the type combo is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI.SmartParts;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Facade.Enumerations;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;

using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants;
using WorkspaceNames = Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants.WorkspaceNames;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Items;
using System.Threading;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
	[SmartPart()]
	public class RepositoryView : WizardPage, IRepositoryView, IWizardPageView
	{
		private RepositoryView_Presenter _presenter = null;
		/// <summary>
		/// Set only in ShowView, so ValidSettings and InvalidSettings expect the page to have been
		/// shown first.
		/// </summary>
		private Wizard WizardContainer;

		private System.ComponentModel.IContainer components = null;
		private DeckWorkspace repositoryListWorkspace;
		private DeckWorkspace SWrepositoryDetailWorkspace;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxAddRepository;
		private Zalvitec.Windows.Forms.Controls.Panel panel1;
		private Zalvitec.Windows.Forms.Controls.Panel panel2;
		private Zalvitec.Windows.Forms.Controls.Label lblRepositoryType;
		private Zalvitec.Windows.Forms.Controls.ComboBox comboBoxRepoType;
		private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxRepoListView;
		private Zalvitec.Windows.Forms.Controls.Panel panel3;

		public RepositoryView()
		{
			InitializeComponent();
			Load += RepositoryView_Load;
			ShowFromNext += ShowView;
			ShowFromBack += ShowView;
			CloseFromNext += CloseView;
			CloseFromBack += CloseView;
			CloseFromCancel += CloseView;

			AccessibleDescription = string.Format(ixleVanCommonStrings.StartupWizardRepositoryAccessibleDescription, ixleVanCommonStrings.ixleVanLongName);
			AccessibleName = ixleVanCommonStrings.StartupWizardRepositoryAccessibleName;

            groupBoxAddRepository.Text = ixleVanCommonStrings.NewRepository;
			lblRepositoryType.Text = ixleVanCommonStrings.RepositoryType;
			grpBoxRepoListView.Text = ixleVanCommonStrings.Repositories;

			// French labels are longer, so the label widens by 75 and the combo shifts right by
			// the same 75 to keep them from overlapping.
			if (Thread.CurrentThread.CurrentUICulture.Name.ToLower() == "fr-fr")
			{
				lblRepositoryType.Width += 75;
				comboBoxRepoType.Left += 75;
			}
		}


		#region Properties
		/// <summary>
		/// ObjectBuilder injects a new presenter here, and the setter links it back to this view so
		/// the presenter can call the view's methods.
		/// </summary>
		[CreateNew()]
		public RepositoryView_Presenter Presenter
		{
			private get
			{
				return _presenter;
			}
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}
		private WorkItem rootWorkItem;
		[ServiceDependency()]
		public WorkItem RootWorkItem
		{
			set
			{
				rootWorkItem = value;
			}
		}
		#endregion

		#region Public Functions
		private void ShowRepositoryView() 
		{
			try
			{
				
				if (rootWorkItem != null)
				{
					// Get returns null when no work item has this id, and the ?? then adds one, so
					// later shows reuse the same list work item.
					ControlledWorkItem<RepositoryListWorkItemController> wi = rootWorkItem.WorkItems.Get<ControlledWorkItem<RepositoryListWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_LIST) ?? rootWorkItem.WorkItems.AddNew<ControlledWorkItem<RepositoryListWorkItemController>>(WorkItemNames.WORKITEM_ID_REPOSITORY_LIST);

					

					IWorkspace wsRepositoryList = rootWorkItem.Workspaces[WorkspaceNames.WORKSPACE_ID_REPOSITORY_LIST];

					wi.Controller.Show(wsRepositoryList, SmartPartNames.VIEW_ID_REPOSITORY_LIST, true);

				}
			}
			catch (Exception ex)
			{
				// Errors are shown to the user rather than passed back to the wizard's page event.
				MessageBox.Show(ex.Message);
			}
		}

		private void ShowView(Object sender, EventArgs e)
		{
			WizardContainer = sender as Wizard;
			ShowRepositoryView();
		}

		public void SetHeaderEdit()
		{
			// Setting this text raises TextChanged, and its handler also disables the combo
			// because the text lacks "Add".
			groupBoxAddRepository.Text = "Edit Repository";
			SetComboBoxEnable(false);
		}

		public void SetHeaderAdd()
		{
            // The TextChanged handler may disable the combo if the localized text lacks "Add", but
            // the next line re-enables it, so the combo ends up enabled.
            groupBoxAddRepository.Text = ixleVanCommonStrings.NewRepository;
			SetComboBoxEnable(true);
		}

		public void SetComboBox(RepositoryTypes type)
		{
			// The six known types select that value, Undefined leaves the selection as it is, and
			// any other value throws.
			switch (type)
			{
				case RepositoryTypes.CIFS:
				case RepositoryTypes.NFS:
				case RepositoryTypes.FTP:
				case RepositoryTypes.SFTP:
				case RepositoryTypes.NVSD:
				case RepositoryTypes.DataDomain:
					comboBoxRepoType.Value = type;
					break;
				case RepositoryTypes.Undefined:
					break;
				default:
					throw new ArgumentOutOfRangeException(string.Format("type {0} not found - SetComboBox(RepositoryTypes type)", type.ToString()));
			}
		}

		public void InitComboBox()
		{
			// Assumes SetRepositoryTypes has already filled the combo with at least one row.
			comboBoxRepoType.SelectedRow = comboBoxRepoType.Rows[0];
		}
		#endregion

		#region GUI Event Handlers
		static void CloseView(Object sender, PageEventArgs e)
		{
		}

		void RepositoryView_Load(object sender, EventArgs e)
		{
			_presenter.InitializeView();
		}

		#endregion

		public void InvalidSettings()
		{
			WizardContainer.NextEnabled = false;
		}

		public void ValidSettings()
		{
			WizardContainer.NextEnabled = true;
		}

		public void SetRepositoryTypes(List<RepoItem> supportedTypes)
		{
			var types = from supportedType in supportedTypes
						select supportedType;

			// The key is the enum name, which comboBoxRepoType_ValueChanged parses back into
			// RepositoryTypes. A repeated RepoType makes ToDictionary throw.
			var dict = types.ToDictionary((n => n.RepoType.ToString()), (n => n.RepoDisplay));
			comboBoxRepoType.PopulateControl(dict);
		}

		private void comboBoxRepoType_ValueChanged(object sender, EventArgs e)
		{
			// A cleared selection gives a null Value and is not reported to the presenter.
			if (comboBoxRepoType.Value != null)
			{
				Presenter.RepoTypeChanged((RepositoryTypes)Enum.Parse(typeof(RepositoryTypes), comboBoxRepoType.Value.ToString()));
			}
		}

		public void SetComboBoxEnable(bool enabled)
		{
			comboBoxRepoType.Enabled = enabled;
		}

		private void groupBoxAddRepository_TextChanged(object sender, EventArgs e)
		{
			// Enables the combo only for header text containing "Add"; for example, "Edit
			// Repository" disables it.
			SetComboBoxEnable(groupBoxAddRepository.Text.Contains("Add"));
		}

		private void SWrepositoryDetailWorkspace_SmartPartActivated(object sender, WorkspaceEventArgs e)
		{
			// Only the activated smart part keeps TabStop, so tabbing skips the hidden parts in
			// the deck.
			foreach (Control c in SWrepositoryDetailWorkspace.SmartParts)
			{
				c.TabStop = c == e.SmartPart;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			repositoryListWorkspace = new DeckWorkspace();
			SWrepositoryDetailWorkspace = new DeckWorkspace();
			groupBoxAddRepository = new Zalvitec.Windows.Forms.Controls.GroupBox(components);
			comboBoxRepoType = new Zalvitec.Windows.Forms.Controls.ComboBox(components);
			lblRepositoryType = new Zalvitec.Windows.Forms.Controls.Label(components);
			panel1 = new Zalvitec.Windows.Forms.Controls.Panel(components);
			grpBoxRepoListView = new Zalvitec.Windows.Forms.Controls.GroupBox(components);
			panel2 = new Zalvitec.Windows.Forms.Controls.Panel(components);
			panel3 = new Zalvitec.Windows.Forms.Controls.Panel(components);
			((System.ComponentModel.ISupportInitialize)(groupBoxAddRepository)).BeginInit();
			groupBoxAddRepository.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(comboBoxRepoType)).BeginInit();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(grpBoxRepoListView)).BeginInit();
			grpBoxRepoListView.SuspendLayout();
			panel2.SuspendLayout();
			panel3.SuspendLayout();
			SuspendLayout();
			// 
			// repositoryListWorkspace
			// 
			repositoryListWorkspace.Dock = DockStyle.Fill;
			repositoryListWorkspace.Location = new System.Drawing.Point(3, 16);
			repositoryListWorkspace.Name = "repositoryListWorkspace";
			repositoryListWorkspace.Size = new System.Drawing.Size(209, 489);
			repositoryListWorkspace.TabIndex = 2;
			repositoryListWorkspace.TabStop = false;
			repositoryListWorkspace.Text = "deckWorkspace1";
			// 
			// SWrepositoryDetailWorkspace
			// 
			SWrepositoryDetailWorkspace.Dock = DockStyle.Fill;
			SWrepositoryDetailWorkspace.Location = new System.Drawing.Point(1, 48);
			SWrepositoryDetailWorkspace.Name = "SWrepositoryDetailWorkspace";
			SWrepositoryDetailWorkspace.Size = new System.Drawing.Size(751, 459);
			SWrepositoryDetailWorkspace.TabIndex = 4;
			SWrepositoryDetailWorkspace.TabStop = false;
			SWrepositoryDetailWorkspace.Text = "deckWorkspace1";
			SWrepositoryDetailWorkspace.SmartPartActivated += new EventHandler<WorkspaceEventArgs>(SWrepositoryDetailWorkspace_SmartPartActivated);
			// 
			// groupBoxAddRepository
			// 
			groupBoxAddRepository.ContentPadding.Bottom = 1;
			groupBoxAddRepository.ContentPadding.Left = 1;
			groupBoxAddRepository.ContentPadding.Right = 1;
			groupBoxAddRepository.ContentPadding.Top = 1;
			groupBoxAddRepository.Controls.Add(comboBoxRepoType);
			groupBoxAddRepository.Controls.Add(lblRepositoryType);
			groupBoxAddRepository.Dock = DockStyle.Fill;
			groupBoxAddRepository.Location = new System.Drawing.Point(0, 0);
			groupBoxAddRepository.Name = "groupBoxAddRepository";
			groupBoxAddRepository.Size = new System.Drawing.Size(751, 47);
			groupBoxAddRepository.TabIndex = 6;
			groupBoxAddRepository.Text = "New Repository";
			groupBoxAddRepository.TextChanged += new EventHandler(groupBoxAddRepository_TextChanged);
			// 
			// comboBoxRepoType
			// 
			comboBoxRepoType.Anchor = AnchorStyles.Top;
			comboBoxRepoType.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
			comboBoxRepoType.CausesValidation = false;
			comboBoxRepoType.CheckedListSettings.CheckStateMember = "";
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.Color.Silver;
			comboBoxRepoType.DisplayLayout.Appearance = appearance1;
			comboBoxRepoType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			comboBoxRepoType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			comboBoxRepoType.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			comboBoxRepoType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			comboBoxRepoType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			comboBoxRepoType.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			comboBoxRepoType.DisplayLayout.MaxColScrollRegions = 1;
			comboBoxRepoType.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
			comboBoxRepoType.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
			comboBoxRepoType.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			comboBoxRepoType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			comboBoxRepoType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
			comboBoxRepoType.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			comboBoxRepoType.DisplayLayout.Override.CellAppearance = appearance8;
			comboBoxRepoType.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
			comboBoxRepoType.DisplayLayout.Override.CellPadding = 0;
			appearance9.BackColor = System.Drawing.SystemColors.Window;
			appearance9.BorderColor = System.Drawing.Color.Silver;
			comboBoxRepoType.DisplayLayout.Override.RowAppearance = appearance9;
			comboBoxRepoType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance10.BackColor = System.Drawing.SystemColors.ControlLight;
			comboBoxRepoType.DisplayLayout.Override.TemplateAddRowAppearance = appearance10;
			comboBoxRepoType.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
			comboBoxRepoType.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
			comboBoxRepoType.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
			comboBoxRepoType.DropDownStyle = UltraComboStyle.DropDownList;
			comboBoxRepoType.HideKeyColumn = true;
			comboBoxRepoType.Location = new System.Drawing.Point(263, 15);
			comboBoxRepoType.Name = "comboBoxRepoType";
			comboBoxRepoType.PreferredDropDownSize = new System.Drawing.Size(0, 0);
			comboBoxRepoType.SelectFirstRowByDefault = true;
			comboBoxRepoType.ShowColumnHeaders = false;
			comboBoxRepoType.Size = new System.Drawing.Size(251, 22);
			comboBoxRepoType.TabIndex = 8;
			comboBoxRepoType.ValueChanged += new EventHandler(comboBoxRepoType_ValueChanged);
			// 
			// lblRepositoryType
			// 
			lblRepositoryType.Anchor = AnchorStyles.Top;
			lblRepositoryType.Location = new System.Drawing.Point(150, 20);
			lblRepositoryType.Name = "lblRepositoryType";
			lblRepositoryType.Size = new System.Drawing.Size(125, 17);
			lblRepositoryType.TabIndex = 7;
			lblRepositoryType.Text = "Repository T&ype";
			// 
			// panel1
			// 
			panel1.Controls.Add(grpBoxRepoListView);
			panel1.Dock = DockStyle.Left;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(215, 508);
			panel1.TabIndex = 0;
			// 
			// grpBoxRepoListView
			// 
			grpBoxRepoListView.Controls.Add(repositoryListWorkspace);
			grpBoxRepoListView.Dock = DockStyle.Fill;
			grpBoxRepoListView.Location = new System.Drawing.Point(0, 0);
			grpBoxRepoListView.Name = "grpBoxRepoListView";
			grpBoxRepoListView.Size = new System.Drawing.Size(215, 508);
			grpBoxRepoListView.TabIndex = 1;
			grpBoxRepoListView.Text = "Repositories";
			// 
			// panel2
			// 
			panel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			panel2.Controls.Add(SWrepositoryDetailWorkspace);
			panel2.Controls.Add(panel3);
			panel2.Dock = DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(215, 0);
			panel2.Name = "panel2";
			panel2.Padding = new Padding(1);
			panel2.Size = new System.Drawing.Size(753, 508);
			panel2.TabIndex = 3;
			// 
			// panel3
			// 
			panel3.Controls.Add(groupBoxAddRepository);
			panel3.Dock = DockStyle.Top;
			panel3.Location = new System.Drawing.Point(1, 1);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(751, 47);
			panel3.TabIndex = 5;
			// 
			// RepositoryView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(panel2);
			Controls.Add(panel1);
			Name = "RepositoryView";
			Size = new System.Drawing.Size(968, 508);
			((System.ComponentModel.ISupportInitialize)(groupBoxAddRepository)).EndInit();
			groupBoxAddRepository.ResumeLayout(false);
			groupBoxAddRepository.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(comboBoxRepoType)).EndInit();
			panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(grpBoxRepoListView)).EndInit();
			grpBoxRepoListView.ResumeLayout(false);
			panel2.ResumeLayout(false);
			panel3.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion

	}
}
