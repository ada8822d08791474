/*
 * Shows the address book as a single-band editable grid and lets the user tick entries in an extra
 * "Selected" check-box column. The injected presenter owns the BindingList the grid is bound to,
 * so SetData and GetData work on that shared list, not a copy. Initialize must run before Load,
 * because the Load handler asks the presenter to initialize the view. GetSelected and the two
 * SetSelected overloads read and write the tick state row by row, matching entries by their Name
 * and Email cell values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Client.Common.Exceptions;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    [SmartPart]
    public partial class AddressBookSelectView : UserControl, IAddressBookView
    {
        private AddressBookPresenter _presenter;
        /// <summary>
        /// Installed as the grid's creation filter in the constructor; UpdateHeaderCheckbox resets
        /// the header Tag of the SELECTED column to unchecked.
        /// </summary>
        private readonly CreationFilter_CheckBoxOnHeader _creationFilter_CheckBoxOnHeader = new CreationFilter_CheckBoxOnHeader();

        public AddressBookSelectView()
        {
            InitializeComponent();
            gridAddressBook.CreationFilter = _creationFilter_CheckBoxOnHeader;
        }

        [CreateNew]
        public AddressBookPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                // Setting the presenter also links it back to this view, so the presenter can call
                // the view's methods.
                _presenter = value;
                _presenter.View = this;
            }
        }

        [InjectionMethod]
        public void Initialize()
        {
            // Subscribed before DataSource is set, so the unbound "Selected" column is inserted
            // when the grid first builds its layout for the bound list.
            gridAddressBook.InitializeLayout += gridAddressBook_InitializeLayout;

            gridAddressBook.DataSource = _presenter.AddressBook;
            gridAddressBook.HideColumnInBand("ChangeState", 0);
            gridAddressBook.HideColumnInBand("ID", 0);
            gridAddressBook.HideColumnInBand("IsPersisted", 0);
            gridAddressBook.HideColumnInBand("IsActive", 0);
            gridAddressBook.HideColumnInBand("IsDirty", 0);

            gridAddressBook.DisplayLayout.Bands[0].Override.AllowRowFiltering = DefaultableBoolean.False;
            gridAddressBook.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.EditAndSelectText;
            gridAddressBook.DisplayLayout.Bands[0].Columns["SELECTED"].CellClickAction = CellClickAction.Edit;

            gridAddressBook.SuppressHeaderContextMenu = true;
            for(int i = 0; i < gridAddressBook.Rows.Band.Columns.Count; i++)
            {
                if (!string.IsNullOrEmpty(gridAddressBook.Rows.Band.Columns[i].Header.Caption))
                {
                    // The current caption is used as the resource key, and the localized string
                    // replaces it.
                    gridAddressBook.Rows.Band.Columns[i].Header.Caption = ixleVanCommonStrings.ResourceManager.GetString(gridAddressBook.Rows.Band.Columns[i].Header.Caption, ixleVanCommonStrings.Culture);
                }
            }
        }

        public BindingList<ConfigOptionsAddressBookDTO> GetSelected()
        {
            // With no rows this returns null, not an empty list; with rows but nothing ticked it
            // returns an empty list.
            if (gridAddressBook.Rows.Count > 0)
            {
                BindingList<ConfigOptionsAddressBookDTO> selected = new BindingList<ConfigOptionsAddressBookDTO>();

                foreach (UltraGridRow row in gridAddressBook.Rows)
                {
                    // The is-bool test skips cells whose value is not a bool, such as a check box
                    // that was never set.
                    if (row.Cells["Selected"].Value is bool && (bool)row.Cells["Selected"].Value)
                    {
                        // New DTOs are built from the Name and Email cells; the bound objects
                        // themselves are not returned.
                        selected.Add(new ConfigOptionsAddressBookDTO((string)row.Cells["Name"].Value,
                                                                     (string)row.Cells["Email"].Value));
                    }
                }

                return selected;
            }

            return null;
        }

        public void SetSelected(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOS)
        {
            // Only sets ticks and never clears them, so rows already ticked stay ticked. The list
            // must not be null. Each row is compared with every entry.
            foreach (UltraGridRow row in gridAddressBook.Rows)
            {
                foreach (ConfigOptionsAddressBookDTO entry in addressBookDTOS)
                {
                    // A row is ticked only when both Name and Email match exactly, using
                    // case-sensitive ordinal string equality.
                    if ((string)row.Cells["Name"].Value == entry.Name &&
                        (string)row.Cells["Email"].Value == entry.Email)
                    {
                        row.Cells["Selected"].Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Like the DTO overload, but matches on Email alone. For example, two rows with the same
        /// email are both ticked.
        /// </summary>
        public void SetSelected(List<string> emailList)
        {
            foreach (UltraGridRow row in gridAddressBook.Rows)
            {
                foreach (string email in emailList)
                {
                    if ((string)row.Cells["Email"].Value == email)
                    {
                        row.Cells["Selected"].Value = true;
                    }
                }
            }
        }

        public void SelectOnly(bool enable)
        {
            // When true, every column except "Selected" is disabled, so only the check box can be
            // changed. When false, every column, including "Selected", is set back to AllowEdit.
            if (enable)
            {
                foreach (UltraGridColumn column in gridAddressBook.DisplayLayout.Bands[0].Columns)
                {
                    if (column.Key != "Selected")
                    {
                        column.CellActivation = Activation.Disabled;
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

        public void SetData(BindingList<ConfigOptionsAddressBookDTO> addressBookDTOs)
        {
            // Refills the presenter's list in place, so the grid bound to that same list shows the
            // change. A null argument leaves the list empty.
            _presenter.AddressBook.Clear();
            if (addressBookDTOs != null)
            {
                foreach (ConfigOptionsAddressBookDTO configOptionsAddressBookDTO in addressBookDTOs)
                {
                    _presenter.AddressBook.Add(configOptionsAddressBookDTO);
                }
            }
        }

        public BindingList<ConfigOptionsAddressBookDTO> GetData()
        {
            // Returns the live bound list, so edits made by the caller reach the grid.
            return _presenter.AddressBook;
        }

        public void UpdateHeaderCheckbox()
        {
            gridAddressBook.DisplayLayout.Bands[0].Columns["SELECTED"].Header.Tag = CheckState.Unchecked;
            gridAddressBook.DisplayLayout.Bands[0].Columns["SELECTED"].Header.Caption = ixleVanCommonStrings.Selected;
        }

        private void gridAddressBook_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Inserts an unbound bool column at position 0, so the check boxes appear as the first
            // column.
            UltraGridColumn selected = e.Layout.Bands[0].Columns.Insert(0, "Selected");
            selected.DataType = typeof (bool);
        }

        private void AddressBookView_Load(object sender, EventArgs e)
        {
            _presenter.InitializeView();
        }
    }
}
