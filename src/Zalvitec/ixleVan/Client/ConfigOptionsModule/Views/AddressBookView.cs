/*
 * A Windows Forms smart part that shows an editable grid of address-book entries (name and e-mail)
 * bound to the presenter's AddressBook list. ObjectBuilder injects a new presenter through the
 * Presenter setter, which links the presenter back to this view. It then calls Initialize, which
 * binds the grid, hides bookkeeping columns and applies headers, and the Load event asks the
 * presenter to initialize the view. While the grid builds its layout, a bool "Selected" column is
 * inserted at position 0. GetSelected, both SetSelected overloads, the Remove button and
 * SelectOnly all work through that column. Grid validation asks the presenter for an error message
 * and cancels the focus change while one is returned.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.Windows.Forms;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Items;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Controls = Zalvitec.Windows.Forms.Controls;
using UserControl = Zalvitec.Windows.Forms.UserControl;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    [SmartPart]
    public class AddressBookView : UserControl, IAddressBookView
    {
        #region Class Fields

        /// <summary>
        /// Set only through the Presenter setter. Most members dereference it, so it must be
        /// assigned before Initialize, Load or any data call.
        /// </summary>
        private AddressBookPresenter _presenter;
        private IContainer components;
        private Zalvitec.Windows.Forms.Controls.Grid gridAddressBook;
        private Controls.Button buttonAdd;
        private Controls.Button buttonRemove;
        private Controls.Panel panelAddressBook;
        /// <summary>
        /// Holds the Add and Remove buttons and the error label. HideAddressBookHeader hides it and
        /// gives its space to the grid panel.
        /// </summary>
        public Controls.GroupBox groupBoxAddressBookHeader;
        private Controls.Label labelAddressBookError;
        private Controls.GroupBox groupBoxAddressBook;
        #endregion

        #region Constructor

        public AddressBookView()
        {
            // Must run first, because the following lines set text on controls it creates. The
            // localized strings replace the designer texts.
            InitializeComponent();

            buttonAdd.Text = ixleVanCommonStrings.Add;
            buttonRemove.Text = ixleVanCommonStrings.Remove;
            groupBoxAddressBook.Text = ixleVanCommonStrings.AddressBook;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter also assigns this view to the presenter's View, so a null value would throw
        /// there.
        /// </summary>
        [CreateNew]
        public AddressBookPresenter Presenter
        {
            get { return _presenter; }

            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The column names hidden here are matched by string in band 0. Header captions then come
        /// from the EmailAddressItem type.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            gridAddressBook.DataSource = _presenter.AddressBook;
            gridAddressBook.HideColumnInBand("ChangeState", 0);
            gridAddressBook.HideColumnInBand("ID", 0);
            gridAddressBook.HideColumnInBand("IsPersisted", 0);
            gridAddressBook.HideColumnInBand("IsActive", 0);
            gridAddressBook.HideColumnInBand("IsDirty", 0);
            gridAddressBook.SuppressHeaderContextMenu = true;
            {
                gridAddressBook.ApplyColumnHeaders(typeof(EmailAddressItem));
            }
        }

        /// <summary>
        /// This will return null when the grid has no rows, otherwise a collection with the selected entries
        /// </summary>
        /// <returns></returns>
        public BindingList<ConfigOptionsAddressBookDTO> GetSelected()
        {
            if (gridAddressBook.Rows.Count > 0)
            {
                BindingList<ConfigOptionsAddressBookDTO> selectedEmail = new BindingList<ConfigOptionsAddressBookDTO>();

                foreach (UltraGridRow row in gridAddressBook.Rows)
                {
                    // The "is bool" test skips rows whose Selected cell holds no bool, such as
                    // null, before the cast. With rows present but none ticked, the result is an
                    // empty list, not null.
                    if (row.Cells["Selected"].Value is bool && (bool)row.Cells["Selected"].Value)
                    {
                        selectedEmail.Add(new ConfigOptionsAddressBookDTO(
                                              (string)row.Cells["Name"].Value,
                                              (string)row.Cells["Email"].Value));
                    }
                }

                return selectedEmail;
            }
            return null;
        }

        /// <summary>
        /// A row is ticked only when both name and e-mail equal an entry, using ordinal string ==.
        /// Existing ticks are never cleared, so earlier selections remain.
        /// </summary>
        public void SetSelected(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOS)
        {
            foreach (UltraGridRow row in gridAddressBook.Rows)
            {
                foreach (ConfigOptionsAddressBookDTO addressBook in addressBookDTOS)
                {
                    if ((string) row.Cells["Name"].Value == addressBook.Name &&
                        (string) row.Cells["Email"].Value == addressBook.Email)
                        row.Cells["Selected"].Value = true;
                }
            }
        }

        /// <summary>
        /// Matches on e-mail alone, case-sensitively, and only adds ticks, never removes them.
        /// </summary>
        public void SetSelected(List<string> emailList)
        {
            foreach (UltraGridRow row in gridAddressBook.Rows)
            {
                foreach (string email in emailList)
                {
                    if ((string)row.Cells["Email"].Value == email)
                        row.Cells["Selected"].Value = true;
                }
            }
        }

        /// <summary>
        /// The Visible check means a second call changes nothing. Example: with a header height of
        /// 27, the panel moves from top 50 to 23 and grows from 286 to 313 high.
        /// </summary>
        public void HideAddressBookHeader()
        {
            if (groupBoxAddressBookHeader.Visible)
            {
                groupBoxAddressBookHeader.Visible = false;
                panelAddressBook.Top -= groupBoxAddressBookHeader.Height;
                panelAddressBook.Height += groupBoxAddressBookHeader.Height;
            }
        }

        /// <summary>
        /// When enabled, every band-0 column whose caption differs from the localized Selected text
        /// becomes read-only, leaving the tick column editable. When disabled, every column becomes
        /// editable.
        /// </summary>
        public void SelectOnly(bool enable)
        {
            if (enable)
            {
                foreach (UltraGridColumn column in gridAddressBook.DisplayLayout.Bands[0].Columns)
                {
                    if (column.Header.Caption != ixleVanCommonStrings.Selected)
                    {
                        column.CellActivation = Activation.NoEdit;
                    }
                }
            }
            else
            {
                foreach (UltraGridColumn column in gridAddressBook.DisplayLayout.Bands[0].Columns)
                {
                    column.CellActivation = Activation.AllowEdit;
                }
            }
        }

        public void DisableRowFilter()
        {
            gridAddressBook.DisplayLayout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
        }

        /// <summary>
        /// The presenter's list is cleared and refilled in place rather than replaced, so the grid
        /// stays bound to the same object. A null argument leaves the list empty.
        /// </summary>
        public void SetData(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            _presenter.AddressBook.Clear();
            if (addressBookDTOs != null)
            {
                foreach (ConfigOptionsAddressBookDTO columnDTO in addressBookDTOs)
                {
                    _presenter.AddressBook.Add(columnDTO);
                }
            }
        }

        /// <summary>
        /// Returns the presenter's live list, so changes made by the caller show in the grid.
        /// </summary>
        public BindingList<ConfigOptionsAddressBookDTO> GetData()
        {
            return _presenter.AddressBook;
        }

        #endregion

        #region Events Handlers

        /// <summary>
        /// A new row is appended only when the presenter reports no empty items, so blank rows do
        /// not pile up.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (!Presenter.AddressBookHasEmptyItems())
            {
                gridAddressBook.DisplayLayout.Bands[0].AddNew();
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Walks from the last row down, so deleting a row does not shift the indices still to
            // be visited. With rows 0 to 2 and rows 1 and 2 ticked, row 2 is deleted, then row 1.
            int rows = gridAddressBook.Rows.Count;
            for (int row = rows - 1; row >= 0; row--)
            {
                if (gridAddressBook.Rows[row].Cells["Selected"].Value is bool && (bool)gridAddressBook.Rows[row].Cells["Selected"].Value)
                {
                    object email = gridAddressBook.Rows[row].Cells["Email"].Value;

                    //remove immediately if cell contains no e-mail
                    if (email == null)
                    {
                        gridAddressBook.Rows[row].Delete();
                        continue;
                    }
                    else
                    {
                        // Asks for confirmation with the e-mail placed in the localized template.
                        // Button2 (No) is the default, so pressing Enter keeps the row.
                        String deleteString = String.Format(ixleVanCommonStrings.AreUSureToDelete, email);
                        DialogResult dlg = MessageBox.Show(
                            deleteString,
                            ixleVanCommonStrings.DeletingEmail,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2);

                        if (dlg == DialogResult.Yes) gridAddressBook.Rows[row].Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the grid builds its layout. It adds the bool Selected column at index 0 of
        /// band 0, which the selection methods read by key.
        /// </summary>
        private void gridAddressBook_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            UltraGridColumn column = e.Layout.Bands[0].Columns.Insert(0, "Selected");
            column.DataType = typeof (bool);
        }

        /// <summary>
        /// The presenter initializes the view only once the control is loading, after injection has
        /// completed.
        /// </summary>
        private void AddressBookView_Load(object sender, EventArgs e)
        {
            _presenter.InitializeView();
        }

        private void gridAddressBook_Validating(object sender, CancelEventArgs e)
        {
            // A null message means the grid is valid. The label is cleared and focus may leave.
            string message = _presenter.EmailGridIsValid();
            if (message == null)
            {
                labelAddressBookError.Text = string.Empty;
                e.Cancel = false;
            }
            else
            {
                // Shows the message in the red header label and cancels validation, keeping focus
                // in the grid until the presenter returns null.
                labelAddressBookError.Text = message;
                e.Cancel = true;
            }
        }

        #endregion

        #region Components

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the controls created in InitializeComponent, so disposing it
            // releases them along with this view.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.panelAddressBook = new Controls.Panel(this.components);
            this.gridAddressBook = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBoxAddressBookHeader = new Controls.GroupBox(this.components);
            this.labelAddressBookError = new Controls.Label(this.components);
            this.buttonRemove = new Controls.Button(this.components);
            this.buttonAdd = new Controls.Button(this.components);
            this.groupBoxAddressBook = new Controls.GroupBox(this.components);
            this.panelAddressBook.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAddressBook)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxAddressBookHeader)).BeginInit();
            this.groupBoxAddressBookHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxAddressBook)).BeginInit();
            this.groupBoxAddressBook.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAddressBook
            // 
            this.panelAddressBook.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panelAddressBook.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelAddressBook.Controls.Add(this.gridAddressBook);
            this.panelAddressBook.Location = new System.Drawing.Point(9, 50);
            this.panelAddressBook.Name = "panelAddressBook";
            this.panelAddressBook.Size = new System.Drawing.Size(506, 286);
            this.panelAddressBook.TabIndex = 6;
            // 
            // gridAddressBook
            // 
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.Color.Silver;
            this.gridAddressBook.DisplayLayout.Appearance = appearance3;
            this.gridAddressBook.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridAddressBook.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridAddressBook.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAddressBook.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridAddressBook.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.gridAddressBook.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridAddressBook.DisplayLayout.GroupByBox.Hidden = true;
            appearance52.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance52.BackColor2 = System.Drawing.SystemColors.Control;
            appearance52.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance52.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridAddressBook.DisplayLayout.GroupByBox.PromptAppearance = appearance52;
            this.gridAddressBook.DisplayLayout.MaxColScrollRegions = 1;
            this.gridAddressBook.DisplayLayout.MaxRowScrollRegions = 1;
            appearance53.BackColor = System.Drawing.SystemColors.Window;
            appearance53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridAddressBook.DisplayLayout.Override.ActiveCellAppearance = appearance53;
            appearance54.BackColor = System.Drawing.SystemColors.Highlight;
            appearance54.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridAddressBook.DisplayLayout.Override.ActiveRowAppearance = appearance54;
            this.gridAddressBook.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridAddressBook.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridAddressBook.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridAddressBook.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.gridAddressBook.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridAddressBook.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.gridAddressBook.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridAddressBook.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridAddressBook.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance55.BackColor = System.Drawing.SystemColors.Window;
            this.gridAddressBook.DisplayLayout.Override.CardAreaAppearance = appearance55;
            appearance59.BorderColor = System.Drawing.Color.Silver;
            appearance59.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridAddressBook.DisplayLayout.Override.CellAppearance = appearance59;
            this.gridAddressBook.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.gridAddressBook.DisplayLayout.Override.CellPadding = 0;
            this.gridAddressBook.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance60.BackColor = System.Drawing.SystemColors.Control;
            appearance60.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance60.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance60.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance60.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAddressBook.DisplayLayout.Override.GroupByRowAppearance = appearance60;
            appearance61.TextHAlignAsString = "Left";
            this.gridAddressBook.DisplayLayout.Override.HeaderAppearance = appearance61;
            this.gridAddressBook.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridAddressBook.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance62.BackColor = System.Drawing.SystemColors.Window;
            appearance62.BorderColor = System.Drawing.Color.Silver;
            this.gridAddressBook.DisplayLayout.Override.RowAppearance = appearance62;
            this.gridAddressBook.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.None;
            this.gridAddressBook.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridAddressBook.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Free;
            this.gridAddressBook.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance63.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridAddressBook.DisplayLayout.Override.TemplateAddRowAppearance = appearance63;
            this.gridAddressBook.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.gridAddressBook.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridAddressBook.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridAddressBook.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAddressBook.Location = new System.Drawing.Point(0, 0);
            this.gridAddressBook.Name = "gridAddressBook";
            this.gridAddressBook.ShowSearchRow = true;
            this.gridAddressBook.Size = new System.Drawing.Size(506, 286);
            this.gridAddressBook.TabIndex = 0;
            this.gridAddressBook.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(gridAddressBook_InitializeLayout);
            this.gridAddressBook.Validating += new System.ComponentModel.CancelEventHandler(gridAddressBook_Validating);
            // 
            // groupBoxAddressBookHeader
            // 
            this.groupBoxAddressBookHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAddressBookHeader.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.groupBoxAddressBookHeader.Controls.Add(this.labelAddressBookError);
            this.groupBoxAddressBookHeader.Controls.Add(this.buttonRemove);
            this.groupBoxAddressBookHeader.Controls.Add(this.buttonAdd);
            this.groupBoxAddressBookHeader.Location = new System.Drawing.Point(9, 19);
            this.groupBoxAddressBookHeader.Name = "groupBoxAddressBookHeader";
            this.groupBoxAddressBookHeader.Size = new System.Drawing.Size(506, 27);
            this.groupBoxAddressBookHeader.TabIndex = 5;
            // 
            // labelAddressBookError
            // 
            this.labelAddressBookError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance7.ForeColor = System.Drawing.Color.Red;
            appearance7.TextVAlignAsString = "Middle";
            this.labelAddressBookError.Appearance = appearance7;
            this.labelAddressBookError.Location = new System.Drawing.Point(176, 3);
            this.labelAddressBookError.Name = "labelAddressBookError";
            this.labelAddressBookError.Size = new System.Drawing.Size(326, 23);
            this.labelAddressBookError.TabIndex = 5;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(81, 2);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(0, 2);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // groupBoxAddressBook
            // 
            this.groupBoxAddressBook.Controls.Add(this.groupBoxAddressBookHeader);
            this.groupBoxAddressBook.Controls.Add(this.panelAddressBook);
            this.groupBoxAddressBook.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxAddressBook.Location = new System.Drawing.Point(0, 0);
            this.groupBoxAddressBook.Name = "groupBoxAddressBook";
            this.groupBoxAddressBook.Size = new System.Drawing.Size(525, 342);
            this.groupBoxAddressBook.TabIndex = 7;
            this.groupBoxAddressBook.Text = "Address Book";
            // 
            // AddressBookView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxAddressBook);
            this.Name = "AddressBookView";
            this.Size = new System.Drawing.Size(525, 342);
            this.Load += new System.EventHandler(this.AddressBookView_Load);
            this.panelAddressBook.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAddressBook)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxAddressBookHeader)).EndInit();
            this.groupBoxAddressBookHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxAddressBook)).EndInit();
            this.groupBoxAddressBook.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void UpdateHeaderCheckbox()
        {
        }
        #endregion
    }
}
