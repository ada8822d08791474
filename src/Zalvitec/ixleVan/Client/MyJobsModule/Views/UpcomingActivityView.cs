/*
 * Shows job templates in two ways: a two-band grid, and month, week and day calendars. A
 * collapsible detail panel below them shows whichever row or appointment is selected. Init links
 * the view to its presenter; InitializeView then binds the grid through a BindingSource, hooks the
 * grid and calendar events, and applies the default hidden columns and sort. The presenter pushes
 * data in through RefreshData, which refills the calendar data, rebinds the grid, restores the
 * selection, or resets toolbar buttons when the list is empty. Most public entry points re-invoke
 * themselves on the UI thread before touching controls, and SetColumnSort with SortSet chooses the
 * sort from the presenter's ActivityType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Practices.CompositeUI.EventBroker;
using Infragistics.Practices.CompositeUI.UIElements;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using Microsoft.Practices.CompositeUI.SmartParts;
using Infragistics.Win.UltraWinSchedule;
using Zalvitec.ixleVan.Client.Common.UserControls;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.MyJobsModule.Properties;
using Zalvitec.ixleVan.Client.MyJobsModule.WorkItems;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
	using Resources = Zalvitec.ixleVan.Client.MyJobsModule.Properties.Resources;
	/// <summary>
	/// Layout persistence goes through SetLayoutDTO and GetLayoutFromDTO, and external sorting goes
	/// through GetSortMethod, as well as the grid itself.
	/// </summary>
	[SmartPart]
	public class UpcomingActivityView : MyJobsViewBase, IUpcomingActivity, IMyJobsView, ISaveLayout, IHiddenSort
	{		
		/// <summary>
		/// Keys for looking up grid columns and cells by name; lookups by a key the band does not
		/// hold fail at run time, so these must track the column names the grid is bound to.
		/// </summary>
		private const string NameString = "Name";
		private const string TypeString = "Type";
		private const string EnabledString = "Enabled";
		private const string NextRunString = "NextRun";
		private const string TemplateIDString = "TemplateId";
		/// <summary>
		/// Key given to the second tab in InitializeView and compared in
		/// ultraTabControl1_SelectedTabChanged to detect a switch to the calendars.
		/// </summary>
		private const string CalendarViewString = "Calendar View";
		private const string HiddenNextRunString = "HiddenNextRun";
		private const string LocalizedTypeString = "LocalizedType";
		/// <summary>
		/// Backing delegate for OnBeforeSelectChange; it is null while nobody subscribes, which is
		/// why gridDisplayActivity_BeforeSelectChange checks it before raising.
		/// </summary>
		private EventHandler<BeforeSelectChangeEventArgs> BeforeSelectChange;
		
		/// <summary>
		/// Turns true once SetColumnSort has applied a default sort for a known ActivityType;
		/// RefreshData resets the sort only while this is false, and nothing here sets it back.
		/// </summary>
		private bool SortSet = false;

		private System.ComponentModel.IContainer components;
		private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
		private Zalvitec.Windows.Forms.Controls.Panel panelBase;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private System.Windows.Forms.Splitter splitter1;
		private Zalvitec.Windows.Forms.Controls.Panel panelMid;
		private Zalvitec.Windows.Forms.Controls.Grid gridDisplayActivity;
		private Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle ultraMonthViewSingle1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private Infragistics.Win.UltraWinSchedule.UltraWeekView ultraWeekView1;
		private Infragistics.Win.UltraWinSchedule.UltraDayView ultraDayView1;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpGrpBoxJobInfo;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		public Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private System.Windows.Forms.BindingSource UpcomingActivityListingItemBindingSource;
		private Zalvitec.ixleVan.Client.Common.UserControls.JobSummaryView jobSummaryView;
		private Zalvitec.Windows.Forms.Controls.Panel panel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private Zalvitec.Windows.Forms.Controls.Panel panel2;

		/// <summary>
		/// Explicit accessors combine and remove handlers on the private delegate; Init adds the
		/// presenter's handler here.
		/// </summary>
		public event EventHandler<BeforeSelectChangeEventArgs> OnBeforeSelectChange
		{
			add
			{
				BeforeSelectChange = (EventHandler<BeforeSelectChangeEventArgs>)Delegate.Combine(BeforeSelectChange, value);
			}
			remove
			{
				BeforeSelectChange = (EventHandler<BeforeSelectChangeEventArgs>)Delegate.Remove(BeforeSelectChange, value);
			}
		}

		/// <summary>
		/// The presenter receives the view first, so everything after can call into it. UltraGrid
		/// is assigned inside InitializeView, so the BeforeSortChange hook at the end must come
		/// after that call. The cast assumes the presenter is an UpcomingActivityPresenter and
		/// throws otherwise.
		/// </summary>
		public override void Init()
		{
			this.Presenter.View = this;
			this.OnBeforeSelectChange += new EventHandler<BeforeSelectChangeEventArgs>(((UpcomingActivityPresenter)this.Presenter).OnBeforeSelectChange);
			this.InitializeView();
			base.Init();
			this.Resize += UpcomingActivityView_Resize;
			UltraGrid.BeforeSortChange += new BeforeSortChangeEventHandler(UltraGrid_BeforeSortChange);
		}

		/// <summary>
		/// Caps the detail group box at the full width and half the height of panelBase's parent;
		/// for a 547x555 parent the maximum becomes 547x277, since 277.5 is truncated by the int
		/// cast.
		/// </summary>
		private void UpcomingActivityView_Resize(object sender, EventArgs e)
		{
			if(InvokeRequired)
			{
				Invoke(new DoubleArgumentDelegate<object,EventArgs>(UpcomingActivityView_Resize),new object[]{sender,e});
				return;
			}
			
			this.ultraExpGrpBoxJobInfo.MaximumSize = new Size(this.panelBase.Parent.Width,(int)(this.panelBase.Parent.Height*0.5));
		}

		/// <summary>
		/// Hands the grid's sort change to the base class handler, always on the UI thread.
		/// </summary>
		private void UltraGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new DoubleArgumentDelegate<object,BeforeSortChangeEventArgs>(UltraGrid_BeforeSortChange),new object[]{sender,e});
				return;
			}
			
			UltraGridBeforeSortChange(this, e);
		}
		
		/// <summary>
		/// Layout XML for this view is kept in its own UpcomingViewLayout slot of the shared layout
		/// DTO; GetLayoutFromDTO reads the same slot, so a saved layout round-trips.
		/// </summary>
		public override void SetLayoutDTO(ConfigOptionsLayoutDTO layoutDTO, string XMLLayout)
		{
			layoutDTO.UpcomingViewLayout = XMLLayout;
		}

		public override string GetLayoutFromDTO(ConfigOptionsLayoutDTO layoutDTO)
		{
			return layoutDTO.UpcomingViewLayout;
		}

		/// <summary>
		/// Runs after a saved layout is applied, so a stored layout cannot expose TemplateId in
		/// either band. SetColumnSort(true) then sets NextRun visibility again from ActivityType
		/// and replaces whatever sort the layout carried.
		/// </summary>
		protected override void SavedLayoutOverride()
		{
			this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateIDString].Hidden = true;					//   TEMPLATEID
			this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateIDString].Hidden = true;					//   TEMPLATEID
			
			switch (this.Presenter.ActivityType)
			{
				case ActivityTypes.Upcoming:																			//    NEXTRUN
					this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NextRunString].Hidden = false;
					break;
				case ActivityTypes.Templates:
				case ActivityTypes.Recently:
					this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[NextRunString].Hidden = true;
					break;
				default:
					break;
			}
			this.SetColumnSort(true);
		}

		/// <summary>
		/// Column captions come from UpcomingTemplateListItem and apply to band 0 only.
		/// </summary>
		protected override void LocalizeColumns()
		{
			this.gridDisplayActivity.ApplyColumnHeaders(typeof(UpcomingTemplateListItem),0);
		}
		
		/// <summary>
		/// Binding happens inside BeginUpdate/EndUpdate so the grid repaints once. Mouse up and
		/// down go straight to the presenter, while drag and double-click are handled here.
		/// </summary>
		public virtual void InitializeView()
		{
			this.gridDisplayActivity.BeginUpdate();
			
			this.gridDisplayActivity.DataSource = UpcomingActivityListingItemBindingSource;
			
			this.gridDisplayActivity.EndUpdate();
			
			this.gridDisplayActivity.SelectionDrag += new System.ComponentModel.CancelEventHandler(GridDisplayActivitySelectionDrag);
			this.gridDisplayActivity.DoubleClickRow += new DoubleClickRowEventHandler(GridDisplayActivityDoubleClickRow);		
			
			this.gridDisplayActivity.MouseUp += new MouseEventHandler(this.Presenter.GridDisplayActivityMouseUp);
			this.gridDisplayActivity.MouseDown += new MouseEventHandler(this.Presenter.GridDisplayActivityMouseDown);
			
			
			
			// Each calendar's own CalendarInfo is configured here and gets its own handlers below.
			// After RefreshData makes all three share the month view's CalendarInfo, only the
			// month view's settings and handlers sit on the shared object.
			this.ultraMonthViewSingle1.WeekendDisplayStyle = WeekendDisplayStyleEnum.Compressed;
			
			this.ultraMonthViewSingle1.CalendarInfo.AllowRecurringAppointments = true;
			
			this.ultraWeekView1.CalendarInfo.AllowRecurringAppointments = true;
			
			this.ultraDayView1.CalendarInfo.AllowRecurringAppointments = true;
			
			// Week view element text is altered by UltraWeekViewCustomText.
			this.ultraWeekView1.CreationFilter = new UltraWeekViewCustomText();
			
			this.ultraMonthViewSingle1.ShowClickToAddIndicator = DefaultableBoolean.False;
			
			this.ultraWeekView1.ShowClickToAddIndicator = DefaultableBoolean.False;
			
			this.ultraDayView1.ShowClickToAddIndicator = DefaultableBoolean.False;
			
			// Both tabs get a fixed 100-pixel width.
			this.ultraTabPageControl1.Tab.FixedWidth = 100;
			
			this.ultraTabPageControl2.Tab.FixedWidth = 100;
			// The second tab's key must equal CalendarViewString, because the tab-change handler
			// tests that key; the displayed text is localized separately.
			this.ultraTabControl1.Tabs[0].Key = "List View";
			this.ultraTabControl1.Tabs[0].Text = ixleVanCommonStrings.ListView;
			this.ultraTabControl1.Tabs[1].Key = UpcomingActivityView.CalendarViewString;
			this.ultraTabControl1.Tabs[1].Text = ixleVanCommonStrings.CalendarView;
			
			this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Standard;
			
			
			// Cancelling the appointment dialog on every calendar stops double-clicks from opening
			// an editor.
			this.ultraMonthViewSingle1.CalendarInfo.BeforeDisplayAppointmentDialog += new Infragistics.Win.UltraWinSchedule.DisplayAppointmentDialogEventHandler(CalendarInfoBeforeDisplayAppointmentDialog);
			this.ultraWeekView1.CalendarInfo.BeforeDisplayAppointmentDialog += new Infragistics.Win.UltraWinSchedule.DisplayAppointmentDialogEventHandler(CalendarInfoBeforeDisplayAppointmentDialog);
			this.ultraDayView1.CalendarInfo.BeforeDisplayAppointmentDialog += new Infragistics.Win.UltraWinSchedule.DisplayAppointmentDialogEventHandler(CalendarInfoBeforeDisplayAppointmentDialog);
			
			
			// Limits every calendar to a single selected appointment.
			this.ultraMonthViewSingle1.CalendarInfo.BeforeSelectedAppointmentsChange += new Infragistics.Win.UltraWinSchedule.BeforeSelectedAppointmentsChangeEventHandler(CalendarInfoBeforeSelectedAppointmentsChange);
			this.ultraWeekView1.CalendarInfo.BeforeSelectedAppointmentsChange += new Infragistics.Win.UltraWinSchedule.BeforeSelectedAppointmentsChangeEventHandler(CalendarInfoBeforeSelectedAppointmentsChange);
			this.ultraDayView1.CalendarInfo.BeforeSelectedAppointmentsChange += new Infragistics.Win.UltraWinSchedule.BeforeSelectedAppointmentsChangeEventHandler(CalendarInfoBeforeSelectedAppointmentsChange);
			
			
			this.ultraMonthViewSingle1.CalendarLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
			this.ultraDayView1.CalendarLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
			this.ultraWeekView1.CalendarLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2007;
			
			// Clicking a "more activity" indicator in month or week view jumps to the day view for
			// that day.
			this.ultraMonthViewSingle1.MoreActivityIndicatorClicked += new MoreActivityIndicatorClickedEventHandler(this.UltraMonthViewSingle1MoreActivityIndicatorClicked);
			this.ultraWeekView1.MoreActivityIndicatorClicked += new MoreActivityIndicatorClickedEventHandler(this.UltraWeekView1MoreActivityIndicatorClicked);
			
			this.splitter1.SplitterMoving += new SplitterEventHandler(SplitterMoving);			
			
			// The base class works through UltraGrid, so it must point at this grid before the
			// base layout code runs. The three columns hidden below are kept in the data but never
			// shown in band 0.
			this.UltraGrid = this.gridDisplayActivity;
			this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[EnabledString].Hidden = true;
			this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[HiddenNextRunString].Hidden = true;
			this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateIDString].Hidden = true;
			
			// Columns are stretched to fill the grid width instead of using their designer widths.
			this.gridDisplayActivity.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			
			this.SetColumnSort(true);
			
			// Localized texts replace the literals set in InitializeComponent.
			this.toolStripButton1.Text = ixleVanCommonStrings.Month;
            this.toolStripButton2.Text = ixleVanCommonStrings.Week;
            this.toolStripButton3.Text = ixleVanCommonStrings.Day;
            this.ultraExpGrpBoxJobInfo.Text = ixleVanCommonStrings.JobTemplateDetail;
            this.jobSummaryView.AccessibleDescription = ixleVanCommonStrings.MyJobsDescription;
            this.jobSummaryView.AccessibleName = ixleVanCommonStrings.Summary;
		}
		
		/// <summary>
		/// Double-clicking a row flips its expansion, which shows or hides its child band rows.
		/// </summary>
		private static void GridDisplayActivityDoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			if (!e.Row.IsExpanded)
			{
				e.Row.Expanded = true;
			} else {
				e.Row.Expanded = false;
			}
		}
		
		/// <summary>
		/// Cancelling SelectionDrag stops rows from being drag-selected.
		/// </summary>
		private static void GridDisplayActivitySelectionDrag(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
		}
		
		private void SplitterMoving(object sender, SplitterEventArgs e)
		{
			this.ultraExpGrpBoxJobInfo.MaximumSize = new Size(this.panelBase.Parent.Width,(int)(this.panelBase.Parent.Height*0.5));
		}

		/// <summary>
		/// A change to more than one appointment is refused. For example, Ctrl-clicking a second
		/// appointment gives a count of 2 and is cancelled, while a count of 0 still lets the
		/// selection be cleared.
		/// </summary>
		private static void CalendarInfoBeforeSelectedAppointmentsChange(
		object sender, 
		Infragistics.Win.UltraWinSchedule.BeforeSelectedAppointmentsEventArgs e)
		{
			if (e.NewSelectedAppointments.Count > 1)
			{
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// Always cancelled, so no appointment dialog appears from any calendar.
		/// </summary>
		private static void CalendarInfoBeforeDisplayAppointmentDialog(object sender, Infragistics.Win.UltraWinSchedule.DisplayAppointmentDialogEventArgs e)
		{
			e.Cancel = true;
		}
		
		/// <summary>
		/// Only builds the controls; presenter wiring and event hooks wait for Init.
		/// </summary>
		public UpcomingActivityView()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();			
		}
		
		/// <summary>
		/// Only one calendar is docked and visible at a time. The detail panel then follows the
		/// month view's first selected appointment, or collapses and clears when none is selected.
		/// A Tag that is not a JobTemplateDTO yields null through the as cast, and that null is
		/// passed on unchanged.
		/// </summary>
		void toolStripMonthButton_Click(object sender, EventArgs e)
		{
			this.ultraMonthViewSingle1.Dock = DockStyle.Fill;
			this.ultraMonthViewSingle1.Visible = true;
			
			this.ultraWeekView1.Dock = DockStyle.None;
			this.ultraWeekView1.Visible = false;
			
			this.ultraDayView1.Dock = DockStyle.None;
			this.ultraDayView1.Visible = false;
			
			if (this.ultraMonthViewSingle1.CalendarInfo.SelectedAppointments.Count > 0)
			{
				JobTemplateDTO pJobTemplateDTO = this.ultraMonthViewSingle1.CalendarInfo.SelectedAppointments[0].Tag as JobTemplateDTO;
				
				this.jobSummaryView.ShowJobTemplateDetail(pJobTemplateDTO, false);
				this.jobSummaryView.ExpandAll(true);
			}
			else
			{
				this.ultraExpGrpBoxJobInfo.Expanded = false;
				this.jobSummaryView.Clear();
			}																		
			
		}
		
		/// <summary>
		/// Same switch as the month button, but with the week view shown and its own selection used
		/// for the detail panel.
		/// </summary>
		void toolStripWeekButton_Click(object sender, EventArgs e)
		{
			this.ultraMonthViewSingle1.Dock = DockStyle.None;
			this.ultraMonthViewSingle1.Visible = false;
			
			this.ultraWeekView1.Dock = DockStyle.Fill;
			this.ultraWeekView1.Visible = true;
			
			this.ultraDayView1.Dock = DockStyle.None;
			this.ultraDayView1.Visible = false;
			
			if (this.ultraWeekView1.CalendarInfo.SelectedAppointments.Count > 0)
			{
				JobTemplateDTO pJobTemplateDTO = this.ultraWeekView1.CalendarInfo.SelectedAppointments[0].Tag as JobTemplateDTO;
				
				this.jobSummaryView.ShowJobTemplateDetail(pJobTemplateDTO, false);
				this.jobSummaryView.ExpandAll(true);
			}
			else
			{
				this.ultraExpGrpBoxJobInfo.Expanded = false;
				this.jobSummaryView.Clear();
			}																		
		}
		
		/// <summary>
		/// Same switch again, with the day view shown and its selection used for the detail panel.
		/// </summary>
		void toolStripDayButton_Click(object sender, EventArgs e)
		{
			this.ultraMonthViewSingle1.Dock = DockStyle.None;
			this.ultraMonthViewSingle1.Visible = false;
			
			this.ultraWeekView1.Dock = DockStyle.None;
			this.ultraWeekView1.Visible = false;
			
			this.ultraDayView1.Dock = DockStyle.Fill;
			this.ultraDayView1.Visible = true;	
			
			
			
			if (this.ultraDayView1.CalendarInfo.SelectedAppointments.Count > 0)
			{
				JobTemplateDTO pJobTemplateDTO = this.ultraDayView1.CalendarInfo.SelectedAppointments[0].Tag as JobTemplateDTO;
				
				this.jobSummaryView.ShowJobTemplateDetail(pJobTemplateDTO, false);
				this.jobSummaryView.ExpandAll(true);
			}
			else
			{
				this.ultraExpGrpBoxJobInfo.Expanded = false;
				this.jobSummaryView.Clear();
			}																								
		}
		
		/// <summary>
		/// Hides the month and week views and shows the day view with ActiveDay set to the day
		/// whose indicator was clicked; any other sender type is ignored.
		/// </summary>
		void UltraMonthViewSingle1MoreActivityIndicatorClicked(object sender,
			Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventArgs e)
		{
			if(sender != null && sender is UltraMonthViewSingle)
			{
				UltraMonthViewSingle monthView = sender as UltraMonthViewSingle;
				
				monthView.Dock = DockStyle.None;
				monthView.Visible = false;
				
				this.ultraWeekView1.Dock = DockStyle.None;
				this.ultraWeekView1.Visible = false;
				
				this.ultraDayView1.CalendarInfo.ActiveDay = e.Day;
				
				this.ultraDayView1.Dock = DockStyle.Fill;
				this.ultraDayView1.Visible = true;	
			}
		}
		
		/// <summary>
		/// Same as the month handler, but triggered from the week view.
		/// </summary>
		void UltraWeekView1MoreActivityIndicatorClicked(object sender,
			Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventArgs e)
		{
			if(sender != null && sender is UltraWeekView)
			{
				UltraWeekView weekView = sender as UltraWeekView;
				
				weekView.Dock = DockStyle.None;
				weekView.Visible = false;
				
				this.ultraMonthViewSingle1.Dock = DockStyle.None;
				this.ultraMonthViewSingle1.Visible = false;
				
				this.ultraDayView1.CalendarInfo.ActiveDay = e.Day;
				
				this.ultraDayView1.Dock = DockStyle.Fill;
				this.ultraDayView1.Visible = true;
			}			
		}
		
		/// <summary>
		/// Toolbar setup is left entirely to the presenter.
		/// </summary>
		public override void InitToolBarButtons()
		{
			this.Presenter.InitToolBarButtons();
		}
		
		/// <summary>
		/// The presenter switches the view between the DateRange hide and the steps below, and
		/// those steps read ActivityType as it stands after that call. SetColumnSort(false) only
		/// updates NextRun visibility and keeps the user's current sort.
		/// </summary>
		public override void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
		{
			
			if (this.InvokeRequired)
			{
				Invoke(new DoubleArgumentDelegate<object,MyJobsChangeViewEventArgs>(ChangeMyJobView),new object[]{sender,e});
				
				return;
			}
			
			
			// DateRange names a tool in the base class's toolbar manager; it is hidden for this
			// view.
			this.ultraToolbarsManagerWorkspace1.Tools[DateRange].SharedProps.Visible = false;
			
			this.Presenter.ChangeMyJobView(sender, e);
			
			this.gridDisplayActivity.DisplayLayout.Override.SelectTypeRow = SelectType.Default;
			
			this.gridDisplayActivity.ApplyColumnHeaders(typeof(UpcomingTemplateListItem),0,true);
			
			this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateIDString].Hidden = true;										//   TEMPLATEID
			this.gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateIDString].Hidden = true;										//   TEMPLATEID
			
			this.SetColumnSort(false);
		}
		
		/// <summary>
		/// Always returns to the list tab first. Once the views share one CalendarInfo, clearing
		/// the day view's appointments also clears the month and week views, before the new
		/// appointments go into the month view's collection. A null apptList adds nothing.
		/// </summary>
		public void RefreshData(JobTemplateBindingList<UpcomingTemplateListItem> itemList,BindingList<Appointment> apptList)
		{
			
			if (this.InvokeRequired)
			{
				Invoke(new DoubleArgumentDelegate<JobTemplateBindingList<UpcomingTemplateListItem>,BindingList<Appointment>>(RefreshData),new object[]{itemList,apptList});
				return;
			}
			
			if(this.ultraTabControl1.Tabs != null)
			{
				this.ultraTabControl1.Tabs[0].Selected = true;
			}
			
			this.ultraDayView1.CalendarInfo.Appointments.Clear();
			
			this.jobSummaryView.Clear();
			
			if (apptList != null)
			{
				foreach (Appointment pAppointment in apptList)
				{
					this.ultraMonthViewSingle1.CalendarInfo.Appointments.Add(pAppointment);
					// Locking each appointment stops users from moving or editing it in the
					// calendars.
					pAppointment.Locked = true;
				}
			}
			
			// All three calendars now show the same appointment collection and selection state.
			this.ultraWeekView1.CalendarInfo = ultraMonthViewSingle1.CalendarInfo;
			this.ultraDayView1.CalendarInfo = ultraMonthViewSingle1.CalendarInfo;
			
			// The finally block pairs EndUpdate with BeginUpdate even if binding or selection
			// throws.
			try {
				this.gridDisplayActivity.BeginUpdate();
				
				// Rebinds only when the grid is not on the binding source or the source holds a
				// different list. A null itemList leaves the previous data bound.
				if (this.gridDisplayActivity.DataSource != UpcomingActivityListingItemBindingSource ||
				    UpcomingActivityListingItemBindingSource.DataSource != itemList)
				{
					
					if(itemList != null)
					{
						UpcomingActivityListingItemBindingSource.DataSource = itemList;
					}
				}
				// Applies the default sort only until one has been set once, so a user's later
				// sort survives refreshes.
				if(!SortSet)
				{
					this.SetColumnSort(true);
				}
				
				// A non-empty list gets its status icons, then a selection. An empty or null list
				// instead collapses the detail panel and pushes a fixed set of toolbar states to
				// the controller.
				if(itemList != null && itemList.Count > 0)
				{
					
					ShowCustomDetails();
					
					//if grid contains selected template, highlight it
					if (this.Presenter.SelectedJobTemplateDTO != null)
					{
						// Matches top-level rows by template ID against the presenter's selection.
						// If nothing matches, row 0 is selected, but the detail panel still shows
						// the presenter's selected template.
						bool selectedSet = false;
						if (this.gridDisplayActivity.Rows.Count > 0)
						{
							foreach (UltraGridRow uRow in this.gridDisplayActivity.Rows)
							{
								int index = uRow.Index;
								UpcomingTemplateListItem item = uRow.ListObject as UpcomingTemplateListItem;
								if (item != null && this.Presenter.SelectedJobTemplateDTO.ID == item.JobTemplateDTO.ID)
								{
									this.gridDisplayActivity.Rows[index].Activate();
									
									this.gridDisplayActivity.Rows[index].Selected = true;
									selectedSet = true;
									break;
								}
							}
							if (selectedSet == false)
							{
								this.gridDisplayActivity.Rows[0].Activate();
								
								this.gridDisplayActivity.Rows[0].Selected = true;
							}
							
							this.jobSummaryView.ShowJobTemplateDetail(this.Presenter.SelectedJobTemplateDTO, false);
							
						}
					} else {//else select first template
						// Without a remembered selection, the first row is activated and selected,
						// and ExpandGridRows(false) is applied to the grid.
						if (this.gridDisplayActivity.Rows.Count > 0)
						{
							this.gridDisplayActivity.Rows[0].Activate();
							
							this.gridDisplayActivity.Rows[0].Selected = true;
							
							this.gridDisplayActivity.ExpandGridRows(false);
						}
					}
					
					this.jobSummaryView.ExpandAll(true);
				}
				else
				{
					this.ultraExpGrpBoxJobInfo.Expanded = false;
					this.jobSummaryView.Clear();
					
					// These six calls set the toolbar state for the empty list, using the
					// controller's own argument order.
					this.Presenter.ModuleController.Controller.SetToolBarButton(
						ToolBarAction.Enable,
						ixleVanCommonStrings.Enable, false, true);
					
					this.Presenter.ModuleController.Controller.SetToolBarButton(
						ToolBarAction.Disable,
						ixleVanCommonStrings.Disable, false, false);
					
					this.Presenter.ModuleController.Controller.SetToolBarButton(
						ToolBarAction.Remove,
						ixleVanCommonStrings.Remove, false, true);
					
					
					this.Presenter.ModuleController.Controller.SetToolBarButton(
						ToolBarAction.Run,
						ixleVanCommonStrings.Run, false, true);
					
					this.Presenter.ModuleController.Controller.SetToolBarButton(
						ToolBarAction.Run2,
						ixleVanCommonStrings.Run, false, false);
					
					this.Presenter.ModuleController.Controller.SetToolBarButton(
						ToolBarAction.Edit,
						ixleVanCommonStrings.Edit, false, true);
				}
				
			} finally
			{
				this.gridDisplayActivity.EndUpdate();
			}
		}
		
		/// <summary>
		/// For each top-level row, shows the Play icon in the Name cell when the presenter reports
		/// the job running, and clears it otherwise. Replication templates reported as failed over
		/// get the failover icon and tooltip on the LocalizedType cell. The cast assumes every
		/// Replication item carries a ReplicationJobTemplateDTO. The whole grid is refreshed once
		/// at the end.
		/// </summary>
		public void ShowCustomDetails()
		{
			if (this.InvokeRequired)
			{
				Invoke(new EmptyDelegate(ShowCustomDetails));
				return;
			}
			
			if (this.gridDisplayActivity.Rows.Count > 0)
			{
				foreach (UltraGridRow uRow in this.gridDisplayActivity.Rows)
				{
					int index = uRow.Index;
					UpcomingTemplateListItem item = uRow.ListObject as UpcomingTemplateListItem;
					bool isRun = false;
					bool isFailedOver = false;
					if (item != null)
					{
						isRun = this.Presenter.JobIsRunning(item);
						
						if(item.Type == JobTypes.Replication)
						{
							isFailedOver = ((ReplicationJobTemplateDTO)item.JobTemplateDTO).IsFailedOver;
						}
					}
					
					if (isRun)
					{
						this.gridDisplayActivity.Rows[index].Cells[UpcomingActivityView.NameString].Appearance.Image = Resources.Play16x16;
					} else
					{
						this.gridDisplayActivity.Rows[index].Cells[UpcomingActivityView.NameString].Appearance.Image = "";
					}
					
					if(isFailedOver)
					{
						this.gridDisplayActivity.Rows[index].Cells[LocalizedTypeString].Appearance.Image = Resources.FailoverVirtualMachine16x16;
						this.gridDisplayActivity.Rows[index].Cells[LocalizedTypeString].ToolTipText = ixleVanCommonStrings.ReplicationIsFailedOver;
					}
				}
				
				this.gridDisplayActivity.Refresh();
			}
		}

		/// <summary>
		/// Marks only the first top-level row whose template version ID matches and repaints just
		/// that row; with no match, nothing changes.
		/// </summary>
		public void ShowRunningJobbyId(Guid templateVersionId)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new SingleArgumentDelegate<Guid>(ShowRunningJobbyId),new object[]{templateVersionId});
				return;
			}
			
			if (this.gridDisplayActivity.Rows.Count > 0)
			{
				foreach (UltraGridRow uRow in this.gridDisplayActivity.Rows)
				{
					int index= uRow.Index;
					UpcomingTemplateListItem item = uRow.ListObject as UpcomingTemplateListItem;
					
					if(item!=null && templateVersionId == item.JobTemplateDTO.TemplateVersionId)
					{
						this.gridDisplayActivity.Rows[index].Cells[UpcomingActivityView.NameString].Appearance.Image = Resources.Play16x16;
						this.gridDisplayActivity.Rows[index].Refresh();
						break;
					}	
				}
			}
		}
		
		/// <summary>
		/// Mirror of ShowRunningJobbyId: clears the Name cell image on the first matching row only.
		/// </summary>
		public void RemoveRunningJobIndicator(Guid templateVersionId)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new SingleArgumentDelegate<Guid>(RemoveRunningJobIndicator),new object[]{templateVersionId});
				return;
			}
			
			if (this.gridDisplayActivity.Rows.Count > 0)
			{
				foreach (UltraGridRow uRow in this.gridDisplayActivity.Rows)
				{
					int index= uRow.Index;
					UpcomingTemplateListItem item = uRow.ListObject as UpcomingTemplateListItem;
					
					if(item!=null && templateVersionId == item.JobTemplateDTO.TemplateVersionId)
					{
						this.gridDisplayActivity.Rows[index].Cells[UpcomingActivityView.NameString].Appearance.Image = "";
						this.gridDisplayActivity.Rows[index].Refresh();
						break;
					}	
				}
			}
		}

		/// <summary>
		/// Relays the grid's BeforeSelectChange to subscribers on the UI thread, passing
		/// jobSummaryView as the sender instead of the grid, with the same event args.
		/// </summary>
		private void gridDisplayActivity_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
		{
			if(InvokeRequired)
			{
				Invoke(new DoubleArgumentDelegate<object,BeforeSelectChangeEventArgs>(gridDisplayActivity_BeforeSelectChange),new object[]{sender,e});
				return;
			}
			
			if (BeforeSelectChange != null)
			{
				BeforeSelectChange(this.jobSummaryView, e);
			}
		}

		/// <summary>
		/// A click with at least one selected appointment sets the selected-appointment colour and
		/// shows the first appointment's template in the detail panel; a click with none leaves the
		/// panel as it was.
		/// </summary>
		private void ultraMonthViewSingle1_Click(object sender, EventArgs e)
		{
			UltraMonthViewSingle monthView = sender as UltraMonthViewSingle;
			if (monthView != null)
			{
				if (monthView.CalendarInfo.SelectedAppointments.Count > 0)
				{
					UltraCalendarLook look = this.ultraMonthViewSingle1.CalendarLook;
					look.SelectedAppointmentAppearance.BackColor = Color.RoyalBlue;		
					JobTemplateDTO pJobTemplateDTO = monthView.CalendarInfo.SelectedAppointments[0].Tag as JobTemplateDTO;
					jobSummaryView.ShowJobTemplateDetail(pJobTemplateDTO, false);
					jobSummaryView.ExpandAll(true);
				}
			}
		}

		/// <summary>
		/// Week view counterpart of the month click handler.
		/// </summary>
		private void ultraWeekView1_Click(object sender, EventArgs e)
		{
			UltraWeekView weekView = sender as UltraWeekView;
			if (weekView != null)
			{
				if (weekView.CalendarInfo.SelectedAppointments.Count > 0)
				{
					UltraCalendarLook look = this.ultraWeekView1.CalendarLook;
					look.SelectedAppointmentAppearance.BackColor = Color.RoyalBlue;		
					JobTemplateDTO pJobTemplateDTO = weekView.CalendarInfo.SelectedAppointments[0].Tag as JobTemplateDTO;
					jobSummaryView.ShowJobTemplateDetail(pJobTemplateDTO, false);
					jobSummaryView.ExpandAll(true);					
				}
			}
		}

		/// <summary>
		/// Day view counterpart of the month click handler.
		/// </summary>
		private void ultraDayView1_Click(object sender, EventArgs e)
		{
			UltraDayView dayView = sender as UltraDayView;
			if (dayView != null)
			{
				if (dayView.CalendarInfo.SelectedAppointments.Count > 0)
				{
					UltraCalendarLook look = this.ultraDayView1.CalendarLook;
					look.SelectedAppointmentAppearance.BackColor = Color.RoyalBlue;		
					JobTemplateDTO pJobTemplateDTO = dayView.CalendarInfo.SelectedAppointments[0].Tag as JobTemplateDTO;
					jobSummaryView.ShowJobTemplateDetail(pJobTemplateDTO, false);
					jobSummaryView.ExpandAll(true);
				}
			}
		}

		/// <summary>
		/// Switching to the calendar clears and collapses the detail panel, then shows the month
		/// view by calling its button handler with null arguments. Switching back to the list
		/// refills the panel from the first selected row, whether it is a parent item or a task
		/// child item. When PreviousSelectedTab is null, nothing is shown.
		/// </summary>
		private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
		{
			if (UpcomingActivityView.CalendarViewString == e.Tab.Key)
			{
				this.jobSummaryView.Clear();
				this.ultraExpGrpBoxJobInfo.Expanded = false;
				this.toolStripMonthButton_Click(null,null);
			} else if (e.PreviousSelectedTab != null)
			{
				this.jobSummaryView.Clear();
				if (this.gridDisplayActivity.Selected.Rows.Count != 0)
				{
					int index = this.gridDisplayActivity.Selected.Rows[0].Index;
					object listObject = this.gridDisplayActivity.Rows[index].ListObject;
					if (listObject != null)
					{
						if (listObject is UpcomingTemplateListItem)
						{
							UpcomingTemplateListItem theItem = listObject as UpcomingTemplateListItem;
							this.jobSummaryView.ShowJobTemplateDetail(theItem.JobTemplateDTO, false);
							this.jobSummaryView.ExpandAll(true);
						} else if (listObject is UpcomingTemplateTasksListItem)
						{
							UpcomingTemplateTasksListItem theItem = listObject as UpcomingTemplateTasksListItem;
							this.jobSummaryView.ShowJobTemplateDetail(theItem.JobTemplateDTO, false);
							this.jobSummaryView.ExpandAll(true);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs at Load, so single-column header sorting replaces the SortMulti set in
		/// InitializeComponent.
		/// </summary>
		void UpcomingActivityView_Load(object sender, EventArgs e)
		{
			this.gridDisplayActivity.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
		}
		
		/// <summary>
		/// Does nothing unless band 0 already sorts by the localized NextRunColumn key. Otherwise
		/// it adds that column again: descending when the first sorted column is descending,
		/// ascending in every other case.
		/// </summary>
		internal void SetHiddenColumnSort()
		{
			SortedColumnsCollection sortedColumnsCollection = this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns;

			if (sortedColumnsCollection==null || !sortedColumnsCollection.Exists(ixleVanCommonStrings.NextRunColumn))
			{
				return;
			}
			
			sortedColumnsCollection.Add(ixleVanCommonStrings.NextRunColumn, sortedColumnsCollection[0].SortIndicator == SortIndicator.Descending);
		}
		
		/// <summary>
		/// NextRun is visible only for Upcoming. With resetSort, the sort is cleared and rebuilt:
		/// Upcoming sorts by NextRun; Templates and Recently sort by Type, then Name; all ascending
		/// and without grouping. Any other ActivityType leaves the sort empty and SortSet
		/// unchanged.
		/// </summary>
		private void SetColumnSort(bool resetSort)
		{
			if (this.InvokeRequired)
			{
				Invoke(new SingleArgumentDelegate<bool>(SetColumnSort),new object[]{resetSort});
				return;
			}
			
			this.SuspendLayout();
			
			this.gridDisplayActivity.DisplayLayout.Bands[0].Columns[UpcomingActivityView.NextRunString].Hidden =
			!this.Presenter.ActivityType.Equals(ActivityTypes.Upcoming);
			
			if (resetSort)
			{
				//clear list
				this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
				
				switch (this.Presenter.ActivityType)
				{
					case ActivityTypes.Upcoming:																			//    NEXTRUN
						this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(UpcomingActivityView.NextRunString,
						                                                                  false,
						                                                                  false);
						SortSet = true;
						break;
					case ActivityTypes.Templates:																			//    TYPE,NAME
						this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(UpcomingActivityView.TypeString,
						                                                                  false,
						                                                                  false);
						this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(UpcomingActivityView.NameString,
						                                                                  false,
						                                                                  false);
						SortSet = true;
						break;
					case ActivityTypes.Recently:																			//    TYPE,NAME	
						this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(UpcomingActivityView.TypeString,
						                                                                  false,
						                                                                  false);
						this.gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(UpcomingActivityView.NameString,
						                                                                  false,
						                                                                  false);
						SortSet = true;
						break;
				}
			}
			
			this.ResumeLayout();
		}
		
		/// <summary>
		/// Collapses the detail group box, always on the UI thread.
		/// </summary>
		public override void HideDetail()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EmptyDelegate(HideDetail));
				return;
			}
			
			this.ultraExpGrpBoxJobInfo.Expanded = false;
		}
		
		/// <summary>
		/// Expands the detail group box, always on the UI thread.
		/// </summary>
		public override void ShowDetail()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EmptyDelegate(ShowDetail));
				return;
			}
			
			this.ultraExpGrpBoxJobInfo.Expanded = true;
		}
		
		/// <summary>
		/// Reports whether the detail group box is currently expanded.
		/// </summary>
		public override bool IsDetailShown
		{
			get
			{
				return this.ultraExpGrpBoxJobInfo.Expanded;
			}
		}
		
		/// <summary>
		/// Gives callers the detail panel so they can fill or clear it directly.
		/// </summary>
		public JobSummaryView JobSummaryView
		{
			get
			{
				return this.jobSummaryView;
			}
		}
		/// <summary>
		/// The returned delegate sorts the presenter's JobTemplateData by column name.
		/// SortIndicator.Descending becomes descending, and every other indicator, None included,
		/// becomes ascending. The presenter is read each time the delegate runs, not when it is
		/// created.
		/// </summary>
		public DoubleArgumentDelegate<string,SortIndicator> GetSortMethod()
		{
			return delegate(string columnName, SortIndicator direction)
			{
				((UpcomingActivityPresenter)this.Presenter).JobTemplateData.Sort(columnName, direction == SortIndicator.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
			};
		}

		/// <summary>
		/// Exposes the bound grid as a plain UltraGrid.
		/// </summary>
		public Infragistics.Win.UltraWinGrid.UltraGrid Grid
		{
			get
			{
				return this.gridDisplayActivity;
			}
		}

		/// <summary>
		/// Components created with this.components, such as the grid, panels and binding source,
		/// are disposed with the container.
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
		/// Builds the layout. The grid band declares nine columns, with NextRun sorted ascending.
		/// The list tab holds the grid; the calendar tab holds a 30-pixel toolbar row above the
		/// three stacked calendars. Below a splitter with MinSize 200, the detail box is docked to
		/// the bottom. Several values set here are overwritten later by InitializeView and the Load
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("UpcomingTemplateListItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Type");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Source");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Destination");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Enabled");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HiddenNextRun");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextRun", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TemplateTasks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TemplateId");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpcomingActivityView));
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.gridDisplayActivity = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
			this.UpcomingActivityListingItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.panel2 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.ultraMonthViewSingle1 = new Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle();
			this.ultraWeekView1 = new Infragistics.Win.UltraWinSchedule.UltraWeekView();
			this.ultraDayView1 = new Infragistics.Win.UltraWinSchedule.UltraDayView();
			this.panelBase = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.panelMid = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.ultraExpGrpBoxJobInfo = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.jobSummaryView = new Zalvitec.ixleVan.Client.Common.UserControls.JobSummaryView();
			this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDisplayActivity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.UpcomingActivityListingItemBindingSource)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraMonthViewSingle1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraWeekView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDayView1)).BeginInit();
			this.panelBase.SuspendLayout();
			this.panelMid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpGrpBoxJobInfo)).BeginInit();
			this.ultraExpGrpBoxJobInfo.SuspendLayout();
			this.ultraExpandableGroupBoxPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.gridDisplayActivity);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(537, 312);
			// 
			// gridDisplayActivity
			// 
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.Color.Silver;
			this.gridDisplayActivity.DisplayLayout.Appearance = appearance1;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Width = 100;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 50;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Width = 150;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Width = 150;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn5.Width = 50;
			ultraGridColumn6.Header.VisiblePosition = 5;
			ultraGridColumn6.Hidden = true;
			ultraGridColumn7.Header.Caption = "Next Run";
			ultraGridColumn7.Header.VisiblePosition = 6;
			ultraGridColumn7.Width = 100;
			ultraGridColumn8.Header.VisiblePosition = 7;
			ultraGridColumn8.Hidden = true;
			ultraGridColumn9.Header.VisiblePosition = 8;
			ultraGridColumn9.Hidden = true;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2,
			ultraGridColumn3,
			ultraGridColumn4,
			ultraGridColumn5,
			ultraGridColumn6,
			ultraGridColumn7,
			ultraGridColumn8,
			ultraGridColumn9});
			appearance2.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance2.ForeColor = System.Drawing.Color.White;
			appearance3.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance3.ForeColor = System.Drawing.Color.White;
			this.gridDisplayActivity.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridDisplayActivity.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.gridDisplayActivity.DisplayLayout.GroupByBox.Hidden = true;
			this.gridDisplayActivity.DisplayLayout.MaxColScrollRegions = 1;
			this.gridDisplayActivity.DisplayLayout.MaxRowScrollRegions = 1;
			this.gridDisplayActivity.DisplayLayout.NewBandLoadStyle = Infragistics.Win.UltraWinGrid.NewBandLoadStyle.Hide;
			this.gridDisplayActivity.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.gridDisplayActivity.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			this.gridDisplayActivity.DisplayLayout.Override.CardAreaAppearance = appearance5;
			appearance6.BorderColor = System.Drawing.Color.Silver;
			appearance6.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.gridDisplayActivity.DisplayLayout.Override.CellAppearance = appearance6;
			this.gridDisplayActivity.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.gridDisplayActivity.DisplayLayout.Override.CellPadding = 0;
			appearance7.TextHAlignAsString = "Left";
			this.gridDisplayActivity.DisplayLayout.Override.HeaderAppearance = appearance7;
			this.gridDisplayActivity.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gridDisplayActivity.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance4.BackColor = System.Drawing.Color.WhiteSmoke;
			this.gridDisplayActivity.DisplayLayout.Override.RowAlternateAppearance = appearance4;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			this.gridDisplayActivity.DisplayLayout.Override.RowAppearance = appearance8;
			this.gridDisplayActivity.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance9.BackColor = System.Drawing.Color.Silver;
			this.gridDisplayActivity.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
			this.gridDisplayActivity.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.gridDisplayActivity.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gridDisplayActivity.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.gridDisplayActivity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridDisplayActivity.Location = new System.Drawing.Point(0, 0);
			this.gridDisplayActivity.Name = "gridDisplayActivity";
			this.gridDisplayActivity.Size = new System.Drawing.Size(537, 312);
			this.gridDisplayActivity.SuppressHeaderContextMenu = true;
			this.gridDisplayActivity.TabIndex = 0;
			this.gridDisplayActivity.Text = "Job Listing";
			this.gridDisplayActivity.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.gridDisplayActivity_BeforeSelectChange);
			// 
			// UpcomingActivityListingItemBindingSource
			// 
			this.UpcomingActivityListingItemBindingSource.AllowNew = false;
			this.UpcomingActivityListingItemBindingSource.DataSource = typeof(Zalvitec.ixleVan.Client.MyJobsModule.UIItems.UpcomingTemplateListItem);
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.tableLayoutPanel1);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(537, 312);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(537, 312);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.toolStrip1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.MinimumSize = new System.Drawing.Size(531, 20);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(531, 24);
			this.panel1.TabIndex = 4;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton1,
			this.toolStripButton2,
			this.toolStripButton3});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
			this.toolStrip1.Size = new System.Drawing.Size(531, 24);
			this.toolStrip1.Stretch = true;
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(41, 21);
			this.toolStripButton1.Text = "Month";
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripMonthButton_Click);
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(40, 21);
			this.toolStripButton2.Text = "Week";
			this.toolStripButton2.Click += new System.EventHandler(this.toolStripWeekButton_Click);
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(30, 21);
			this.toolStripButton3.Text = "Day";
			this.toolStripButton3.Click += new System.EventHandler(this.toolStripDayButton_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.ultraMonthViewSingle1);
			this.panel2.Controls.Add(this.ultraWeekView1);
			this.panel2.Controls.Add(this.ultraDayView1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 30);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(537, 284);
			this.panel2.TabIndex = 5;
			// 
			// ultraMonthViewSingle1
			// 
			this.ultraMonthViewSingle1.AutoAppointmentDialog = false;
			this.ultraMonthViewSingle1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraMonthViewSingle1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ultraMonthViewSingle1.Location = new System.Drawing.Point(0, 0);
			this.ultraMonthViewSingle1.Name = "ultraMonthViewSingle1";
			this.ultraMonthViewSingle1.OwnerDisplayStyle = Infragistics.Win.UltraWinSchedule.OwnerDisplayStyle.Separate;
			this.ultraMonthViewSingle1.Size = new System.Drawing.Size(537, 284);
			this.ultraMonthViewSingle1.TabIndex = 0;
			this.ultraMonthViewSingle1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.ultraMonthViewSingle1.WeekendDisplayStyle = Infragistics.Win.UltraWinSchedule.WeekendDisplayStyleEnum.Compressed;
			this.ultraMonthViewSingle1.Click += new System.EventHandler(this.ultraMonthViewSingle1_Click);
			// 
			// ultraWeekView1
			// 
			this.ultraWeekView1.ActivityDisplayStyle = Infragistics.Win.UltraWinSchedule.ActivityDisplayStyleEnum.Appointments;
			this.ultraWeekView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraWeekView1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ultraWeekView1.Location = new System.Drawing.Point(0, 0);
			this.ultraWeekView1.Name = "ultraWeekView1";
			this.ultraWeekView1.Size = new System.Drawing.Size(537, 284);
			this.ultraWeekView1.TabIndex = 2;
			this.ultraWeekView1.Click += new System.EventHandler(this.ultraWeekView1_Click);
			// 
			// ultraDayView1
			// 
			this.ultraDayView1.AutoAppointmentDialog = false;
			this.ultraDayView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraDayView1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ultraDayView1.Location = new System.Drawing.Point(0, 0);
			this.ultraDayView1.Name = "ultraDayView1";
			appearance10.BackColor = System.Drawing.SystemColors.ActiveCaption;
			appearance10.ForeColor = System.Drawing.Color.White;
			this.ultraDayView1.SelectedTimeSlotAppearance = appearance10;
			this.ultraDayView1.Size = new System.Drawing.Size(537, 284);
			this.ultraDayView1.TabIndex = 3;
			this.ultraDayView1.Text = "ultraDayView1";
			this.ultraDayView1.TimeSlotDescriptorLabelStyle = Infragistics.Win.UltraWinSchedule.TimeSlotDescriptorLabelStyle.Normal;
			this.ultraDayView1.TimeSlotInterval = Infragistics.Win.UltraWinSchedule.TimeSlotInterval.ThirtyMinutes;
			this.ultraDayView1.Click += new System.EventHandler(this.ultraDayView1_Click);
			// 
			// panelBase
			// 
			this.panelBase.Controls.Add(this.panelMid);
			this.panelBase.Controls.Add(this.splitter1);
			this.panelBase.Controls.Add(this.ultraExpGrpBoxJobInfo);
			this.panelBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBase.Location = new System.Drawing.Point(0, 0);
			this.panelBase.Name = "panelBase";
			this.panelBase.Size = new System.Drawing.Size(539, 547);
			this.panelBase.TabIndex = 0;
			// 
			// panelMid
			// 
			this.panelMid.Controls.Add(this.ultraTabControl1);
			this.panelMid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMid.Location = new System.Drawing.Point(0, 0);
			this.panelMid.Name = "panelMid";
			this.panelMid.Size = new System.Drawing.Size(539, 333);
			this.panelMid.TabIndex = 3;
			// 
			// ultraTabControl1
			// 
			appearance11.BackColor = System.Drawing.Color.AliceBlue;
			this.ultraTabControl1.Appearance = appearance11;
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			appearance12.FontData.BoldAsString = "True";
			this.ultraTabControl1.SelectedTabAppearance = appearance12;
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.ShowButtonSeparators = true;
			this.ultraTabControl1.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			this.ultraTabControl1.Size = new System.Drawing.Size(539, 333);
			this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
			this.ultraTabControl1.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
			this.ultraTabControl1.TabIndex = 1;
			this.ultraTabControl1.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowFixed;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "List View";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "Calendar View";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
			ultraTab1,
			ultraTab2});
			this.ultraTabControl1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.ultraTabControl1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.ultraTabControl1.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
			this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(537, 312);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 333);
			this.splitter1.MinSize = 200;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(539, 5);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// ultraExpGrpBoxJobInfo
			// 
			this.ultraExpGrpBoxJobInfo.Controls.Add(this.ultraExpandableGroupBoxPanel1);
			this.ultraExpGrpBoxJobInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ultraExpGrpBoxJobInfo.ExpandedSize = new System.Drawing.Size(539, 209);
			this.ultraExpGrpBoxJobInfo.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.Near;
			this.ultraExpGrpBoxJobInfo.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
			this.ultraExpGrpBoxJobInfo.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
			this.ultraExpGrpBoxJobInfo.Location = new System.Drawing.Point(0, 338);
			this.ultraExpGrpBoxJobInfo.Name = "ultraExpGrpBoxJobInfo";
			this.ultraExpGrpBoxJobInfo.Size = new System.Drawing.Size(539, 209);
			this.ultraExpGrpBoxJobInfo.TabIndex = 1;
			this.ultraExpGrpBoxJobInfo.Text = "Job Template Detail";
			this.ultraExpGrpBoxJobInfo.VerticalTextOrientation = Infragistics.Win.Misc.GroupBoxVerticalTextOrientation.Horizontal;
			this.ultraExpGrpBoxJobInfo.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.jobSummaryView);
			this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 20);
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(535, 187);
			this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
			// 
			// jobSummaryView
			// 
			this.jobSummaryView.AccessibleDescription = "Please examine this job's settings below and confirm your selections before clicking finish.";
			this.jobSummaryView.AccessibleName = "Summary";
			this.jobSummaryView.BandWidth = 175;
			this.jobSummaryView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.jobSummaryView.Location = new System.Drawing.Point(0, 0);
			this.jobSummaryView.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.jobSummaryView.Name = "jobSummaryView";
			this.jobSummaryView.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.jobSummaryView.RunNow = false;
			this.jobSummaryView.Size = new System.Drawing.Size(535, 187);
			this.jobSummaryView.TabIndex = 1;
			this.jobSummaryView.VirtualMachines = null;
			// 
			// UpcomingActivityView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelBase);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Load += new System.EventHandler(this.UpcomingActivityView_Load);
			this.Name = "UpcomingActivityView";
			this.Size = new System.Drawing.Size(547, 555);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDisplayActivity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.UpcomingActivityListingItemBindingSource)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraMonthViewSingle1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraWeekView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDayView1)).EndInit();
			this.panelBase.ResumeLayout(false);
			this.panelMid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraExpGrpBoxJobInfo)).EndInit();
			this.ultraExpGrpBoxJobInfo.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
