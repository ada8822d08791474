/*
 * Wizard page view loaded with one list of VM rows, whose selection can be read back as rows or
 * names.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    public interface IVMPicker : IWizardPageView
    {
        List<string> GetSelectedVMNames();
        List<VMPickerRow> GetSelectedVMs();
        void SetData(List<VMPickerRow> vms);
        
    }
}
