/*
 * Holds the string key naming the address-book work item.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants
{
    public class WorkItemNames
    {
        public static readonly string WORKITEM_ID_ADDRESS_BOOK = "JobWizardAddressBook";
    }
}
