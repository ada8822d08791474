/*
 * Wraps an address book DTO as a grid row. ID, Name and Email read through to the wrapped object
 * on every access. Selected is stored only on the wrapper. ColumnHeader attributes tie each shown
 * property to a column key constant.
 */
using System;

using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Facade.DTO;

using Infragistics.Win;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Items
{
    public class EmailAddressItem
    {
        public const string columnSelected = "Selected";
        public const string columnName = "Name";
        public const string columnEmailAddress = "EmailAddress";

        internal ConfigOptionsAddressBookDTO node { get; set; }

        /// <summary>
        /// The dto is not checked here. A null makes ID, Name and Email throw
        /// NullReferenceException when they are read.
        /// </summary>
        public EmailAddressItem(ConfigOptionsAddressBookDTO dto)
        {
            node = dto;
        }

        public Guid ID { get { return node.ID; } }

        [ColumnHeader(columnSelected, 1, 50)]
        public bool Selected { get; set; }

        [ColumnHeader(columnName, 2, 100, HAlign.Left)]
        public string Name { get { return node.Name; } }

        [ColumnHeader(columnEmailAddress, 3)]
        public string Email { get { return node.Email; } }
    }
}
