/*
 * Contract a presenter uses to drive the license host view: fill it from a DataTable, show or hide
 * a wait panel, refresh the feature summary, switch to a wizard layout and resize columns.
 */
using System;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.Windows.Forms.Interfaces;
using System.Data;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Licensing;

namespace Zalvitec.ixleVan.Client.LicensingModule.Interfaces
{
    public interface ILicenseHostView : IBaseView
    {
        void Populate(DataTable dataTable);

        void ShowWaitPanel();

        void HideWaitPanel();

        void UpdateLicenseSummary(List<LicenseFeature> licenseFeatures);

        Boolean IsVisible();

        void LayoutForWizard();

        void ResizeColumns();
    }
}
