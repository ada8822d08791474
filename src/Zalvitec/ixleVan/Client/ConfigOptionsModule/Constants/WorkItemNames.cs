/*
 * Name under which the address book work item is identified.
 */
#region Using


#endregion

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
    public class WorkItemNames
    {
        public const string ADDRESS_BOOK_WORKITEM = "AddressBookWorkItem";
    }
}
