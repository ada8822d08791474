/*
 * Defines the rows shown by the wizard's VM and virtual appliance pickers. Each row pairs a
 * settable Selected flag with names fixed at construction and exposed read-only. A VM row carries
 * a name and an address, while source and target appliance rows carry one name each. None of the
 * constructors checks its arguments, so null names are stored as given.
 */
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items
{
    /// <summary>
    /// Only Selected can change after construction; VMName and Address keep the constructor values.
    /// </summary>
    public class VMPickerRow
    {
        #region private fields

        private string _VMName;
        private string _Address;
        #endregion

        #region constructors
        public VMPickerRow(bool selected, string VMName, string Address)
        {
            Selected = selected;
            _VMName = VMName;
            _Address = Address;
        }
        #endregion

        #region public properties

        public bool Selected                        {get; set;}
        public string VMName                        { get { return _VMName; } }
        public string Address                       {get { return _Address;} }
        #endregion
    }

    /// <summary>
    /// The constructor's VAName argument surfaces as SourceVirtualApplianceName.
    /// </summary>
    public class VASourcePickerRow
    {
       #region private fields

        private string _VAName;
        #endregion

        #region constructors
        public VASourcePickerRow(bool selected, string VAName)
        {
            Selected = selected;
            _VAName = VAName;
        }
        #endregion

        #region public properties

        public bool Selected { get; set; }
        public string SourceVirtualApplianceName { get { return _VAName; } }
        #endregion
    }

    /// <summary>
    /// Same shape as the source row, but the name surfaces as TargetVirtualApplianceName.
    /// </summary>
    public class VATargetPickerRow
    {
      #region private fields

        private string _TargetVAName;
        #endregion

        #region constructors
        public VATargetPickerRow(bool selected, string TargetVAName)
        {
            Selected = selected;
            _TargetVAName = TargetVAName;
        }
        #endregion

        #region public properties

        public bool Selected { get; set; }
        public string TargetVirtualApplianceName { get { return _TargetVAName; } }
        #endregion
    }
}
