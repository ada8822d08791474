/*
 * Wizard page view that returns the column names the user selected.
 */
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    public interface IColumnPicker : IWizardPageView
    {
        List<string> GetSelectedColumns();
    }
}
