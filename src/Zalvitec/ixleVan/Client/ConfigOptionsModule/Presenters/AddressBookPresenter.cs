/*
 * Presents the address book settings. It loads entries through the work item controller, keeps a
 * cloned snapshot of them, and later compares the bound AddressBook list against that snapshot by
 * ID to decide what to insert, update and remove. InitializeView must run before saving, because
 * every diff method returns null while the snapshot is unset, and the save then does nothing.
 * Validation helpers report duplicate emails, blank new rows and malformed addresses. The
 * SaveConfigOptionsData broker event triggers the save on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters
{
    public class AddressBookPresenter : PresenterBase
    {
        #region Class Fields

        private AddressBookWorkItemController _controller;
        private IAddressBookView _view;
        /// <summary>
        /// Baseline from the last load. It stays null until InitializeView runs, which disables all
        /// three diffs.
        /// </summary>
        private BindingList<ConfigOptionsAddressBookDTO> AddressBookFromDB;

        #endregion

        #region Constructors

        [InjectionConstructor]
        public AddressBookPresenter([ServiceDependency] ControlledWorkItem<AddressBookWorkItemController> workItem)
        {
            _controller = workItem.Controller;
            // This bound list, not the snapshot, is what the diffs and validation treat as the
            // current entries. The flags let a bound grid add, edit and delete rows.
            AddressBook = new BindingList<ConfigOptionsAddressBookDTO> { AllowNew = true, AllowEdit = true, AllowRemove = true };
        }

        #endregion

        #region Presenter state management

        public AddressBookWorkItemController Controller { get; set; }

        public IAddressBookView View
        {
            set { _view = value; }
        }
        #endregion

        #region Class properties
        public BindingList<ConfigOptionsAddressBookDTO> AddressBook { get; private set; }

        #endregion

        #region Presenter Event Handlers

        public void InitializeView()
        {
            var ccData = _controller.GetAddressBookData();
            // The snapshot holds Clone() results rather than the loaded objects. It serves as the
            // baseline that the diff methods compare against.
            AddressBookFromDB = CloneAddressBook(ccData);
            _view.SetData(ccData);
            _view.UpdateHeaderCheckbox();
        }

        /// <summary>
        /// Sends three batches in order: inserts, then updates, then removals, skipping each one
        /// when it is null or empty. Example: snapshot IDs {1,2} and current IDs {1,3} with row 1
        /// renamed give insert {3}, update {1} and remove {2}.
        /// </summary>
        public void SaveAddressBook()
        {
            var dtos = GetNewDTOs();
            if (dtos != null && dtos.Count > 0)
            {
                _controller.SaveAddressBookData(dtos);
            }

            dtos = GetUpdatedDTOs();
            if (dtos != null && dtos.Count > 0)
            {
                _controller.UpdateAddressBookData(dtos);
            }

            dtos = GetDeletedDTOs();
            if (dtos != null && dtos.Count > 0)
            {
                _controller.RemoveAddressBookData(dtos);
            }
        }

        public bool AddressBookHasDuplicateItems()
        {
            // The Email string is the grouping key, so the match is case-sensitive, and two rows
            // with a null Email also count as duplicates.
            var duplicateEmails = (from i in AddressBook
                                   group i by i.Email into g
                                   where g.Count() > 1
                                   select g.Key);

            return duplicateEmails.Any();
        }

        /// <summary>
        /// Only rows not yet in the snapshot are checked. A row counts as empty when both Name and
        /// Email are null or empty, and the method returns false when nothing has been loaded.
        /// </summary>
        public bool AddressBookHasEmptyItems()
        {
            var dtos = GetNewDTOs();
            if (dtos == null)
                return false;
            foreach (var dto in dtos)
            {
                if (string.IsNullOrEmpty(dto.Name) && string.IsNullOrEmpty(dto.Email))
                    return true;
            }
            return false;
        }
        
        #endregion

        #region Private methods

        private BindingList<ConfigOptionsAddressBookDTO> CloneAddressBook(BindingList<ConfigOptionsAddressBookDTO> dtos)
        {
            if (dtos == null)
                return null;

            var cloned = new BindingList<ConfigOptionsAddressBookDTO>();
            foreach (var dto in dtos)
            {
                // Items whose Clone() result is not a ConfigOptionsAddressBookDTO are dropped
                // without notice.
                var clonedDTO = dto.Clone() as ConfigOptionsAddressBookDTO;
                if (clonedDTO != null)
                    cloned.Add(clonedDTO);
            }
            return cloned;
        }

        private BindingList<ConfigOptionsAddressBookDTO> GetNewDTOs()
        {
            if (AddressBookFromDB == null)
                return null;

            // Current rows whose ID appears in the snapshot; every other current row is treated as
            // new.
            var joinedDTOs = (from dto1 in AddressBook
                              join dto2 in AddressBookFromDB on dto1.ID equals dto2.ID
                              select dto1);

            var newDTOs = (from dto in AddressBook
                           where !joinedDTOs.Contains(dto)
                           select dto);

            var result = new BindingList<ConfigOptionsAddressBookDTO>();
            foreach (var r in newDTOs)
            {
                result.Add(r);
            }

            return result;
        }

        private BindingList<ConfigOptionsAddressBookDTO> GetUpdatedDTOs()
        {
            if (AddressBookFromDB == null)
                return null;

            var joinedDTOs = (from dto1 in AddressBook
                              join dto2 in AddressBookFromDB on dto1.ID equals dto2.ID
                              select new { dto1, dto2 });

            // Only Name and Email are compared, so rows matched by ID with both fields unchanged
            // are not sent.
            var updatedDTOs = (from b in joinedDTOs
                               where (b.dto1.Name != b.dto2.Name || b.dto1.Email != b.dto2.Email)
                               select b.dto1);

            var result = new BindingList<ConfigOptionsAddressBookDTO>();
            foreach (var r in updatedDTOs)
            {
                result.Add(r);
            }

            return result;
        }

        private BindingList<ConfigOptionsAddressBookDTO> GetDeletedDTOs()
        {
            if (AddressBookFromDB == null)
                return null;

            // Mirror of GetNewDTOs: snapshot rows whose ID no longer appears in the current list
            // are reported as deleted.
            var joinedDTOs = (from dto1 in AddressBookFromDB
                              join dto2 in AddressBook on dto1.ID equals dto2.ID
                              select dto1);

            var deletedDTOs = (from dto in AddressBookFromDB
                               where !joinedDTOs.Contains(dto)
                               select dto);

            var result = new BindingList<ConfigOptionsAddressBookDTO>();
            foreach (var r in deletedDTOs)
            {
                result.Add(r);
            }

            return result;
        }
        #endregion
        #region EventSubscriptions
        [EventSubscription("SaveConfigOptionsData", ThreadOption.UserInterface)]
        public void SaveConfigDataHandler(object sender, EventArgs e)
        {
            SaveAddressBook();
        }
        /// <summary>
        /// Returns a message for the first failing check, testing duplicates before address format,
        /// or null when the grid passes.
        /// </summary>
        public string EmailGridIsValid()
        {
            if (AddressBookHasDuplicateItems())
                return "The address book has duplicate items.";

            var invalidEmail = EmailMatchesRegex();
            if (invalidEmail != null)
                return "The address book has an invalid email address.";

            return null;
        }

        /// <summary>
        /// Returns the first non-null Email that fails the pattern, or null. Rows with a null Email
        /// are skipped.
        /// </summary>
        private string EmailMatchesRegex()
        {
            foreach (var item in AddressBook)
            {
                if (item.Email != null)
                {
                    var matchIsValid = Regex.IsMatch(item.Email.Trim(), @"^(?<userName>(?:(?:(?<!^)\.)?[a-zA-Z0-9_\+-])+)@(?<domain>(?:(?:(?<!@)\.)?[a-zA-Z0-9-])+\.(?:[a-zA-Z]{2,6}))$", RegexOptions.IgnoreCase);
                    if (!matchIsValid)
                        return item.Email;
                }
            }
            return null;
        }
        #endregion
    }
}
