using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Facade.Arguments;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.LicensingModule.Presenters
{
    /// <summary>
    /// Presenter class for the license verification view of the licensing module, serves as the 
    /// "controller-like" piece of the MVP pattern.
    /// </summary>
    public class LicenseVerificationPresenter : LicensePresenterBase<ILicenseVerificationView>
    {
        #region Properties

        public string SupplementalMessage
        {
            get;
            set;
        }

        #endregion
        #region Constructors

        /// <summary>
        /// LicenseVerificationPresenter constructor.  This is used to init the presenter.
        /// </summary>
        /// <param name="workItem"></param>
        [InjectionConstructor]
        public LicenseVerificationPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overrides the base presenter's <see cref="Initialize"/> method.
        /// <remarks>This method does most of the heavy lifting during the view's initialization.</remarks>
        /// </summary>
        public override void Initialize()
        {
            Zalvitec.Logging.Logger.Get().EnterMethod("LicenseVerificationPresenter::Initialize");
            // The finally block pairs LeaveMethod with EnterMethod even when a view call throws.
            try
            {
                Zalvitec.Logging.Logger.Get().WriteObject("View associated with this presenter", View, true);

                LicenseInfoViewInputArgs licenseInfoViewInputArgs = InputArgs as LicenseInfoViewInputArgs;
                // The message is only overwritten when a non-empty one arrives. When Initialize is
                // re-run by the license events, an earlier message is kept.
                if (licenseInfoViewInputArgs != null && !string.IsNullOrEmpty(licenseInfoViewInputArgs.InfoMessage))
                    SupplementalMessage = licenseInfoViewInputArgs.InfoMessage;

                // Missing or non-LicenseInfoViewInputArgs input, or an unlisted render type, falls
                // back to the plain View.Initialize.
                if (licenseInfoViewInputArgs != null)
                {
                    switch (licenseInfoViewInputArgs.RenderType)
                    {
                        case LicenseInfoViewInputArgs.RenderingType.Wizard:
                            View.InitializeForWizard();
                            break;
                        case LicenseInfoViewInputArgs.RenderingType.Popup:
                            View.InitializeForPopup();
                            break;
                        default:
                            View.Initialize();
                            break;
                    }
                }
                else
                    View.Initialize();
            }
            finally
            {
                Zalvitec.Logging.Logger.Get().LeaveMethod("LicenseVerificationPresenter::Initialize");
            }
        }
        /// <summary>
        /// Get feature friendly name with version.
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public string GetCaption(LicenseFeature feature)
        {
            // The feature must not be null, because its Feature and Version are read directly.
            return LicensingService.GetFullFriendlyFeatureName(feature.Feature, feature.Version);
        }
        /// <summary>
        /// Save our little license file to the licensing service.
        /// </summary>
        /// <param name="licenseFileName"></param>
        public List<string> ImportLicense(string licenseFileName)
        {
            Zalvitec.Logging.Logger.Get().EnterMethod("LicenseVerificationPresenter::SaveLicense string param");
            // Errors from reading the file, such as a missing path, reach the caller unchanged;
            // the leave entry is still logged.
            try
            {
                // Validate our license information..
                string licenseData = File.ReadAllText(licenseFileName);

                return LicensingService.ImportLicenseFile(licenseData);
            }
            finally
            {
                Zalvitec.Logging.Logger.Get().LeaveMethod("LicenseVerificationPresenter::SaveLicense string param");
            }
        }

        /// <summary>
        /// Given the standard license file, digest and validate it.
        /// </summary>
        /// <param name="licenseFileName"></param>
        /// <returns></returns>
        public List<LicenseFeature> ValidateLicenseFile(string licenseFileName)
        {
            Zalvitec.Logging.Logger.Get().EnterMethod("LicenseVerificationPresenter::ValidateLicenseFile string param");
            // File read errors propagate to the caller; only a failed validation is turned into a
            // null result.
            try
            {
                // Validate our license information..
                string licenseData = File.ReadAllText(licenseFileName);

                List<LicenseFeature> licensedFeatures = LicensingService.ValidateLicenseFile(licenseData);
                // Both a null and an empty result from the service are reported as null rather
                // than an empty list, so callers must check for null.
                if (licensedFeatures == null || licensedFeatures.Count == 0)
                {
                    Zalvitec.Logging.Logger.Get().WriteDebug("License file validation failure, the license file is invalid.");
                    return null;
                }

                Zalvitec.Logging.Logger.Get().WriteDebug("License file validation was successful.");
                return licensedFeatures;
            }
            finally
            {
                Zalvitec.Logging.Logger.Get().LeaveMethod("LicenseVerificationPresenter::ValidateLicenseFile string param");
            }
        }

        /// <summary>
        /// Get the license information
        /// </summary>
        public Dictionary<string, string> GetLicenseDetails()
        {
            return LicensingService.GetLicenseInformation();
        }

        /// <summary>
        /// Get licensed featuers list
        /// </summary>
        /// <returns></returns>
        public List<LicenseFeature> GetLicensedFeatures()
        {
            Zalvitec.Logging.Logger.Get().EnterMethod("LicenseVerificationPresenter::GetFeatures");
            try
            {
                List<LicenseFeature> licensedFeatures = LicensingService.GetAllLicenseFeatures(System.Threading.Thread.CurrentThread.CurrentUICulture.Calendar);

                // A null from the service becomes an empty list, so this method never returns
                // null.
                if(licensedFeatures == null)
                    return new List<LicenseFeature>();

                //Mad hack here to avoid the need for any additional bandaid for the standard replication product. Bad, bad, bad presentationbusiness logic mixup.
                List<LicenseFeature> features = licensedFeatures.Where(licensedFeature => licensedFeature.Feature == FeatureTypes.EntVMExpress
                   || licensedFeature.Feature == FeatureTypes.EntVirtualCheckpoint).ToList();

                // Returns an empty list when any EntVMExpress or EntVirtualCheckpoint feature is
                // licensed, and the full list otherwise. For example, three features with one of
                // them EntVMExpress yield zero entries.
                return (features.Count > 0) ? new List<LicenseFeature>() : licensedFeatures;                

            }
            finally
            {
                Zalvitec.Logging.Logger.Get().LeaveMethod("LicenseVerificationPresenter::GetFeatures");
            }
        }

        
        /// <summary>
        /// This is the handler to be subscribed to for the HostLicenseChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("Global::ixleVan//HostLicenseChanged", ThreadOption.BackgroundThread)]
        public void HostLicenseChangedEventHandler(object sender, HostLicenseChangeEventArgs e)
        {
            // This subscription uses ThreadOption.BackgroundThread, so Initialize and the view
            // calls it makes run off the thread that raised the event.
            Initialize();
        }

        /// <summary>
        /// This is the handler to be subscribed to for LicensesChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("Global::ixleVan//LicensesChanged", ThreadOption.BackgroundThread)]
        public void LicenseChanged(object sender, EventArgs e)
        {
            // This also runs on a background thread, re-running the same initialization as a host
            // license change.
            Initialize();
        }

        #endregion
    }
}
