/*
 * Wizard page view holding source and target picker rows: SetData loads both lists, and each
 * side's selection can be read back as whole rows or as names.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    public interface IVAPicker : IWizardPageView
    {
        void SetData(List<VASourcePickerRow> vaSourcePickerRows, List<VATargetPickerRow> vaTargetPickerRows);
        List<string> GetSelectedSourceVANames();
        List<string> GetSelectedTargetVANames();
        List<VASourcePickerRow> GetSelectedSourceVAs();
        List<VATargetPickerRow> GetSelectedTargetVAs();
    }
}
