/*
 * Hosts a job-search screen: the user picks a search type, job type, statuses, a date range, a
 * host and a repository, and convertUIElementsToJobSearchTemplateDTO turns those controls into a
 * JobSearchTemplateDTO. The SearchActivityPresenter then searches with it, saves it, updates it or
 * removes it. Results come back through Refresh, which binds them to a two-band grid and shows,
 * hides, orders and sorts columns by template type. Saved templates live in
 * _jobSearchTemplateBindingList behind jobSearchTemplateBindingSource, and the entry at index 0 is
 * a default SearchResult template. The flags isInitialLoading and isInitializeView are raised
 * while code changes controls, so that selection-change handlers skip their work. Init needs
 * Presenter already set, and it calls InitializeView before base.Init.
 */
namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;

    using Microsoft.Practices.CompositeUI.SmartParts;

    using Zalvitec.Common.ErrorHandler;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.Common.EventArguments;
    using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
    using Zalvitec.ixleVan.Client.Common.UserControls;
    using Zalvitec.ixleVan.Client.Common.Util;
    using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
    using Zalvitec.ixleVan.Client.MyJobsModule.Constants;
    using Zalvitec.ixleVan.Client.MyJobsModule.Components;
    using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
    using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
    using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.Windows.Forms.Utility;

    using Infragistics.Win.UltraWinGrid;

    using DefaultableBoolean = Infragistics.Win.DefaultableBoolean;
    using HeaderStyle = Infragistics.Win.HeaderStyle;

    #endregion

    /// <summary>
    /// Lets a Composite UI workspace host the view. The interfaces it lists are met by members
    /// further down, such as Refresh, GetSortMethod and Grid.
    /// </summary>
    [SmartPart]
    public class SearchActivityView : MyJobsViewBase, ISearchActivity, IMyJobsView, ISaveLayout, IHiddenSort
    {
        #region Constants

        /// <summary>
        /// These are column keys for grid lookups by name. Each key used in a band must match a
        /// column key declared for that band in InitializeComponent.
        /// </summary>
        private const string DestinationColumn = "Destination";
        private const string DurationColumn = "Duration";
        private const string EnabledColumn = "Enabled";
        /// <summary>
        /// This column is hidden in the designer band and is used only as the first sort key for
        /// Scheduled searches in setColumnSort.
        /// </summary>
        private const string HiddenNextRunColumn = "HiddenNextRun";
        private const string MessageColumn = "Message";
        private const string NameColumn = "Name";
        private const string NextRunColumn = "NextRun";
        private const string SourceColumn = "Source";
        private const string StartTimeColumn = "StartTime";
        private const string StatusColumn = "Status";
        private const string TypeColumn = "Type";
        /// <summary>
        /// This key is not among the columns that InitializeComponent declares. The code only ever
        /// hides it, in SavedLayoutOverride and ChangeMyJobView, in both bands.
        /// </summary>
        private const string TemplateIDColumn = "TemplateId";

        #endregion

        #region Events

        /// <summary>
        /// Raised by gridDisplayActivity_BeforeSelectChange. Init subscribes the presenter's
        /// OnBeforeSelectChange, so the presenter sees each selection change together with the
        /// summary view it can fill.
        /// </summary>
        public event EventHandler<BeforeGridSelectChangeEventArg> OnBeforeGridSelect;

        #endregion

        #region Fields

        /// <summary>
        /// Holds the templates offered in cmbSavedTemplate, with the default entry from
        /// addDefaultTemplateToBindList at index 0. Save, Remove, Clear and the name lookup all
        /// depend on that position. Because the field is readonly, LoadDTOLists clears and refills
        /// it in place.
        /// </summary>
        internal readonly JobSearchTemplateBindingList<SearchTemplateListingItem> _jobSearchTemplateBindingList =
            new JobSearchTemplateBindingList<SearchTemplateListingItem>();

        /// <summary>
        /// Refresh records the template type of the last results shown here. SavedLayoutOverride
        /// reads it, and uses it only after jobTemplateSet is true.
        /// </summary>
        private JobSearchTemplateType currentTemplateType;
        /// <summary>
        /// Stays false until the first Refresh. Until then, SavedLayoutOverride lays columns out
        /// for SearchResult.
        /// </summary>
        private bool jobTemplateSet;

        /// <summary>
        /// Raised while code rebinds or resets controls. It makes
        /// CmbSavedTemplateSelectedIndexChanged do nothing, and it makes
        /// cmbJobType_SelectedIndexChanged fall back to All when a binding leaves no item selected.
        /// </summary>
        private bool isInitialLoading;
        /// <summary>
        /// Raised only inside InitializeView. It turns MakeJobStatusAndTaskStatusVisible and
        /// gridDisplayActivity_AfterSortChange into no-ops while defaults are being assigned.
        /// </summary>
        private bool isInitializeView;
        /// <summary>
        /// Written by each name lookup: either the last matching item or null.
        /// </summary>
        private SearchTemplateListingItem SelectedItem;

        #endregion

        #region Properties

        /// <summary>
        /// The DTO of the template last chosen in cmbSavedTemplate, or null when the name lookup
        /// found nothing.
        /// </summary>
        private JobSearchTemplateDTO SelectedJobSearchTemplateDto { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls, then attaches the two handlers that the designer does not wire, so
        /// they are attached only once the controls exist.
        /// </summary>
        public SearchActivityView()
        {
            this.InitializeComponent();
            this.cmbSavedTemplate.SelectedIndexChanged += this.CmbSavedTemplateSelectedIndexChanged;
            this.gridDisplayActivity.BeforeSortChange += this.UltraGrid_BeforeSortChange;
        }

        /// <summary>
        /// Marshals the grid's sort event onto the UI thread and hands it to
        /// UltraGridBeforeSortChange, passing this view rather than the grid as the sender.
        /// </summary>
        private void UltraGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the handler. The return stops the body
                // from running a second time on the calling thread.
                this.Invoke(new DoubleArgumentDelegate<object, BeforeSortChangeEventArgs>(this.UltraGrid_BeforeSortChange), new object[] { sender, e });
                return;
            }
            UltraGridBeforeSortChange( this, e );
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs when the user picks a saved template. Most fields follow the template through
        /// one-way data bindings on jobSearchTemplateBindingSource. Job type is bound through
        /// SelectedItem and host through tag, so those two are copied into the combos' Text here by
        /// hand.
        /// </summary>
        private void CmbSavedTemplateSelectedIndexChanged(object sender, EventArgs e)
        {

            // LoadDTOLists and InitializeView change this combo's data source and selection, and
            // those changes must not be treated as the user choosing a template.
            if (!isInitialLoading && !isInitializeView)
            {
                // Blank text means no template is chosen, so the else branch resets every search
                // control to its default.
                if (!string.IsNullOrEmpty(cmbSavedTemplate.Text.Trim()))
                {
                    SelectedJobSearchTemplateDto = GetSelectedSearchTemplateDtOfromSearchTemplateName(cmbSavedTemplate.Text);
                    if (SelectedJobSearchTemplateDto.JobType != null)
                    {
                        // A null JobType stands for every job type and is shown as All. Otherwise
                        // the enum value's name becomes the combo text.
                        cmbJobType.Text = SelectedJobSearchTemplateDto.JobType.ToString();
                    }
                    else
                    {
                        cmbJobType.Text = ixleVanCommonStrings.All;
                    }

                    if (SelectedJobSearchTemplateDto.InventorySourceConnectionId != null)
                    {
                        // The presenter turns the stored connection id into the host's DNS name or
                        // IP. Setting the drop-down's Text selects the entry with that display
                        // text.
                        cmbHostOrVC.Text = ((SearchActivityPresenter)Presenter).GetHostDnsOrIP(SelectedJobSearchTemplateDto.InventorySourceConnectionId);
                    }
                    else
                    {
                        cmbHostOrVC.Text = ixleVanCommonStrings.All;
                    }
                }
                else
                {
                    //Initializes the view since no search template have been selected.
                    InitializeView();
                }
            }
        }

        /// <summary>
        /// Scans the template list for an item whose Name equals the given text and returns that
        /// item's DTO, or null. The == comparison is ordinal and case-sensitive, and there is no
        /// break, so duplicate names resolve to the last one. For example, with the list [default,
        /// "Daily", "Weekly"] and the name "Weekly", it returns the third item's DTO. It also
        /// stores the match in SelectedItem.
        /// </summary>
        private JobSearchTemplateDTO GetSelectedSearchTemplateDtOfromSearchTemplateName(string searchTemplateName)
        {
            SearchTemplateListingItem match = null;
            // A count above 1 is required because index 0 is always the default entry. With only
            // that entry there is no saved template, and the method returns null.
            if (jobSearchTemplateBindingSource != null && jobSearchTemplateBindingSource.Count > 1 && _jobSearchTemplateBindingList.Count > 0)
            {
                foreach (SearchTemplateListingItem item in _jobSearchTemplateBindingList)
                {
                    if (item.Name == searchTemplateName)
                    {
                        match = item;
                    }
                }
            }
            SelectedItem = match;
            return match != null ? match.JobSearchtemplateDTO : null;
        }
        /// <summary>
        /// Resets every search control to its defaults and applies the fixed grid band settings and
        /// localized captions. Both guard flags stay raised while this runs, so handlers fired by
        /// these assignments do nothing. Init calls it, and so does the saved-template handler
        /// whenever the combo text becomes blank, so it may run many times.
        /// </summary>
        public void InitializeView()
        {
            isInitialLoading = true;
            isInitializeView = true;
            cmbSearchType.DisplayMember = "DisplayMember";
            cmbSearchType.ValueMember = "ValueMember";
            cmbSearchType.DataSource = EnumHelper<JobSearchTemplateType>.ListControlPair.GetListControlPairs().FindAll(pair => pair.DisplayMember.Length > 0); // the search types a user picks (the others have no name)
            // Assigning SelectedValue raises cmbSearchType_SelectedIndexChanged, and the
            // visibility methods it reaches respect isInitializeView.
            cmbSearchType.SelectedValue = JobSearchTemplateType.SearchResult;

            cmbJobType.DisplayMember = "DisplayMember";
            cmbJobType.ValueMember = "ValueMember";
            // The job type, job status and task status combos bind to enum-derived pairs, so
            // SelectedValue unboxes straight to those enums in
            // convertUIElementsToJobSearchTemplateDTO.
            cmbJobType.DataSource = EnumHelper<JobSearchJobTypes>.ListControlPair.GetListControlPairs();
            cmbJobType.SelectedValue = JobSearchJobTypes.All;

            cmbJobStatus.DisplayMember = "DisplayMember";
            cmbJobStatus.ValueMember = "ValueMember";
            cmbJobStatus.DataSource = EnumHelper<JobSearchJobStatusTypes>.ListControlPair.GetListControlPairs();
            cmbJobStatus.SelectedValue = JobSearchJobStatusTypes.All;

            cmbTaskStatus.DisplayMember = "DisplayMember";
            cmbTaskStatus.ValueMember = "ValueMember";
            cmbTaskStatus.DataSource = EnumHelper<JobSearchTaskStatusTypes>.ListControlPair.GetListControlPairs();
            cmbTaskStatus.SelectedValue = JobSearchTaskStatusTypes.All;

            // Text equal to AllHosts is what convertUIElementsToJobSearchTemplateDTO reads as no
            // host filter, and it then sets InventorySourceConnectionId to null.
            cmbHostOrVC.Text = SearchActivityPresenter.AllHosts;
            // An empty date text later converts to a null FromDate or ToDate, so the search gets
            // no bound on that side.
            cmbFromDate.Text = null;
            cmbToDate.Text = null;

            MakeJobStatusAndTaskStatusVisible();

            // BeginUpdate and EndUpdate bracket the layout changes, so the grid redraws once at
            // the end instead of after each setting.
            this.gridDisplayActivity.BeginUpdate();
            // Rebinds to the designer's source typed to SearchJobListItem. Refresh replaces this
            // with the actual result list.
            this.gridDisplayActivity.DataSource = this.jobViewSearchBindingSource;
            this.gridDisplayActivity.SuppressHeaderContextMenu = true;
            this.gridDisplayActivity.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;
            this.gridDisplayActivity.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // Band 0 holds the top-level rows. These overrides make it read-only, block column
            // moving and grouping, and fix row height.
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowColMoving = AllowColMoving.NotAllowed;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowDelete = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowGroupBy = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowUpdate = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.WithinGroup;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.RowSizing = RowSizing.Fixed;

            // "G" is the current culture's general date pattern: short date followed by long time.
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[StartTimeColumn].Format = "G";

            // Band 1 holds the JobTasks child rows and gets the same read-only settings as band 0.
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowColMoving = AllowColMoving.NotAllowed;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowDelete = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowGroupBy = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowAddNew = AllowAddNew.No;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowUpdate = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.WithinGroup;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.RowSizing = RowSizing.Fixed;

            // Row filtering is turned off for band 1 as a whole and for each named column.
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[NameColumn].AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[TypeColumn].AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[SourceColumn].AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DestinationColumn].AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StatusColumn].AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTimeColumn].AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DurationColumn].AllowRowFiltering = DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTimeColumn].Format = "G";

            this.gridDisplayActivity.EndUpdate();

            // Removing before adding keeps a single subscription even though InitializeView runs
            // repeatedly. Without the removal, every reset would add another handler, and a
            // double-click would toggle the row several times.
            this.gridDisplayActivity.DoubleClickRow -= this.gridDisplayActivity_DoubleClickRow;
            this.gridDisplayActivity.DoubleClickRow += this.gridDisplayActivity_DoubleClickRow;

            // Hands this grid to the base class's UltraGrid property, which the base class's grid
            // behaviour uses.
            this.UltraGrid = this.gridDisplayActivity;

            // The flags drop before the captions are set, because caption text triggers none of
            // the guarded handlers.
            isInitialLoading = false;
            isInitializeView = false;

            // Replaces the designer's literal captions with localized strings, so the texts follow
            // the current UI culture.
            this.ultraExpandableGroupBoxSearchResult.Text = ixleVanCommonStrings.SearchResults;
            this.ultraExpandableGroupBoxResultDetail.Text = ixleVanCommonStrings.JobTemplateDetail;
            this.jobSummaryView1.AccessibleDescription = ixleVanCommonStrings.MyJobsDescription;
            this.jobSummaryView1.AccessibleName = ixleVanCommonStrings.Summary;
            this.ultraExpandableGroupBox3.Text = ixleVanCommonStrings.JobSearch;
            this.label9.Text = ixleVanCommonStrings.VMName;
            this.lblTaskStatus.Text = ixleVanCommonStrings.TaskStatus;
            this.label10.Text = ixleVanCommonStrings.Repository;
            this.lblFromDate.Text = ixleVanCommonStrings.FromDate;
            this.lblJobStatus.Text = ixleVanCommonStrings.JobStatus;
            this.lblToDate.Text = ixleVanCommonStrings.ToDate;
            this.label8.Text = ixleVanCommonStrings.Host;
            this.label2.Text = ixleVanCommonStrings.SearchType;
            this.label4.Text = ixleVanCommonStrings.SaveSearchAs;
            this.btnRemove.Text = ixleVanCommonStrings.Remove;
            this.btnSave.Text = ixleVanCommonStrings.Save;
            this.chkSaveSearch.Text = ixleVanCommonStrings.SaveSearchAs;
            this.btnCancel.Text = ixleVanCommonStrings.Clear;
            this.btnSearch.Text = ixleVanCommonStrings.Search;
            this.label3.Text = ixleVanCommonStrings.JobType;
            this.label1.Text = ixleVanCommonStrings.SelectExistingSearchTemplate;
        }

        /// <summary>
        /// Flips a row's child band open or closed on double-click.
        /// </summary>
        private void gridDisplayActivity_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (!e.Row.IsExpanded)
            {
                e.Row.Expanded = true;
            }
            else
            {
                e.Row.Expanded = false;
            }
        }

        /// <summary>
        /// Order matters here. The presenter's View is set first, so the presenter can call back
        /// into this view. The detail and selection events are wired next, then controls and grid
        /// are reset, and base.Init runs last. Presenter must already be assigned and must be a
        /// SearchActivityPresenter for the casts.
        /// </summary>
        public override void Init()
        {
            Presenter.View = this;

            ((SearchActivityPresenter)Presenter).OnShowDetail += this.SetDetail;
            // After this, every row-selection change in the grid reaches the presenter before it
            // takes effect.
            this.OnBeforeGridSelect += ((SearchActivityPresenter)Presenter).OnBeforeSelectChange;

            InitializeView();

            base.Init();
        }

        /// <summary>
        /// Stores the grid layout XML in the DTO's SearchViewLayout slot, which keeps this view's
        /// saved layout apart from other views.
        /// </summary>
        public override void SetLayoutDTO(ConfigOptionsLayoutDTO layoutDTO, string XMLLayout)
        {
            layoutDTO.SearchViewLayout = XMLLayout;
        }

        /// <summary>
        /// Reads back the same slot that SetLayoutDTO writes.
        /// </summary>
        public override string GetLayoutFromDTO(ConfigOptionsLayoutDTO layoutDTO)
        {
            return layoutDTO.SearchViewLayout;
        }

        /// <summary>
        /// Runs after a saved layout is applied. It re-imposes the column visibility for the last
        /// searched template type (SearchResult before any search) and hides TemplateId, so a
        /// stored layout cannot bring those columns back.
        /// </summary>
        protected override void SavedLayoutOverride()
        {
            setGridColumns(jobTemplateSet ? currentTemplateType : JobSearchTemplateType.SearchResult);
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateIDColumn].Hidden = true;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateIDColumn].Hidden = true;
        }

        /// <summary>
        /// Marshals to the UI thread, then forces single-row selection in both bands and hides
        /// TemplateId and the date-range tool before the presenter sets up its bindings.
        /// </summary>
        public override void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DoubleArgumentDelegate<object, MyJobsChangeViewEventArgs>(this.ChangeMyJobView), new object[] { sender, e });
                return;
            }
            
            this.gridDisplayActivity.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.Single;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Override.SelectTypeRow = SelectType.Single;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateIDColumn].Hidden = true;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateIDColumn].Hidden = true;

            //Hide the Date Range Button
            this.ultraToolbarsManagerWorkspace1.Tools[DateRange].SharedProps.Visible = false;

            //This will initialize the bindings that are local to this view that need the presenter to be instantiated first
            Presenter.ChangeMyJobView(sender,e);
            // Headers are applied after the presenter call, so they land on the grid as the
            // presenter leaves it. The type and band pairing matches LocalizeColumns.
            gridDisplayActivity.ApplyColumnHeaders(typeof(SearchTemplateListingItem), 1, true);
            gridDisplayActivity.ApplyColumnHeaders(typeof(SearchTasksListingItem), 0, true);
        }

        #region LocalizeColumns()
        /// <summary>
        /// Applies column headers to the grid
        /// </summary>
        protected override void LocalizeColumns()
        {
            //Pass in typeof() so that header values
            //are mapped according to the properties
            //in that class.
            gridDisplayActivity.ApplyColumnHeaders(typeof(SearchTemplateListingItem), 1);
            gridDisplayActivity.ApplyColumnHeaders(typeof(SearchTasksListingItem), 0);
        }
        #endregion

        /// <summary>
        /// The presenter owns the toolbar buttons, so the view only forwards the call.
        /// </summary>
        public override void InitToolBarButtons()
        {
            Presenter.InitToolBarButtons();
        }

        /// <summary>
        /// Builds the entry that always sits first in the template list: a SearchResult template
        /// with fresh ids. When the change-view arguments carry a JobViewSearchObj, its job status,
        /// template type and template id are copied into that entry.
        /// </summary>
        private void addDefaultTemplateToBindList(MyJobsChangeViewEventArgs e)
        {
            JobSearchTemplateDTO defaultSearchTemplate = new JobSearchTemplateDTO(Guid.Empty);
            defaultSearchTemplate.JobSearchTemplateType = JobSearchTemplateType.SearchResult;
            defaultSearchTemplate.RepositoryId = Guid.Empty;
            defaultSearchTemplate.InventorySourceConnectionId = Guid.Empty;
            if (e.JobViewSearchObj != null)
            {
                defaultSearchTemplate.JobStatusType = e.JobViewSearchObj.JobStatusType;
                defaultSearchTemplate.JobSearchTemplateType = e.JobViewSearchObj.JobSearchTemplateType;
                defaultSearchTemplate.TemplateId = e.JobViewSearchObj.TemplateId;
            }
            // Added before any saved template, because LoadDTOLists clears the list just before
            // calling this, which puts the entry at index 0.
            _jobSearchTemplateBindingList.AddItemToBindingList(new SearchTemplateListingItem(defaultSearchTemplate));
        }

        /// <summary>
        /// Fills the host and repository combos from their tables and rebuilds the template list as
        /// the default entry followed by the saved templates in Name order. For example, saved
        /// templates ["Weekly", "Daily"] give the combo [default, "Daily", "Weekly"].
        /// isInitialLoading is raised throughout, so the data-source changes do not count as a
        /// user's template choice.
        /// </summary>
        public void LoadDTOLists(
            List<JobSearchTemplateDTO> jobSearchTemplateDTOList,
            DataTable connectionTbl,
            DataTable repositoryTbl,
            MyJobsChangeViewEventArgs e)
        {
            isInitialLoading = true;
            // Sorts the caller's list in place using culture-aware string comparison of Name.
            jobSearchTemplateDTOList.Sort((d1, d2) => d1.Name.CompareTo(d2.Name));

            // A combo bound to a DataTable shows the table's DefaultView, so this sort decides the
            // order of the drop-down entries.
            connectionTbl.DefaultView.Sort = "Description ASC";
            cmbHostOrVC.DataSource = connectionTbl;
            cmbHostOrVC.DisplayMember = "Description";
            // With ID as the value member, SelectedValue is the connection id that
            // convertUIElementsToJobSearchTemplateDTO casts to Guid.
            cmbHostOrVC.ValueMember = "ID";

            repositoryTbl.DefaultView.Sort = "Description ASC";
            cmbRepository.DataSource = repositoryTbl;
            cmbRepository.DisplayMember = "Description";
            cmbRepository.ValueMember = "ID";

            this.ultraExpandableGroupBox3.Expanded = true;

            // Layout is suspended while the list is cleared and refilled, and resumed once the
            // binding source points at the full list.
            this.tableLayoutPanel1.SuspendLayout();
            _jobSearchTemplateBindingList.Clear();
            //Load default item to the search template list before loading the saved templates
            //This will avoid the search template getting lost when there aren't any saved templates
            addDefaultTemplateToBindList(e);

            foreach (JobSearchTemplateDTO jobSearchTemplateDTO in jobSearchTemplateDTOList)
            {
                _jobSearchTemplateBindingList.AddItemToBindingList(new SearchTemplateListingItem(jobSearchTemplateDTO));
            }
            this.jobSearchTemplateBindingSource.DataSource = _jobSearchTemplateBindingList;
            this.tableLayoutPanel1.ResumeLayout();

            // The combo is bound last, after the list is complete. It shows each item's Name and
            // keeps "ID" as its value.
            this.cmbSavedTemplate.DataSource = this.jobSearchTemplateBindingSource;
            this.cmbSavedTemplate.DisplayMember = NameColumn;
            this.cmbSavedTemplate.ValueMember = "ID";
            isInitialLoading = false;
        }

        /// <summary>
        /// Refreshes the list, the binding source and the combo in turn, so the combo shows a
        /// template whose fields were changed in place.
        /// </summary>
        private void ResetComboSavedTemplateBindings()
        {
            _jobSearchTemplateBindingList.ResetBindings();
            jobSearchTemplateBindingSource.ResetBindings(false);
            cmbSavedTemplate.ResetBindings();
        }

        /// <summary>
        /// Hides the job status, task status and date controls. cmbSearchType_SelectedIndexChanged
        /// calls this for every search type except SearchResult.
        /// </summary>
        private void MakeJobStatusAndTaskStatusInvisible()
        {
            lblJobStatus.Visible = false;
            lblTaskStatus.Visible = false;
            cmbJobStatus.Visible = false;
            cmbTaskStatus.Visible = false;
            lblToDate.Visible = false;
            lblFromDate.Visible = false;
            cmbToDate.Visible = false;
            cmbFromDate.Visible = false;
        }

        private void MakeJobStatusAndTaskStatusVisible()
        {
            //This was put here to avoid this method being called whenever we set the values of some controls
            //to their default value
            if (isInitializeView)
            {
                return;
            }
            lblJobStatus.Visible = true;
            lblTaskStatus.Visible = true;
            cmbJobStatus.Visible = true;
            cmbTaskStatus.Visible = true;
            lblToDate.Visible = true;
            lblFromDate.Visible = true;
            cmbToDate.Visible = true;
            cmbFromDate.Visible = true;
        }

        /// <summary>
        /// SelectedItem is null while the combo is being rebound. Otherwise SelectedValue unboxes
        /// to JobSearchTemplateType and decides which filter controls are shown.
        /// </summary>
        private void cmbSearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSearchType.SelectedItem == null)
            {
                return;
            }
            if ((JobSearchTemplateType)cmbSearchType.SelectedValue == JobSearchTemplateType.SearchResult)
            {
                MakeJobStatusAndTaskStatusVisible();
            }
            else
            {
                MakeJobStatusAndTaskStatusInvisible();
            }
        }

        private void txtVMName_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If loading leaves nothing selected, the combo falls back to All. The repository combo is
        /// disabled only when Replication is chosen. For example, choosing Backup enables it and
        /// choosing Replication disables it.
        /// </summary>
        private void cmbJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isInitialLoading && cmbJobType.SelectedItem == null)
            {
                cmbJobType.SelectedValue = JobSearchJobTypes.All;
            }
            if (cmbJobType.SelectedItem != null)
            {
                cmbRepository.Enabled = (JobSearchJobTypes)(cmbJobType.SelectedValue) != JobSearchJobTypes.Replication;
            }
        }

        /// <summary>
        /// Copies the control values into the given DTO and returns that same instance, so callers'
        /// "new" variables alias the argument. Search type, job type and the two statuses are set
        /// only when their combo has a selection or text. When it does not, the DTO keeps whatever
        /// value it already held.
        /// </summary>
        private JobSearchTemplateDTO convertUIElementsToJobSearchTemplateDTO(JobSearchTemplateDTO newSearchTemplateDTO)
        {
            if (cmbSearchType.Text.Length > 0)
            {
                newSearchTemplateDTO.JobSearchTemplateType = (JobSearchTemplateType)(cmbSearchType.SelectedValue);
            }
            if (cmbJobType.SelectedItem != null)
            {
                // Backup, Restore and Replication map to the JobTypes value of the same name. All
                // and any other value leave JobType null.
                switch ((JobSearchJobTypes)(cmbJobType.SelectedValue))
                {
                    case JobSearchJobTypes.Backup:
                        newSearchTemplateDTO.JobType = JobTypes.Backup;
                        break;
                    case JobSearchJobTypes.Restore:
                        newSearchTemplateDTO.JobType = JobTypes.Restore;
                        break;
                    case JobSearchJobTypes.Replication:
                        newSearchTemplateDTO.JobType = JobTypes.Replication;
                        break;
                    default:
                        newSearchTemplateDTO.JobType = null;
                        break;
                }
            }
            if (cmbJobStatus.SelectedItem != null)
            {
                // The four named statuses map to their JobStatusTypes counterparts. All and
                // anything else give null.
                switch ((JobSearchJobStatusTypes)(cmbJobStatus.SelectedValue))
                {
                    case JobSearchJobStatusTypes.Aborted:
                        newSearchTemplateDTO.JobStatusType = JobStatusTypes.Aborted;
                        break;
                    case JobSearchJobStatusTypes.Canceled:
                        newSearchTemplateDTO.JobStatusType = JobStatusTypes.Canceled;
                        break;
                    case JobSearchJobStatusTypes.Failed:
                        newSearchTemplateDTO.JobStatusType = JobStatusTypes.Failed;
                        break;
                    case JobSearchJobStatusTypes.Success:
                        newSearchTemplateDTO.JobStatusType = JobStatusTypes.Success;
                        break;
                    default:
                        newSearchTemplateDTO.JobStatusType = null;
                        break;
                }
            }
            if (cmbTaskStatus.SelectedItem != null)
            {
                // Same mapping for task status. All and anything else give a null TaskStatusType.
                switch ((JobSearchTaskStatusTypes)(cmbTaskStatus.SelectedValue))
                {
                    case JobSearchTaskStatusTypes.Aborted:
                        newSearchTemplateDTO.TaskStatusType = TaskStatusTypes.Aborted;
                        break;
                    case JobSearchTaskStatusTypes.Canceled:
                        newSearchTemplateDTO.TaskStatusType = TaskStatusTypes.Canceled;
                        break;
                    case JobSearchTaskStatusTypes.Failed:
                        newSearchTemplateDTO.TaskStatusType = TaskStatusTypes.Failed;
                        break;
                    case JobSearchTaskStatusTypes.Success:
                        newSearchTemplateDTO.TaskStatusType = TaskStatusTypes.Success;
                        break;
                    default:
                        newSearchTemplateDTO.TaskStatusType = null;
                        break;
                }
            }
            // Text that GetDateFromString cannot parse also yields null, so a bad date acts like
            // an empty one.
            if (cmbFromDate.Text.Length > 0)
            {
                newSearchTemplateDTO.FromDate = GetDateFromString(cmbFromDate.Text); ;
            }
            else
            {
                newSearchTemplateDTO.FromDate = null;
            }
            if (cmbToDate.Text.Length > 0)
            {
                newSearchTemplateDTO.ToDate = GetDateFromString(cmbToDate.Text); ;
            }
            else
            {
                newSearchTemplateDTO.ToDate = null;
            }

            // Text equal to AllHosts clears the host filter. Any other text with no selected value
            // leaves InventorySourceConnectionId as it was.
            if (cmbHostOrVC.Text != SearchActivityPresenter.AllHosts)
            {
                if (cmbHostOrVC.SelectedValue != null)
                {
                    newSearchTemplateDTO.InventorySourceConnectionId = (Guid)(cmbHostOrVC.SelectedValue);
                }
            }
            else
            {
                newSearchTemplateDTO.InventorySourceConnectionId = null;
            }

            // Unlike the host, the repository needs both a non-All text and a selected value.
            // Failing either sets RepositoryId to null.
            if (cmbRepository.Text != SearchActivityPresenter.AllRepositories && cmbRepository.SelectedValue != null)
            {
                newSearchTemplateDTO.RepositoryId = (Guid)(cmbRepository.SelectedValue);
            }
            else
            {
                newSearchTemplateDTO.RepositoryId = null;
            }
            // Empty VM name text becomes null rather than an empty string.
            if (txtVMName.Text.Length > 0)
            {
                newSearchTemplateDTO.VirtualMachineName = txtVMName.Text;
            }
            else
            {
                newSearchTemplateDTO.VirtualMachineName = null;
            }
            if (txtSearchName.Text.Length > 0)
            {
                newSearchTemplateDTO.Name = txtSearchName.Text;
            }
            else
            {
                newSearchTemplateDTO.Name = null;
            }
            return newSearchTemplateDTO;
        }

        /// <summary>
        /// Returns true only when the user answers Yes to the already-exists prompt. The dialog has
        /// an empty caption.
        /// </summary>
        private bool OverwriteExistingTemplate()
        {
            return (MessageBox.Show(ixleVanCommonStrings.SearchTemplateAlreadyExistsError, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }

        /// <summary>
        /// Chooses between overwriting an existing template and saving a new one. An index above 0
        /// from FindByTxtSearchName means a saved template matches. The user is then asked, and a
        /// No ends Save with nothing stored. An index of 0 or -1 leads to
        /// CancelJobSearchTemplateChanges followed by SaveNewJobSearchTemplate.
        /// </summary>
        private void Save(JobSearchTemplateDTO currentJobSearchTemplateDto)
        {

            bool templateUpdated = false;
            var indexOfTemplate = -1;
            // With no saved template besides the default, or a blank name, the lookup is skipped,
            // indexOfTemplate stays -1, and the template is saved as new.
            if (jobSearchTemplateBindingSource.Count > 1 && txtSearchName.Text.Trim() != "")
            {
                indexOfTemplate = _jobSearchTemplateBindingList.FindByTxtSearchName((SearchTemplateListingItem)jobSearchTemplateBindingSource.Current);

            }
            // Index 0 is the default entry, so matching it never counts as an existing template.
            if (indexOfTemplate > 0)
            {
                if (OverwriteExistingTemplate())
                {
                    templateUpdated = true;
                    if (jobSearchTemplateBindingSource != null && jobSearchTemplateBindingSource.Count > 1)
                    {
                        UpdatesToExistingJobSearchTemplate(indexOfTemplate, txtSearchName.Text.Trim());
                        ResetComboSavedTemplateBindings();
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Before the new template is added, any pending change to the current list entry
                // is undone at its index, and the DTO takes the typed name.
                CancelJobSearchTemplateChanges(currentJobSearchTemplateDto);
            }
            // This is reached without an update only on the no-match path, because a No at the
            // prompt has already returned.
            if (!templateUpdated)
            {
                SaveNewJobSearchTemplate(currentJobSearchTemplateDto);
            }
        }

        /// <summary>
        /// Finds the template by its typed name, not by index, then overwrites its fields from the
        /// controls and sends it to the presenter. After the update it marks the DTO changed, puts
        /// it back on the current binding item, and refreshes the list's original copy at the given
        /// index. If the name matches nothing, nothing happens.
        /// </summary>
        private void UpdatesToExistingJobSearchTemplate(int index, string txtSearchTemplateName)
        {
            JobSearchTemplateDTO currentJobSearchTemplateDto = GetSelectedSearchTemplateDtOfromSearchTemplateName(txtSearchTemplateName);
            if (currentJobSearchTemplateDto != null)
            {
                JobSearchTemplateDTO jobSearchTemplateToBeUpdated = convertUIElementsToJobSearchTemplateDTO(currentJobSearchTemplateDto);
                ((SearchActivityPresenter)Presenter).Update(jobSearchTemplateToBeUpdated);
                jobSearchTemplateToBeUpdated.MarkChanged();
                ((SearchTemplateListingItem)jobSearchTemplateBindingSource.Current).JobSearchtemplateDTO = jobSearchTemplateToBeUpdated;
                _jobSearchTemplateBindingList.updateOrigBindList(index);
            }
        }

        /// <summary>
        /// Uses FindByName on the current binding item to locate its index, then rolls back that
        /// entry's pending changes.
        /// </summary>
        private void CancelJobSearchTemplateChanges(JobSearchTemplateDTO currentJobSearchTemplateDto)
        {
            int indexOfNewTemplate = _jobSearchTemplateBindingList.FindByName((SearchTemplateListingItem)jobSearchTemplateBindingSource.Current);
            currentJobSearchTemplateDto.Name = txtSearchName.Text;
            _jobSearchTemplateBindingList.CancelChange(indexOfNewTemplate);
        }

        /// <summary>
        /// The presenter persists the template before it is marked saved and appended. The new
        /// entry goes to the end of the list, so the Name order from LoadDTOLists holds only until
        /// the next reload.
        /// </summary>
        private void SaveNewJobSearchTemplate(JobSearchTemplateDTO currentJobSearchTemplateDto)
        {
            //Saving the new template to the database.
            ((SearchActivityPresenter)Presenter).Save(currentJobSearchTemplateDto);
            currentJobSearchTemplateDto.MarkSaved();

            _jobSearchTemplateBindingList.AddItemToBindingList(new SearchTemplateListingItem(currentJobSearchTemplateDto));
            if (jobSearchTemplateBindingSource != null)
            {
                // Moving the binding source to the last item selects the newly added template in
                // cmbSavedTemplate and its bound controls.
                jobSearchTemplateBindingSource.MoveLast();
            }
        }

        /// <summary>
        /// Asks for confirmation with a message built from the localized prompt and the template
        /// name, for example the prompt followed by " Daily?". On Yes, the presenter deletes the
        /// template first, then the current binding item is dropped and the combo returns to the
        /// default entry at index 0.
        /// </summary>
        private void Remove(JobSearchTemplateDTO currentJobSearchTemplateDTO)
        {
            string message = String.Format("{0} {1}?", ixleVanCommonStrings.VerifyRemoveJobSearchTemplate, currentJobSearchTemplateDTO.Name);

            DialogResult result = MessageBox.Show(message, ixleVanCommonStrings.DeletingJobSearchTemplate, MessageBoxButtons.YesNo,
                      MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                ((SearchActivityPresenter)Presenter).Remove(currentJobSearchTemplateDTO);
                SearchTemplateListingItem itemToBeDeleted = (SearchTemplateListingItem)jobSearchTemplateBindingSource.Current;
                _jobSearchTemplateBindingList.RemoveItemFromBindingList(itemToBeDeleted);
                cmbSavedTemplate.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Validates the input and then searches. When CheckExistingJobSearchTemplate succeeds, the
        /// search starts from the template found by the typed name, or from a fresh template when
        /// none matches, and the control values are applied on top. Otherwise a fresh template is
        /// filled from the controls alone. Errors from building or running the search appear in an
        /// error box instead of propagating.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The cursor is chosen by isInitialLoading: a wait cursor only while a load is in
            // progress, the default cursor otherwise.
            using (CursorKeeper cursor = new CursorKeeper(isInitialLoading ? Cursors.WaitCursor : Cursors.Default))
            {
                if (!inputValidation())
                {
                    return;
                }
                if (CheckExistingJobSearchTemplate())
                {
                    try
                    {
                        // The ?? falls back to a new template with a new Guid when the typed name
                        // matches no saved template.
                        var currentJobSearchTemplateDto = GetSelectedSearchTemplateDtOfromSearchTemplateName(txtSearchName.Text.Trim()) ?? new JobSearchTemplateDTO(Guid.NewGuid());
                        var newJobSearchTemplateDTO = convertUIElementsToJobSearchTemplateDTO(currentJobSearchTemplateDto);
                        ((SearchActivityPresenter)Presenter).Search(newJobSearchTemplateDTO);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(ErrorHandlerBase.ToUserString(exception), ixleVanCommonStrings.SearchError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    try
                    {
                        JobSearchTemplateDTO newJobSearchTemplateDTO = convertUIElementsToJobSearchTemplateDTO(new JobSearchTemplateDTO(Guid.NewGuid()));
                        ((SearchActivityPresenter)Presenter).Search(newJobSearchTemplateDTO);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(ErrorHandlerBase.ToUserString(exception), ixleVanCommonStrings.SearchError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the saved-template combo has text and FindByTxtSearchName finds the
        /// current binding item. Unlike Save, which needs an index above 0, any index from 0 up
        /// counts here.
        /// </summary>
        public bool CheckExistingJobSearchTemplate()
        {
            int searchTemplateIndex = -1;
            if (!String.IsNullOrEmpty(this.cmbSavedTemplate.Text))
            {
                searchTemplateIndex = _jobSearchTemplateBindingList.FindByTxtSearchName((SearchTemplateListingItem)jobSearchTemplateBindingSource.Current);
            }
            if (searchTemplateIndex >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Keeps the search panel expanded. The detail panel opens when results exist; otherwise it
        /// collapses, docks to the bottom and its summary is cleared. The method always ends with
        /// isInitialLoading false, so a caller's raised flag is lowered here. Refresh lowers it
        /// right after anyway.
        /// </summary>
        public void initializeExpandableGroupBoxes(bool searchResultFound)
        {
            isInitialLoading = true;
            if (searchResultFound)
            {
                this.ultraExpandableGroupBox3.Expanded = true;
                this.ultraExpandableGroupBoxResultDetail.Expanded = true;
            }
            else
            {
                this.ultraExpandableGroupBox3.Expanded = true;
                this.ultraExpandableGroupBoxResultDetail.Expanded = false;
                this.ultraExpandableGroupBoxResultDetail.Dock = DockStyle.Bottom;
                this.jobSummaryView1.Clear();
            }
            isInitialLoading = false;
        }

        /// <summary>
        /// Sets or clears error-provider messages for search type and the date range, then returns
        /// true only when none of the four checked controls carries an error. For example, a From
        /// date later than the To date flags both date combos and returns false. A date that cannot
        /// be parsed becomes null and passes this check.
        /// </summary>
        private bool inputValidation()
        {
            //Search Type
            if (cmbSearchType.Text.Length < 1)
            {
                errorProvider1.SetError(cmbSearchType, ixleVanCommonStrings.PleaseSelectSearchType);
            }
            else
            {
                errorProvider1.SetError(cmbSearchType, "");
            }
            DateTime? toDate = GetDateFromString(cmbToDate.Text);
            DateTime? fromDate = GetDateFromString(cmbFromDate.Text);

            // The lifted comparison runs only when both dates parsed.
            if (fromDate != null && toDate != null && toDate < fromDate)
            {
                errorProvider1.SetError(cmbToDate, ixleVanCommonStrings.TheToDateIsLessThanFromDate);
                errorProvider1.SetError(cmbFromDate, ixleVanCommonStrings.TheFromDateIsGreaterThanToDate);
            }
            else
            {
                errorProvider1.SetError(cmbFromDate, "");
                errorProvider1.SetError(cmbToDate, "");
            }
            return (errorProvider1.GetError(this.txtSearchName).Length < 1 &&
                    errorProvider1.GetError(this.cmbToDate).Length < 1 &&
                    errorProvider1.GetError(this.cmbFromDate).Length < 1 &&
                    errorProvider1.GetError(this.cmbSearchType).Length < 1);
        }

        /// <summary>
        /// First tries an exact match against the current culture's short date pattern. If that
        /// throws, it falls back to the culture's general parsing, which also accepts text with a
        /// time part. Empty or null text fails both attempts and returns null.
        /// </summary>
        private DateTime? GetDateFromString(string date)
        {
            try
            {
                return (DateTime.ParseExact(date, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture));
            }
            catch
            {
                // The initial value only satisfies the out parameter. TryParse overwrites it.
                var doubleCkeck = DateTime.MinValue;
                if(DateTime.TryParse(date, out doubleCkeck))
                {
                    return doubleCkeck;
                }
            }
            return null;
        }

        /// <summary>
        /// The Clear button hands the reset to the presenter. Any exception is shown to the user
        /// instead of propagating.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ((SearchActivityPresenter)Presenter).Clear();
            }
            catch (Exception exception)
            {
                MessageBox.Show(ErrorHandlerBase.ToUserString(exception), ixleVanCommonStrings.SearchError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Empties the template list and puts the panels in their no-results state.
        /// </summary>
        public void ClearBindingList()
        {
            _jobSearchTemplateBindingList.ClearBindingList();
            initializeExpandableGroupBoxes(false);
        }

        /// <summary>
        /// Drops error marks, discards unsaved template edits, empties the detail summary, and
        /// reselects the default entry when the binding source has a current item.
        /// </summary>
        public void Clear()
        {
            errorProvider1.Clear();
            _jobSearchTemplateBindingList.cancelUnsavedChanges();
            jobSummaryView1.Clear();
            //Since the first item should always be the search result item we are going to reset to default item
            //when the clear button is clicked
            if (jobSearchTemplateBindingSource.Current != null)
            {
                cmbSavedTemplate.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Marshals onto the UI thread. A null repository leaves the combo unchanged. Setting Text
        /// on the drop-down list selects the entry with that display text.
        /// </summary>
        public void ShowSelectedRepo(RepositoryDTO selectedRepository)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<RepositoryDTO>(this.ShowSelectedRepo), new object[] { selectedRepository });
                return;
            }
            if (selectedRepository != null)
            {
                cmbRepository.Text = selectedRepository.Name;
            }
        }

        /// <summary>
        /// Same marshalling as ShowSelectedRepo. A non-null host's Name selects the matching host
        /// combo entry.
        /// </summary>
        public void ShowSelectedInventoryHost(HostSystemNodeDTO selectedHost)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<HostSystemNodeDTO>(this.ShowSelectedInventoryHost), new object[] { selectedHost });
                return;
            }
            if (selectedHost != null)
            {
                cmbHostOrVC.Text = selectedHost.Name;
            }
        }

        /// <summary>
        /// Marshals onto the UI thread and copies a non-null VM's name into the VM name filter.
        /// </summary>
        public void ShowSelectedInventoryVM(VirtualMachineNodeDTO selectedVM)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<VirtualMachineNodeDTO>(this.ShowSelectedInventoryVM), new object[] { selectedVM });
                return;
            }
            if (selectedVM != null)
            {
                this.txtVMName.Text = selectedVM.Name;
            }
        }

        /// <summary>
        /// A virtual center is picked in the same host combo, by its ConnectionName.
        /// </summary>
        public void ShowSelectedInventoryVC(VirtualCenterRootNodeDTO selectedVC)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<VirtualCenterRootNodeDTO>(this.ShowSelectedInventoryVC), new object[] { selectedVC });
                return;
            }
            if (selectedVC != null)
            {
                cmbHostOrVC.Text = selectedVC.ConnectionName;
            }
        }

        #endregion

        #region ISearchActivity Members

        /// <summary>
        /// Shows search results. It first records the template type for SavedLayoutOverride, then
        /// binds the list to the grid. When rows came back, it enables expansion indicators, lays
        /// out and sorts columns for the type, selects the first row and opens the detail panel.
        /// With no rows, the detail panel is collapsed and cleared.
        /// </summary>
        public void Refresh(JobBindingList<SearchJobListItem> itemList, JobSearchTemplateType jobSearchTemplateType)
        {

            this.jobTemplateSet = true;
            this.currentTemplateType = jobSearchTemplateType;

            isInitialLoading = true;
            this.gridDisplayActivity.BeginUpdate();
            this.gridDisplayActivity.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // Set the item list as the Grids datasource
            this.gridDisplayActivity.DataSource = itemList;

            // The grid is rebound inside one BeginUpdate/EndUpdate pair, before any column work,
            // because the column lookups need the bands of the new source.
            this.gridDisplayActivity.EndUpdate();

            //Select the first row if items were returned from the search
            if (itemList.Count > 0)
            {
                // CheckOnExpand shows an expansion indicator on each row and decides whether
                // children exist only when the row is expanded.
                this.gridDisplayActivity.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
                setGridColumns(jobSearchTemplateType);
                setColumnSort(jobSearchTemplateType);
                // Column layout and sort are applied before the first row is selected.
                this.gridDisplayActivity.SelectRow(0);
                initializeExpandableGroupBoxes(true);
            }
            else
            {
                initializeExpandableGroupBoxes(false);
            }

            isInitialLoading = false;
        }

        /// <summary>
        /// Titles the detail panel as task detail or template detail according to the event flag,
        /// then expands every section of the summary.
        /// </summary>
        private void SetDetail(object sender, ShowSearchActivityDetailChangeEventArg e)
        {

            this.ultraExpandableGroupBoxResultDetail.Text = e.ShowJobTaskDetail
                ? ixleVanCommonStrings.TaskDetail
                : ixleVanCommonStrings.JobTemplateDetail;

            this.jobSummaryView1.ExpandAll(true);
        }

        /// <summary>
        /// Puts columns back in their base order, then shows the set that suits the template type.
        /// SearchResult shows Status, StartTime and Duration and hides Enabled and NextRun. Every
        /// other type shows Enabled in band 0 and hides the run columns in both bands. Scheduled
        /// also shows band 0's NextRun and swaps it with Duration. IndividualVM and VMGroup instead
        /// swap Enabled with Duration.
        /// </summary>
        private void setGridColumns(JobSearchTemplateType jobSearchTemplateType)
        {
            resetDisplayColumnPosition();
            if (jobSearchTemplateType == JobSearchTemplateType.SearchResult)
            {
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[EnabledColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NextRunColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[StartTimeColumn].Hidden = false;
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[DurationColumn].Hidden = false;
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[StatusColumn].Hidden = false;

                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[EnabledColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[NextRunColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTimeColumn].Hidden = false;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DurationColumn].Hidden = false;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StatusColumn].Hidden = false;
            }
            else
            {
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[EnabledColumn].Hidden = false;
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[StartTimeColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[DurationColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[StatusColumn].Hidden = true;

                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[EnabledColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[NextRunColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTimeColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DurationColumn].Hidden = true;
                this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StatusColumn].Hidden = true;
                // Only band 0's NextRun becomes visible, yet the swap is made in both bands so
                // their column orders stay in step.
                if (jobSearchTemplateType == JobSearchTemplateType.Scheduled)
                {
                    this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NextRunColumn].Hidden = false;
                    this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NextRunColumn].Swap(this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[DurationColumn]);
                    this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[NextRunColumn].Swap(this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DurationColumn]);
                }
                else if (jobSearchTemplateType == JobSearchTemplateType.IndividualVM || jobSearchTemplateType == JobSearchTemplateType.VMGroup)
                {
                    this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NextRunColumn].Hidden = true;
                    this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[EnabledColumn].Swap(this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[DurationColumn]);
                    this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[EnabledColumn].Swap(this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DurationColumn]);
                }
            }
        }

        /// <summary>
        /// Restores a fixed column order before each layout. Without it, a second swap of the same
        /// pair in setGridColumns would undo the first, and the Scheduled and VM layouts would
        /// alternate from one search to the next.
        /// </summary>
        private void resetDisplayColumnPosition()
        {
            //Parent grid band columns
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NameColumn].Header.VisiblePosition = 0;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[TypeColumn].Header.VisiblePosition = 1;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[SourceColumn].Header.VisiblePosition = 2;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[DestinationColumn].Header.VisiblePosition = 3;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[StatusColumn].Header.VisiblePosition = 4;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[StartTimeColumn].Header.VisiblePosition = 5;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[MessageColumn].Header.VisiblePosition = 6;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[EnabledColumn].Header.VisiblePosition = 7;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NextRunColumn].Header.VisiblePosition = 8;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[HiddenNextRunColumn].Header.VisiblePosition = 9;
            this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[DurationColumn].Header.VisiblePosition = 10;

            //Child grid band columns
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[NameColumn].Header.VisiblePosition = 0;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[TypeColumn].Header.VisiblePosition = 1;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[SourceColumn].Header.VisiblePosition = 2;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DestinationColumn].Header.VisiblePosition = 3;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StatusColumn].Header.VisiblePosition = 4;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTimeColumn].Header.VisiblePosition = 5;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[MessageColumn].Header.VisiblePosition = 6;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[EnabledColumn].Header.VisiblePosition = 7;
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[NextRunColumn].Header.VisiblePosition = 8;
            // Band 1 has no HiddenNextRun column, so its positions end at 9 while band 0's end at
            // 10.
            this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[DurationColumn].Header.VisiblePosition = 9;
        }

        /// <summary>
        /// Wraps the grid's pending selection together with jobSummaryView1, so the subscriber can
        /// fill the summary for the rows about to be selected. It is raised only when something has
        /// subscribed.
        /// </summary>
        private void gridDisplayActivity_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
        {
            BeforeGridSelectChangeEventArg eventArgs = new BeforeGridSelectChangeEventArg(this.jobSummaryView1, e.Type, e.NewSelections);

            if (OnBeforeGridSelect != null)
            {
                OnBeforeGridSelect(sender, eventArgs);
            }
        }



        /// <summary>
        /// Sets band 0's sort keys for the template type. Scheduled sorts by HiddenNextRun, then
        /// NextRun, both ascending. IndividualVM and VMGroup sort by Type, then Name. SearchResult
        /// sorts by StartTime descending, newest first. Any other type keeps the existing sort, and
        /// band 1 is never touched.
        /// </summary>
        private void setColumnSort(JobSearchTemplateType jobSearchTemplateType)
        {
            switch (jobSearchTemplateType)
            {
                case JobSearchTemplateType.Scheduled:
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(HiddenNextRunColumn, false, false);
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(NextRunColumn, false, false);
                    break;
                case JobSearchTemplateType.IndividualVM:
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(TypeColumn, false, false);
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(NameColumn, false, false);
                    break;
                case JobSearchTemplateType.VMGroup:
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(TypeColumn, false, false);
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(NameColumn, false, false);
                    break;
                case JobSearchTemplateType.SearchResult:
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
                    this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(StartTimeColumn, true, false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For SearchResult searches only, every sorted column of band 0 is passed to the presenter
        /// with its direction. Because headers sort on multiple columns, one click can produce
        /// several SortGrid calls, one per sorted column in order. Sorts made while InitializeView
        /// runs are ignored.
        /// </summary>
        private void gridDisplayActivity_AfterSortChange(object sender, BandEventArgs e)
        {
            if (isInitializeView)
            {
                return;
            }
            if (Presenter.CurrentSearchType == JobSearchTemplateType.SearchResult)
            {
                foreach (UltraGridColumn column in this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns)
                {
                    if (column.Header.Column.SortIndicator == SortIndicator.Ascending)
                    {
                        ((SearchActivityPresenter)Presenter).SortGrid(column.Header.Column.ToString(), ListSortDirection.Ascending);
                    }
                    else
                    {
                        ((SearchActivityPresenter)Presenter).SortGrid(column.Header.Column.ToString(), ListSortDirection.Descending);
                    }
                }
            }
        }

        #endregion

        #region UI events

        /// <summary>
        /// While the splitter moves, the detail panel's height is capped at half the results
        /// panel's height. For example, a 133-pixel results panel gives a cap of 66, since the cast
        /// truncates 66.5.
        /// </summary>
        private void splitter3_SplitterMoving(object sender, SplitterEventArgs e)
        {
            this.ultraExpandableGroupBoxResultDetail.MaximumSize = new System.Drawing.Size(this.ultraExpandableGroupBoxSearchResult.Width, (int)(this.ultraExpandableGroupBoxSearchResult.Height * 0.5));
        }

        /// <summary>
        /// Removal needs a named selection and at least one saved template besides the default. The
        /// template acted on is the binding source's current item.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (this.cmbSavedTemplate.Text != "" && jobSearchTemplateBindingSource != null && jobSearchTemplateBindingSource.Count > 1)
            {
                JobSearchTemplateDTO jobSearchTemplateDTO = ((SearchTemplateListingItem)jobSearchTemplateBindingSource.Current).JobSearchtemplateDTO;
                Remove(jobSearchTemplateDTO);
            }
        }

        /// <summary>
        /// A name is required before anything is built. The template then gets a fresh Guid and the
        /// current control values, and Save decides whether it overwrites or is added.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearchName.Text))
            {
                MessageBox.Show(ixleVanCommonStrings.PleaseProvideNameForSearch, ixleVanCommonStrings.SearchNameRequired, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSearchName.Focus();
                return;
            }
            JobSearchTemplateDTO currentJobSearchTemplateDto = convertUIElementsToJobSearchTemplateDTO(new JobSearchTemplateDTO(Guid.NewGuid()));
            Save(currentJobSearchTemplateDto);
        }

        /// <summary>
        /// Trimming on validation means later name comparisons and lookups see the name without
        /// surrounding spaces.
        /// </summary>
        private void txtSearchName_Validating(object sender, CancelEventArgs e)
        {
            if (txtSearchName.Text.Length > 0)
            {
                this.txtSearchName.Text = this.txtSearchName.Text.Trim();
            }
        }


        /// <summary>
        /// Marshals onto the UI thread and collapses the detail panel.
        /// </summary>
        public override void HideDetail()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EmptyDelegate(this.HideDetail));
                return;
            }
            this.ultraExpandableGroupBoxResultDetail.Expanded = false;
        }

        /// <summary>
        /// Marshals onto the UI thread and expands the detail panel.
        /// </summary>
        public override void ShowDetail()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EmptyDelegate(this.ShowDetail));
                return;
            }
            this.ultraExpandableGroupBoxResultDetail.Expanded = true;
        }

        /// <summary>
        /// Reads the detail panel's expansion state directly, so it matches the panel even after
        /// the user toggles it by its header.
        /// </summary>
        public override bool IsDetailShown
        {
            get { return this.ultraExpandableGroupBoxResultDetail.Expanded; }
        }

        /// <summary>
        /// Returns a delegate that sorts the presenter's search result list by the named column.
        /// Only SortIndicator.Descending sorts descending. Ascending and any other indicator, such
        /// as none, sort ascending.
        /// </summary>
        public DoubleArgumentDelegate<string, SortIndicator> GetSortMethod()
        {
            return (string columnName, SortIndicator direction) =>
                       ((SearchActivityPresenter)Presenter)._searchJobBindingList.Sort(columnName,
                                                                                       (direction ==
                                                                                        SortIndicator.Descending)
                                                                                           ? ListSortDirection.
                                                                                                 Descending
                                                                                           : ListSortDirection.
                                                                                                 Ascending);
        }

        public Infragistics.Win.UltraWinGrid.UltraGrid Grid
        {
            get { return this.gridDisplayActivity; }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.Panel panelBase;
        private Zalvitec.Windows.Forms.Controls.Grid gridDisplayActivity;
        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBoxSearchResult;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.BindingSource jobViewSearchBindingSource;
        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBoxResultDetail;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Zalvitec.ixleVan.Client.Common.UserControls.JobSummaryView jobSummaryView1;
        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox3;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel3;
        private System.Windows.Forms.ComboBox cmbRepository;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbJobStatus;
        private System.Windows.Forms.Label lblTaskStatus;
        private System.Windows.Forms.ComboBox cmbTaskStatus;
        private System.Windows.Forms.ComboBox cmbSearchType;
        private System.Windows.Forms.TextBox txtVMName;
        private System.Windows.Forms.Label label9;
        private Zalvitec.Windows.Forms.Controls.ComboCalendar cmbToDate;
        private System.Windows.Forms.Label lblToDate;
        private System.Windows.Forms.Label lblJobStatus;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblFromDate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkSaveSearch;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ComboBox cmbJobType;
        private Zalvitec.Windows.Forms.Controls.ComboCalendar cmbFromDate;
        private System.Windows.Forms.ComboBox cmbHostOrVC;
        private CustomLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbSavedTemplate;
        private CustomLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Its current item is the template that Save, Remove and CheckExistingJobSearchTemplate
        /// act on. The saved-template combo and the bound filter controls all follow it.
        /// </summary>
        private System.Windows.Forms.BindingSource jobSearchTemplateBindingSource;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.TextBox txtSearchName;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxSave;
        private Zalvitec.Windows.Forms.Controls.Panel panelButtons;
        private System.Windows.Forms.Panel panel1;
        private Zalvitec.Windows.Forms.Controls.Button btnRemove;
        private Zalvitec.Windows.Forms.Controls.Button btnSave;
        private Zalvitec.Windows.Forms.Controls.Label label4;

        /// <summary>
        /// Disposes the designer's component container, which owns the error provider, binding
        /// sources and custom controls created with it, then lets the base class dispose the rest.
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
        /// Builds the control tree. The grid gets two declared bands, SearchJobListItem and its
        /// JobTasks children, and two binding sources typed to the row and template item types. The
        /// filter controls bind to jobSearchTemplateBindingSource with DataSourceUpdateMode.Never,
        /// so choosing a template fills them but typing never writes back. The search template is
        /// instead rebuilt from the controls by convertUIElementsToJobSearchTemplateDTO.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SearchJobListItem", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocalizedType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Source");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Destination");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("StartTime", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Message");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JobTasks");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Enabled");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextRun");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HiddenNextRun");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Duration");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("JobTasks", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Source");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Destination");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HiddenStartTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("StartTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Message");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Enabled");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextRun");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Duration");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchActivityView));
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.ultraExpandableGroupBoxSearchResult = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.gridDisplayActivity = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.jobViewSearchBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelBase = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.ultraExpandableGroupBoxResultDetail = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.jobSummaryView1 = new Zalvitec.ixleVan.Client.Common.UserControls.JobSummaryView();
            this.ultraExpandableGroupBox3 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel3 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.tableLayoutPanel1 = new CustomLayoutPanel();
            this.txtVMName = new System.Windows.Forms.TextBox();
            this.jobSearchTemplateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmbRepository = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbTaskStatus = new System.Windows.Forms.ComboBox();
            this.lblTaskStatus = new System.Windows.Forms.Label();
            this.cmbToDate = new Zalvitec.Windows.Forms.Controls.ComboCalendar(this.components);
            this.cmbFromDate = new Zalvitec.Windows.Forms.Controls.ComboCalendar(this.components);
            this.label10 = new System.Windows.Forms.Label();
            this.cmbJobStatus = new System.Windows.Forms.ComboBox();
            this.cmbSearchType = new System.Windows.Forms.ComboBox();
            this.cmbJobType = new System.Windows.Forms.ComboBox();
            this.lblFromDate = new System.Windows.Forms.Label();
            this.cmbHostOrVC = new System.Windows.Forms.ComboBox();
            this.lblJobStatus = new System.Windows.Forms.Label();
            this.lblToDate = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxSave = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.label4 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.btnRemove = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.btnSave = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.chkSaveSearch = new System.Windows.Forms.CheckBox();
            this.txtSearchName = new System.Windows.Forms.TextBox();
            this.panelButtons = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new CustomLayoutPanel();
            this.cmbSavedTemplate = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManagerWorkspace1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBoxSearchResult)).BeginInit();
            this.ultraExpandableGroupBoxSearchResult.SuspendLayout();
            this.ultraExpandableGroupBoxPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDisplayActivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobViewSearchBindingSource)).BeginInit();
            this.panelBase.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBoxResultDetail)).BeginInit();
            this.ultraExpandableGroupBoxResultDetail.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox3)).BeginInit();
            this.ultraExpandableGroupBox3.SuspendLayout();
            this.ultraExpandableGroupBoxPanel3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jobSearchTemplateBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbToDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFromDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSave)).BeginInit();
            this.groupBoxSave.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolbarsManagerWorkspace1
            // 
            this.ultraToolbarsManagerWorkspace1.MenuSettings.ForceSerialization = true;
            this.ultraToolbarsManagerWorkspace1.ToolbarSettings.ForceSerialization = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
            // 
            // ultraExpandableGroupBoxSearchResult
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            appearance1.FontData.Name = "Trebuchet MS";
            appearance1.FontData.SizeInPoints = 8.25F;
            this.ultraExpandableGroupBoxSearchResult.Appearance = appearance1;
            this.ultraExpandableGroupBoxSearchResult.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
            this.ultraExpandableGroupBoxSearchResult.Controls.Add(this.ultraExpandableGroupBoxPanel2);
            this.ultraExpandableGroupBoxSearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxSearchResult.ExpandedSize = new System.Drawing.Size(812, 133);
            this.ultraExpandableGroupBoxSearchResult.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
            this.ultraExpandableGroupBoxSearchResult.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraExpandableGroupBoxSearchResult.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            this.errorProvider1.SetIconAlignment(this.ultraExpandableGroupBoxSearchResult, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.ultraExpandableGroupBoxSearchResult.Location = new System.Drawing.Point(0, 0);
            this.ultraExpandableGroupBoxSearchResult.Name = "ultraExpandableGroupBoxSearchResult";
            this.ultraExpandableGroupBoxSearchResult.Size = new System.Drawing.Size(812, 133);
            this.ultraExpandableGroupBoxSearchResult.TabIndex = 8;
            this.ultraExpandableGroupBoxSearchResult.Text = "Search Results";
            this.ultraExpandableGroupBoxSearchResult.VerticalTextOrientation = Infragistics.Win.Misc.GroupBoxVerticalTextOrientation.Horizontal;
            this.ultraExpandableGroupBoxSearchResult.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // ultraExpandableGroupBoxPanel2
            // 
            this.ultraExpandableGroupBoxPanel2.Controls.Add(this.gridDisplayActivity);
            this.ultraExpandableGroupBoxPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel2.Location = new System.Drawing.Point(2, 19);
            this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
            this.ultraExpandableGroupBoxPanel2.Size = new System.Drawing.Size(808, 112);
            this.ultraExpandableGroupBoxPanel2.TabIndex = 0;
            // 
            // gridDisplayActivity
            // 
            this.gridDisplayActivity.DataSource = this.jobViewSearchBindingSource;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.gridDisplayActivity.DisplayLayout.Appearance = appearance2;
            ultraGridBand1.AutoPreviewEnabled = true;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn7.Format = "G";
            ultraGridColumn7.Header.Caption = "Start Time";
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn11.Header.Caption = "Next Run";
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn12.Header.VisiblePosition = 11;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn13.Header.VisiblePosition = 12;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13});
            ultraGridBand1.GroupHeadersVisible = false;
            ultraGridColumn14.Header.VisiblePosition = 0;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn15.Header.VisiblePosition = 1;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn16.Header.VisiblePosition = 2;
            ultraGridColumn17.Header.VisiblePosition = 3;
            ultraGridColumn18.Header.VisiblePosition = 4;
            ultraGridColumn19.Header.VisiblePosition = 5;
            ultraGridColumn19.Hidden = true;
            ultraGridColumn19.Width = 10;
            ultraGridColumn20.Header.VisiblePosition = 6;
            ultraGridColumn21.Header.VisiblePosition = 7;
            ultraGridColumn21.Hidden = true;
            ultraGridColumn22.Header.VisiblePosition = 8;
            ultraGridColumn23.Header.VisiblePosition = 9;
            ultraGridColumn24.Header.VisiblePosition = 10;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24});
            this.gridDisplayActivity.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridDisplayActivity.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gridDisplayActivity.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDisplayActivity.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDisplayActivity.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDisplayActivity.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gridDisplayActivity.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridDisplayActivity.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridDisplayActivity.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.gridDisplayActivity.DisplayLayout.MaxColScrollRegions = 1;
            this.gridDisplayActivity.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridDisplayActivity.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridDisplayActivity.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.gridDisplayActivity.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridDisplayActivity.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridDisplayActivity.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridDisplayActivity.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridDisplayActivity.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridDisplayActivity.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.gridDisplayActivity.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridDisplayActivity.DisplayLayout.Override.CellAppearance = appearance9;
            this.gridDisplayActivity.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridDisplayActivity.DisplayLayout.Override.CellPadding = 0;
            this.gridDisplayActivity.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.gridDisplayActivity.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
            this.gridDisplayActivity.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            this.gridDisplayActivity.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.StartsWith;
            this.gridDisplayActivity.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
            this.gridDisplayActivity.DisplayLayout.Override.FilterRowPrompt = "Click here to filter Data...";
            this.gridDisplayActivity.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.gridDisplayActivity.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gridDisplayActivity.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.gridDisplayActivity.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.gridDisplayActivity.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridDisplayActivity.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridDisplayActivity.DisplayLayout.Override.MaxSelectedRows = 1;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.gridDisplayActivity.DisplayLayout.Override.RowAppearance = appearance12;
            this.gridDisplayActivity.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridDisplayActivity.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDisplayActivity.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.TemplateAddRow;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridDisplayActivity.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.gridDisplayActivity.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Raised;
            this.gridDisplayActivity.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridDisplayActivity.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridDisplayActivity.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridDisplayActivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDisplayActivity.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridDisplayActivity.Location = new System.Drawing.Point(0, 0);
            this.gridDisplayActivity.Name = "gridDisplayActivity";
            this.gridDisplayActivity.Size = new System.Drawing.Size(808, 112);
            this.gridDisplayActivity.TabIndex = 5;
            this.gridDisplayActivity.Text = "grid1";
            this.gridDisplayActivity.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            this.gridDisplayActivity.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.gridDisplayActivity_BeforeSelectChange);
            this.gridDisplayActivity.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.gridDisplayActivity_AfterSortChange);
            // 
            // jobViewSearchBindingSource
            // 
            this.jobViewSearchBindingSource.DataSource = typeof(Zalvitec.ixleVan.Client.MyJobsModule.UIItems.SearchJobListItem);
            // 
            // panelBase
            // 
            this.panelBase.BackColor = System.Drawing.Color.White;
            this.panelBase.Controls.Add(this.panel1);
            this.panelBase.Controls.Add(this.splitter3);
            this.panelBase.Controls.Add(this.ultraExpandableGroupBoxResultDetail);
            this.panelBase.Controls.Add(this.ultraExpandableGroupBox3);
            this.panelBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBase.Location = new System.Drawing.Point(0, 25);
            this.panelBase.Name = "panelBase";
            this.panelBase.Size = new System.Drawing.Size(812, 466);
            this.panelBase.TabIndex = 77;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraExpandableGroupBoxSearchResult);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 169);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(812, 133);
            this.panel1.TabIndex = 13;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter3.Location = new System.Drawing.Point(0, 302);
            this.splitter3.MinSize = 150;
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(812, 3);
            this.splitter3.TabIndex = 12;
            this.splitter3.TabStop = false;
            this.splitter3.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.splitter3_SplitterMoving);
            // 
            // ultraExpandableGroupBoxResultDetail
            // 
            this.ultraExpandableGroupBoxResultDetail.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBoxResultDetail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraExpandableGroupBoxResultDetail.ExpandedSize = new System.Drawing.Size(812, 161);
            this.ultraExpandableGroupBoxResultDetail.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
            this.ultraExpandableGroupBoxResultDetail.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraExpandableGroupBoxResultDetail.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            this.ultraExpandableGroupBoxResultDetail.Location = new System.Drawing.Point(0, 305);
            this.ultraExpandableGroupBoxResultDetail.Name = "ultraExpandableGroupBoxResultDetail";
            this.ultraExpandableGroupBoxResultDetail.Size = new System.Drawing.Size(812, 161);
            this.ultraExpandableGroupBoxResultDetail.TabIndex = 11;
            this.ultraExpandableGroupBoxResultDetail.Text = "Job Template Detail";
            this.ultraExpandableGroupBoxResultDetail.VerticalTextOrientation = Infragistics.Win.Misc.GroupBoxVerticalTextOrientation.Vertical;
            this.ultraExpandableGroupBoxResultDetail.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.jobSummaryView1);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 20);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(808, 139);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // jobSummaryView1
            // 
            this.jobSummaryView1.AccessibleDescription = "Please examine this job's settings below and confirm your selections before clicking finish.";
            this.jobSummaryView1.AccessibleName = "Summary";
            this.jobSummaryView1.BandWidth = 175;
            this.jobSummaryView1.DisplayWarningMessage = ((System.Collections.Generic.List<string>)(resources.GetObject("jobSummaryView1.DisplayWarningMessage")));
            this.jobSummaryView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobSummaryView1.Location = new System.Drawing.Point(0, 0);
            this.jobSummaryView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.jobSummaryView1.Name = "jobSummaryView1";
            this.jobSummaryView1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.jobSummaryView1.RunNow = false;
            this.jobSummaryView1.Size = new System.Drawing.Size(808, 139);
            this.jobSummaryView1.TabIndex = 0;
            this.jobSummaryView1.VirtualMachines = null;
            // 
            // ultraExpandableGroupBox3
            // 
            this.ultraExpandableGroupBox3.Controls.Add(this.ultraExpandableGroupBoxPanel3);
            this.ultraExpandableGroupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraExpandableGroupBox3.ExpandedSize = new System.Drawing.Size(812, 169);
            this.ultraExpandableGroupBox3.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
            this.ultraExpandableGroupBox3.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.ultraExpandableGroupBox3.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            this.ultraExpandableGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.ultraExpandableGroupBox3.Name = "ultraExpandableGroupBox3";
            this.ultraExpandableGroupBox3.Size = new System.Drawing.Size(812, 169);
            this.ultraExpandableGroupBox3.TabIndex = 9;
            this.ultraExpandableGroupBox3.Text = "Job Search ";
            this.ultraExpandableGroupBox3.VerticalTextOrientation = Infragistics.Win.Misc.GroupBoxVerticalTextOrientation.Vertical;
            this.ultraExpandableGroupBox3.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // ultraExpandableGroupBoxPanel3
            // 
            this.ultraExpandableGroupBoxPanel3.Controls.Add(this.tableLayoutPanel1);
            this.ultraExpandableGroupBoxPanel3.Controls.Add(this.tableLayoutPanel2);
            this.ultraExpandableGroupBoxPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel3.Location = new System.Drawing.Point(2, 20);
            this.ultraExpandableGroupBoxPanel3.Name = "ultraExpandableGroupBoxPanel3";
            this.ultraExpandableGroupBoxPanel3.Size = new System.Drawing.Size(808, 147);
            this.ultraExpandableGroupBoxPanel3.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.7438F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.70248F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33112F));
            this.tableLayoutPanel1.Controls.Add(this.txtVMName, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbRepository, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label9, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbTaskStatus, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblTaskStatus, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbToDate, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbFromDate, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbJobStatus, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbSearchType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbJobType, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblFromDate, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbHostOrVC, 5, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblJobStatus, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblToDate, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.label8, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxSave, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.panelButtons, 4, 5);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(808, 123);
            this.tableLayoutPanel1.TabIndex = 84;
            // 
            // txtVMName
            // 
            this.txtVMName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.jobSearchTemplateBindingSource, "VirtualMachineName", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.txtVMName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtVMName.Location = new System.Drawing.Point(328, 67);
            this.txtVMName.MaxLength = 250;
            this.txtVMName.Name = "txtVMName";
            this.txtVMName.Size = new System.Drawing.Size(210, 20);
            this.txtVMName.TabIndex = 20;
            this.txtVMName.TextChanged += new System.EventHandler(this.txtVMName_TextChanged);
            // 
            // jobSearchTemplateBindingSource
            // 
            this.jobSearchTemplateBindingSource.DataSource = typeof(Zalvitec.ixleVan.Client.MyJobsModule.UIItems.SearchTemplateListingItem);
            // 
            // cmbRepository
            // 
            this.cmbRepository.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.jobSearchTemplateBindingSource, "RepositoryId", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbRepository.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbRepository.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRepository.FormattingEnabled = true;
            this.cmbRepository.Location = new System.Drawing.Point(80, 67);
            this.cmbRepository.Name = "cmbRepository";
            this.cmbRepository.Size = new System.Drawing.Size(180, 21);
            this.cmbRepository.TabIndex = 83;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Left;
            this.label9.Location = new System.Drawing.Point(266, 64);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 27);
            this.label9.TabIndex = 19;
            this.label9.Text = "VM Name";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbTaskStatus
            // 
            this.cmbTaskStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.jobSearchTemplateBindingSource, "TaskStatusType", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbTaskStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTaskStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTaskStatus.FormattingEnabled = true;
            this.cmbTaskStatus.Location = new System.Drawing.Point(80, 40);
            this.cmbTaskStatus.Name = "cmbTaskStatus";
            this.cmbTaskStatus.Size = new System.Drawing.Size(180, 21);
            this.cmbTaskStatus.TabIndex = 13;
            this.cmbTaskStatus.Visible = false;
            // 
            // lblTaskStatus
            // 
            this.lblTaskStatus.AutoSize = true;
            this.lblTaskStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTaskStatus.Location = new System.Drawing.Point(3, 37);
            this.lblTaskStatus.Name = "lblTaskStatus";
            this.lblTaskStatus.Size = new System.Drawing.Size(64, 27);
            this.lblTaskStatus.TabIndex = 12;
            this.lblTaskStatus.Text = "Task Status";
            this.lblTaskStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTaskStatus.Visible = false;
            // 
            // cmbToDate
            // 
            this.cmbToDate.BackColor = System.Drawing.SystemColors.Window;
            this.cmbToDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.jobSearchTemplateBindingSource, "ToDate", true, System.Windows.Forms.DataSourceUpdateMode.Never, null, "G"));
            this.cmbToDate.DateButtons.Add(dateButton1);
            this.cmbToDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbToDate.Location = new System.Drawing.Point(607, 40);
            this.cmbToDate.Name = "cmbToDate";
            this.cmbToDate.NonAutoSizeHeight = 21;
            this.cmbToDate.Size = new System.Drawing.Size(198, 21);
            this.cmbToDate.TabIndex = 16;
            this.cmbToDate.Value = new System.DateTime(2009, 4, 16, 0, 0, 0, 0);
            // 
            // cmbFromDate
            // 
            this.cmbFromDate.BackColor = System.Drawing.SystemColors.Window;
            this.cmbFromDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.jobSearchTemplateBindingSource, "FromDate", true, System.Windows.Forms.DataSourceUpdateMode.Never, null, "G"));
            this.cmbFromDate.DateButtons.Add(dateButton2);
            this.cmbFromDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbFromDate.Location = new System.Drawing.Point(328, 40);
            this.cmbFromDate.Name = "cmbFromDate";
            this.cmbFromDate.NonAutoSizeHeight = 21;
            this.cmbFromDate.Size = new System.Drawing.Size(210, 21);
            this.cmbFromDate.TabIndex = 14;
            this.cmbFromDate.Value = new System.DateTime(2009, 4, 16, 0, 0, 0, 0);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Left;
            this.label10.Location = new System.Drawing.Point(3, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 27);
            this.label10.TabIndex = 82;
            this.label10.Text = "Repository";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbJobStatus
            // 
            this.cmbJobStatus.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.jobSearchTemplateBindingSource, "JobStatusType", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbJobStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbJobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJobStatus.FormattingEnabled = true;
            this.cmbJobStatus.Location = new System.Drawing.Point(607, 13);
            this.cmbJobStatus.Name = "cmbJobStatus";
            this.cmbJobStatus.Size = new System.Drawing.Size(198, 21);
            this.cmbJobStatus.TabIndex = 11;
            this.cmbJobStatus.Visible = false;
            // 
            // cmbSearchType
            // 
            this.cmbSearchType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.jobSearchTemplateBindingSource, "JobSearchTemplateType", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbSearchType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSearchType.FormattingEnabled = true;
            this.cmbSearchType.Location = new System.Drawing.Point(80, 13);
            this.cmbSearchType.Name = "cmbSearchType";
            this.cmbSearchType.Size = new System.Drawing.Size(180, 21);
            this.cmbSearchType.TabIndex = 6;
            this.cmbSearchType.SelectedIndexChanged += new System.EventHandler(this.cmbSearchType_SelectedIndexChanged);
            // 
            // cmbJobType
            // 
            this.cmbJobType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.jobSearchTemplateBindingSource, "JobType", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbJobType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbJobType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJobType.FormattingEnabled = true;
            this.cmbJobType.Location = new System.Drawing.Point(328, 13);
            this.cmbJobType.Name = "cmbJobType";
            this.cmbJobType.Size = new System.Drawing.Size(210, 21);
            this.cmbJobType.TabIndex = 8;
            this.cmbJobType.SelectedIndexChanged += new System.EventHandler(this.cmbJobType_SelectedIndexChanged);
            // 
            // lblFromDate
            // 
            this.lblFromDate.AutoSize = true;
            this.lblFromDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFromDate.Location = new System.Drawing.Point(266, 37);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Size = new System.Drawing.Size(56, 27);
            this.lblFromDate.TabIndex = 10;
            this.lblFromDate.Text = "From Date";
            this.lblFromDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbHostOrVC
            // 
            this.cmbHostOrVC.DataBindings.Add(new System.Windows.Forms.Binding("tag", this.jobSearchTemplateBindingSource, "InventorySourceConnectionId", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbHostOrVC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbHostOrVC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHostOrVC.FormattingEnabled = true;
            this.cmbHostOrVC.Location = new System.Drawing.Point(607, 67);
            this.cmbHostOrVC.Name = "cmbHostOrVC";
            this.cmbHostOrVC.Size = new System.Drawing.Size(198, 21);
            this.cmbHostOrVC.TabIndex = 18;
            // 
            // lblJobStatus
            // 
            this.lblJobStatus.AutoSize = true;
            this.lblJobStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblJobStatus.Location = new System.Drawing.Point(544, 10);
            this.lblJobStatus.Name = "lblJobStatus";
            this.lblJobStatus.Size = new System.Drawing.Size(57, 27);
            this.lblJobStatus.TabIndex = 9;
            this.lblJobStatus.Text = "Job Status";
            this.lblJobStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblJobStatus.Visible = false;
            // 
            // lblToDate
            // 
            this.lblToDate.AutoSize = true;
            this.lblToDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblToDate.Location = new System.Drawing.Point(544, 37);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Size = new System.Drawing.Size(46, 27);
            this.lblToDate.TabIndex = 15;
            this.lblToDate.Text = "To Date";
            this.lblToDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Left;
            this.label8.Location = new System.Drawing.Point(544, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(32, 27);
            this.label8.TabIndex = 17;
            this.label8.Text = "Host ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Location = new System.Drawing.Point(3, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 27);
            this.label2.TabIndex = 0;
            this.label2.Text = "Search Type";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxSave
            // 
            this.groupBoxSave.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxSave, 4);
            this.groupBoxSave.Controls.Add(this.label4);
            this.groupBoxSave.Controls.Add(this.btnRemove);
            this.groupBoxSave.Controls.Add(this.btnSave);
            this.groupBoxSave.Controls.Add(this.chkSaveSearch);
            this.groupBoxSave.Controls.Add(this.txtSearchName);
            this.groupBoxSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSave.Location = new System.Drawing.Point(3, 96);
            this.groupBoxSave.Name = "groupBoxSave";
            this.groupBoxSave.Size = new System.Drawing.Size(535, 24);
            this.groupBoxSave.TabIndex = 91;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(140, 28);
            this.label4.TabIndex = 88;
            this.label4.Text = "Save Search As :";
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(461, 3);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 19);
            this.btnRemove.TabIndex = 78;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(382, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 19);
            this.btnSave.TabIndex = 87;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // chkSaveSearch
            // 
            this.chkSaveSearch.AutoSize = true;
            this.chkSaveSearch.Location = new System.Drawing.Point(0, 4);
            this.chkSaveSearch.Name = "chkSaveSearch";
            this.chkSaveSearch.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.chkSaveSearch.Size = new System.Drawing.Size(103, 19);
            this.chkSaveSearch.TabIndex = 84;
            this.chkSaveSearch.Text = "Save Search As";
            this.chkSaveSearch.UseVisualStyleBackColor = true;
            this.chkSaveSearch.Visible = false;
            // 
            // txtSearchName
            // 
            this.txtSearchName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.jobSearchTemplateBindingSource, "TxtSearchName", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.txtSearchName.Location = new System.Drawing.Point(145, 4);
            this.txtSearchName.MaxLength = 250;
            this.txtSearchName.Name = "txtSearchName";
            this.txtSearchName.Size = new System.Drawing.Size(223, 20);
            this.txtSearchName.TabIndex = 86;
            this.txtSearchName.Validating += new System.ComponentModel.CancelEventHandler(this.txtSearchName_Validating);
            // 
            // panelButtons
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panelButtons, 2);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Controls.Add(this.btnSearch);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelButtons.Location = new System.Drawing.Point(541, 93);
            this.panelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(267, 30);
            this.panelButtons.TabIndex = 92;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(182, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22); // Mono draws no text on a button lower than 22
            this.btnCancel.TabIndex = 88;
            this.btnCancel.Text = "Clear";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(101, 6);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 22); // Mono draws no text on a button lower than 22
            this.btnSearch.TabIndex = 87;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Location = new System.Drawing.Point(263, 10);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 27);
            this.label3.TabIndex = 7;
            this.label3.Text = " Job Type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 57.48408F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42.51592F));
            this.tableLayoutPanel2.Controls.Add(this.cmbSavedTemplate, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(808, 24);
            this.tableLayoutPanel2.TabIndex = 83;
            // 
            // cmbSavedTemplate
            // 
            this.cmbSavedTemplate.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbSavedTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSavedTemplate.FormattingEnabled = true;
            this.cmbSavedTemplate.Location = new System.Drawing.Point(183, 3);
            this.cmbSavedTemplate.Name = "cmbSavedTemplate";
            this.cmbSavedTemplate.Size = new System.Drawing.Size(355, 21);
            this.cmbSavedTemplate.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select an existing  search template:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SearchActivityView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBase);
            this.Name = "SearchActivityView";
            this.Size = new System.Drawing.Size(812, 491);
            this.Controls.SetChildIndex(this.panelBase, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManagerWorkspace1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBoxSearchResult)).EndInit();
            this.ultraExpandableGroupBoxSearchResult.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDisplayActivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobViewSearchBindingSource)).EndInit();
            this.panelBase.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBoxResultDetail)).EndInit();
            this.ultraExpandableGroupBoxResultDetail.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox3)).EndInit();
            this.ultraExpandableGroupBox3.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jobSearchTemplateBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbToDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFromDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSave)).EndInit();
            this.groupBoxSave.ResumeLayout(false);
            this.groupBoxSave.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
