/*
 * Base presenter for the licensing views. It passes the work item on to GenericPresenterBase and
 * exposes an ILicensingProvider that the composite UI injects. The dependency is marked required,
 * so the injector must find a provider.
 */
#region Using Directives

using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

#endregion

namespace Zalvitec.ixleVan.Client.LicensingModule.Presenters
{
    public class LicensePresenterBase<TView> : GenericPresenterBase<TView> where TView : IBaseView
    {
        public LicensePresenterBase( WorkItem workitem )
            : base( workitem )
        {
        }

        [ServiceDependency( Required = true )]
        public ILicensingProvider LicensingService { get; set; }
    }
}
