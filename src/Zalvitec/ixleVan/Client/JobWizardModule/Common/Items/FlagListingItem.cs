/*
 * Wraps one flag value as a checkable, editable row in a list. Its display name and description
 * come from ReadableDescriptionAttribute on the value, which is cast to System.Enum.
 */
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Items
{
    public class FlagListingItem<T> : IListingItem
    {
        public T FlagType { get; set; }
        public bool IsChecked { get; set; }
        public bool AllowEdit { get; set; }

        public string FriendlyName
        {
            // When T is not an enum type, the `as` cast yields null, and null is what gets passed
            // on.
            get { return ReadableDescriptionAttribute.GetFriendlyName(FlagType as System.Enum); }
        }

        public string Description
        {
            get { return ReadableDescriptionAttribute.GetDescription(FlagType as System.Enum); }
        }

        public FlagListingItem(T flagType, bool isChecked)
        {
            FlagType = flagType;
            IsChecked = isChecked;
            // New items start editable, and callers must clear AllowEdit to lock a row.
            AllowEdit = true;
        }
    }
}
