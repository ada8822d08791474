/*
 * Contract for the email address manager view, which receives a BindingList of EmailAddressItem
 * through UpdateData.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Items;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces
{
    public interface IEmailAddressManagerView
    {
        void UpdateData(BindingList<EmailAddressItem> data);
    }
}
