/*
 * Keeps licensing state in memory as one FeatureHostTracker per FeatureTypes in
 * _featureTrackerMap, each recording which hosts or machines hold capacity. LoadLicenses fills the
 * map from the license file beside the executing assembly or the embedded trial. Failing that, it
 * uses stored license files, then a legacy record, then a new trial install, and finally replays
 * host rows saved in the database. Licensing calls change a tracker, persist it through
 * SaveLicensedHosts and notify IClientManager, unless a BeginNoCommit/EndNoCommit batch defers
 * that. ImportLicenseFile installs a new license, carries hosts over and trims them with
 * InternalAudit. Most lookups index the map directly, so a feature's tracker must exist before it
 * is queried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Timers;
using Zalvitec.Interfaces;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Domain.Licensing;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Service.Services.Properties;

using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Service.Services
{
    /// <summary>
    /// One instance serves three interfaces over the same map and flags. The only lock, _lock,
    /// covers the per-host body of LicenseHostsForFeature; the map itself is read and replaced
    /// without locking.
    /// </summary>
    internal class LicensingService : ILicensingService, ILicensingProvider, IService
    {
        /// <summary>
        /// Only stores the collaborators. No license is read here, so the map stays empty until
        /// LoadLicenses or ImportLicenseFile runs.
        /// </summary>
        public LicensingService(
            IClientManager clientManager,
            ILicenseFactory licenseFactory,
            ILicenseDataManager licenseData)
        {
            _clientManager = clientManager;
            _licenseFactory = licenseFactory;
            _licenseData = licenseData;
        }

        #region Data Classes

        /// <summary>
        /// Holds at most one tracker per feature. FeatureTypes.None holds a legacy license, and
        /// None and Conversion are the keys that UpdateFeatureFromLicense converts into Backup and
        /// Replication.
        /// </summary>
        private readonly Dictionary<FeatureTypes, FeatureHostTracker> _featureTrackerMap = new Dictionary<FeatureTypes, FeatureHostTracker>();

        #endregion

        #region Disposable

        /// <summary>
        /// Set by the first Dispose(true), so later Dispose calls return before unhooking the timer
        /// handler again.
        /// </summary>
        protected bool Isdisposed;

        #endregion

        #region Private Fields

        /// <summary>
        /// Used two ways: as the prefix every accepted product name must start with in
        /// ConvertQllToDescriptor, and as the product key of the legacy record in
        /// ILicenseDataManager.
        /// </summary>
        private const string LEGACY_PRODUCT_NAME = "ixleVan";
        /// <summary>
        /// The next five names are the parameter keys read with GetStringParameter in
        /// ConvertQllToDescriptor; a missing parameter reaches Convert.ToInt32 as null and becomes
        /// 0.
        /// </summary>
        private const string CPU_PARAM = "CPU Sockets";
        private const string PHYSICALMACHINE_PARAM = "Physical Machines";
        private const string PRODUCTNAME_PARAM = "Product name";
        private const string TRIALDAYS_PARAM = "Demo Period";
        private const string EXPIRATION_PARAM = "License Expires";
        /// <summary>
        /// Combined with the directory of the executing assembly in LoadLicenses; SaveNewLicense
        /// overwrites that path with each license it installs.
        /// </summary>
        private const string LICENSE_FILENAME = "ixleVanLicense.asc";
        private const string LICENSE_NUMBER = "License";
        private const string COMPANY_NAME = "Company";
        /// <summary>
        /// LICENSE_NODE and FEATURE_TYPE are the two keys of _addLicenseErrorMessage. A recorded
        /// failure adds both, which is why callers test Count &gt; 1.
        /// </summary>
        private const string LICENSE_NODE = "hostOrMachine";
        private const string FEATURE_TYPE = "FeatureType";
        /// <summary>
        /// Compared with COMException.ErrorCode in SaveNewLicense to recognise the one install
        /// failure that is tolerated for the embedded trial.
        /// </summary>
        private const int QLL_FILE_NOT_FOUND = -2086928382;

        /// <summary>
        /// Set as a side effect of every ConvertQllToDescriptor call, including the dry run in
        /// ValidateLicenseFile, and read back by GetLicenseInformation.
        /// </summary>
        private string _companyName;
        private string _licNumber;
        /// <summary>
        /// Filled by SetAssemblyGuid at the start of LoadLicenses and handed to every
        /// FeatureHostTracker constructor.
        /// </summary>
        private Guid _assemblyGuid;
        /// <summary>
        /// A plain flag, not a counter: BeginNoCommit clears it and the next EndNoCommit sets it
        /// again. While it is false, host changes are neither announced, saved nor collected into
        /// _addLicenseErrorMessage.
        /// </summary>
        private bool _canCommit = true;
        /// <summary>
        /// Empty until LoadLicenses resolves the assembly directory. While empty, File.Exists
        /// returns false, so LoadLicenses falls back to the embedded trial text.
        /// </summary>
        private string _licenseFileName = "";
        /// <summary>
        /// Accumulates failing host names and localized feature names across the
        /// LicenseHostsForFeature calls of one LicenseHostForAvailableFeatures or
        /// LicensePhysicalMachineForAvailableFeatures call; each of those clears it first.
        /// </summary>
        private Dictionary<string, string> _addLicenseErrorMessage = new Dictionary<string, string>();
        /// <summary>
        /// Serialises the remove, validate and add sequence for one host in LicenseHostsForFeature,
        /// so two callers cannot both pass validation against the same free capacity.
        /// </summary>
        private readonly object _lock = new object();
        #endregion

        #region IService

        /// <summary>
        /// Its Elapsed handler reruns LoadLicenses. The handler is attached in Initialize and
        /// detached in Dispose.
        /// </summary>
        readonly Timer _timeToExpire = new Timer();
        private readonly IClientManager _clientManager;
        private readonly ILicenseFactory _licenseFactory;
        private readonly ILicenseDataManager _licenseData;

        /// <summary>
        /// Each call adds another Elapsed subscription, so calling it twice makes one tick run
        /// LoadLicenses twice.
        /// </summary>
        public void Initialize()
        {
            _timeToExpire.Elapsed += TimeToExpireElapsed;
        }

        #endregion

        #region IManager

        /// <summary>
        /// Standard dispose pattern: only the managed path (disposing == true) does any work, and
        /// that work is detaching the timer handler.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (Isdisposed)
                return;

            // A call from a finalizer path does nothing and leaves Isdisposed false.
            if (!disposing)
                return;

            _timeToExpire.Elapsed -= TimeToExpireElapsed;

            Isdisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Reset()
        {
        }
        #endregion

        #region ILicensingService

        /// <summary>
        /// Builds the feature trackers in a fixed order. First it reads the on-disk or embedded
        /// license. If nothing was read and no read error occurred, it tries stored license files,
        /// then a legacy record. If the map is still empty, it installs the trial. Last, host rows
        /// from the database are replayed onto whatever trackers exist. COM errors are rethrown
        /// wrapped with the QLLWrapper message; other errors are rethrown as they are.
        /// </summary>
        public void LoadLicenses()
        {
            var log = Logger.Get();

            log.EnterMethod("LicensingService::LoadLicense");
            try
            {
                // Must run first because every FeatureHostTracker below needs _assemblyGuid. A
                // missing GuidAttribute throws here and aborts the whole load.
                SetAssemblyGuid();

                //grab the installation directory to set a default opening name for the license file
                var dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // If the directory cannot be resolved, _licenseFileName keeps its previous value,
                // which is empty on the first load.
                if (dir != null)
                    _licenseFileName = Path.Combine(dir, LICENSE_FILENAME);

                var licFile = "";
                LicenseDescriptor descriptor = null;

                bool readRegistryFailed = false;
                // The embedded license text is the default both when no license file exists and
                // for the trial install further down.
                var originalLic = Properties.Resources.TrialLicense; // default license set

                // A license file on disk takes precedence over the embedded trial text.
                if (File.Exists(_licenseFileName))
                    licFile = File.ReadAllText(_licenseFileName);
                else licFile = originalLic;

                if (!string.IsNullOrEmpty(licFile))
                {
                    try
                    {
                        //Get all the necessary information for ixleVan
                        var product = QLLWrapper.GetProductInfoFromLicenseString(licFile); //Qll use this to load license
                        // The product info parsed from the string selects which installed license
                        // GetLicenseInfo returns. The catch blocks below treat failures of these
                        // two calls as registry read failures.
                        var qllLicense = QLLWrapper.GetLicenseInfo(product);

                        // Throws InvalidDataException for a product name without the expected
                        // prefix. The generic catch handles it, which sets readRegistryFailed and
                        // suppresses every later fallback.
                        descriptor = ConvertQllToDescriptor(qllLicense);
                    }
                    catch (FileNotFoundException ex)
                    {
                        // Leaves descriptor null and readRegistryFailed false, so the stored-file,
                        // legacy and trial fallbacks below still run.
                        log.WriteDebug("The license key does not exist (load).", ex.Message);
                        log.WriteWarning(ex);
                    }
                    catch (COMException ex)
                    {
                        // COM errors are classified by their QLL code. Only ProductLicenseNotFound
                        // counts as a normal first run; any other code blocks the fallbacks.
                        var qllErrorCode = QLLWrapper.GetQllErrorCode(ex.ErrorCode);

                        switch (qllErrorCode)
                        {
                            // Treated like an absent license: descriptor stays null and
                            // readRegistryFailed stays false.
                            case QLLWrapper.QllErrorCode.ProductLicenseNotFound:
                                // first time install with Trial license flow
                                log.WriteDebug("The ixleVan license key does not exist in the registry.");
                                break;
                            // Setting readRegistryFailed here skips stored files, legacy and
                            // trial, so only the database host replay runs for an otherwise empty
                            // map.
                            default:
                                readRegistryFailed = true;
                                log.WriteError("QLL error reading license from registry: {0}", QLLWrapper.GetErrorMessage(ex.ErrorCode));
                                log.WriteError(ex);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure, including a wrong product name or a malformed
                        // parameter, also blocks the fallbacks.
                        readRegistryFailed = true;
                        log.WriteError("Error reading license from registry: {0}", ex.Message);
                        log.WriteError(ex);
                    }

                    // A Pro license yields three features, so three trackers are created from the
                    // same license text and XML.
                    if (descriptor != null)
                    {
                        foreach (var feature in descriptor.Features)
                        {
                            // The raw license text and the descriptor's XML form are both handed
                            // to the tracker.
                            var featureHostTracker = new FeatureHostTracker(feature.FeatureType, licFile, _assemblyGuid, descriptor.ToXml());
                            // Conversion is off, so a tracker already held for the same feature
                            // (for example on a timer reload) passes its hosts to the new tracker,
                            // which then replaces it.
                            UpdateFeatureFromLicense(featureHostTracker, feature.FeatureType, false);

                            log.WriteMessage("FeatureHostTracker: {0}", featureHostTracker);
                        }
                    }

                }

                // Fallbacks run only when the read did not fail and produced no descriptor.
                if (!readRegistryFailed && descriptor == null)
                {
                    var allLicenseFiles = _licenseData.GetAllLicenseFilesOrderedByDateImported();

                    if (allLicenseFiles.Count > 0)
                    {
                        log.WriteDebug("{0} COMMERCIAL license files were retrieved.", allLicenseFiles.Count);
                        foreach (var licenseContent in allLicenseFiles)
                        {
                            // Stored content is XML, so it is parsed directly and passed as both
                            // the license text and the XML to the tracker.
                            var licenseDescriptor = LicenseFile.ParseLicenseXml(licenseContent);
                            foreach (var feature in licenseDescriptor.Features)
                            {
                                var featureHostTracker = new FeatureHostTracker(feature.FeatureType, licenseContent, _assemblyGuid, licenseContent);
                                // Plain assignment, so repeated features overwrite earlier ones
                                // instead of throwing.
                                _featureTrackerMap[feature.FeatureType] = featureHostTracker;

                                log.WriteMessage("COMMERCIAL - FeatureHostTracker: {0}", featureHostTracker);

                            }
                        }
                    }
                    else // We don't have license files present, we may still have a legacy license (v5.5x)
                    {
                        // Checked only when no stored license files exist.
                        var legacyBytes = _licenseData.GetByProductName(LEGACY_PRODUCT_NAME);
                        if (legacyBytes != null)
                        {
                            log.WriteDebug("A legacy license has been retrieved.");
                            // Returns null on any parse exception, which lands in the else branch
                            // below.
                            var legacyLicense = ParseLegacy(legacyBytes);
                            if (legacyLicense != null)
                            {
                                log.WriteObject("Legacy license was successfully parsed.", legacyLicense, false);

                                // A legacy license is tracked under FeatureTypes.None, which
                                // IsLicensedFeatureAvailable treats as not licensable for host
                                // checks.
                                var featureHostTracker = new FeatureHostTracker(FeatureTypes.None, _assemblyGuid, legacyLicense);
                                if (legacyLicense.Hosts.Count > 0)
                                {
                                    foreach (var legacyHost in legacyLicense.Hosts)
                                        featureHostTracker.AddUpdateHost(legacyHost.Key, legacyHost.Value);

                                    // Legacy hosts are written to the database immediately under
                                    // the feature name "None", so the replay below and later
                                    // imports can find them.
                                    SaveLicensedHosts(featureHostTracker);
                                }

                                _featureTrackerMap.Add(FeatureTypes.None, featureHostTracker);

                                log.WriteMessage("LEGACY - FeatureHostTracker: {0}", featureHostTracker);
                            }
                            else log.WriteDebug("Legacy license was NOT successfully parsed.");
                        }
                    }
                }

                // Trial Flow
                if (readRegistryFailed == false && _featureTrackerMap.Count == 0 && !string.IsNullOrEmpty(originalLic)) // no trial licence ships here: nothing to install
                {
                    // Try with Trial License
                    var newLicense = SaveNewLicense(originalLic);
                    // Null only when the embedded trial fails to install with QLL_FILE_NOT_FOUND;
                    // every other install failure throws out of LoadLicenses.
                    if (newLicense != null)
                    {
                        // Uses the parsed AeLicenseInfo2 overload, so the freshly written license
                        // file is not reread.
                        var licenseDescriptor = ConvertQllToDescriptor(newLicense);
                        foreach (var feature in licenseDescriptor.Features)
                        {
                            var featureHostTracker = new FeatureHostTracker(feature.FeatureType, newLicense.LicenseText, _assemblyGuid, licenseDescriptor.ToXml());
                            _featureTrackerMap.Add(feature.FeatureType, featureHostTracker);
                            log.WriteMessage("FeatureHostTracker for Trial: {0}", featureHostTracker);
                        }
                    }
                }

                // Load from DB
                var licenseFeatureHosts = _licenseData.GetAllLicenseFeatureHosts();

                // Saved rows are matched to trackers by FeatureName equal to the feature enum's
                // name, the same string SaveLicensedHosts writes. Rows whose feature has no
                // tracker are ignored.
                if (licenseFeatureHosts.Count > 0)
                {
                    foreach (var featureHostTracker in _featureTrackerMap.Values)
                    {
                        // use a local for lambda expression
                        var featureHostTrackerMap = featureHostTracker;
                        // The lambda captures the loop-local copy featureHostTrackerMap rather
                        // than the foreach variable.
                        var fhs = licenseFeatureHosts.FindAll(
                            delegate(ILicenseFeatureHost lfh)
                            {
                                return lfh.FeatureName == featureHostTrackerMap.Feature.ToString();
                            });
                        if (fhs.Count != 0)
                        {
                            foreach (var fh in fhs)
                            {
                                // Adds each saved row, or updates the host if the tracker already
                                // holds it, for example from the legacy copy made above.
                                featureHostTracker.AddUpdateHost(fh);
                            }
                            log.WriteDebug("FeatureHostTracker Updated: {0}", featureHostTracker);
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                // The QLL message for the COM code is put in front, with the original exception
                // kept as the inner exception.
                if (ex is COMException)
                {
                    var newMessage = string.Format("There was a problem reading the license contents: {0}",
                        QLLWrapper.GetErrorMessage((ex as COMException).ErrorCode));
                    var newException = new Exception(newMessage, ex);
                    log.WriteError("Load license error: {0}", newMessage);
                    log.WriteError(ex);
                    throw newException;
                }

                // Non-COM errors keep their original type and stack through the bare throw.
                log.WriteError("There was a problem loading the license information.");
                log.WriteError(ex);
                throw;
            }
            finally
            {
                log.LeaveMethod("LicensingService::LoadLicense");
            }
        }

        /// <summary>
        /// Parses license text without installing it. Empty input and a null parse result both
        /// become InvalidDataException; COM errors are wrapped with the QLL message; anything else
        /// is logged as a warning and rethrown. ValidateLicenseFile relies on this overload.
        /// </summary>
        private LicenseDescriptor ConvertQllToDescriptor(string qllLicenseFileContent)
        {
            // Checked before the try, so this exception is not logged by the catch below.
            if (string.IsNullOrEmpty(qllLicenseFileContent))
            {
                throw new InvalidDataException("The license content is missing.");
            }

            try
            {
                // An InvalidDataException thrown inside this try is caught below, logged as a
                // warning and rethrown unchanged.
                var qllLicense = QLLWrapper.GetLicenseInfoFromLicenseString(qllLicenseFileContent);
                if (qllLicense == null)
                {
                    throw new InvalidDataException("The license information is invalid.");
                }

                return ConvertQllToDescriptor(qllLicense);
            }
            catch (Exception ex)
            {
                if (ex is COMException)
                {
                    var newMessage = string.Format("There was a problem reading the license contents: {0}",
                        QLLWrapper.GetErrorMessage((ex as COMException).ErrorCode));
                    throw new Exception(newMessage, ex);
                }

                Logger.Get().WriteWarning("There was a problem reading the license contents ({0}).", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Turns license parameters into a LicenseDescriptor. It rejects product names without the
        /// required prefix, records the license number and company, fixes an installation date and
        /// builds one feature, or three for Pro. Each feature carries Trial data for demo licenses,
        /// Term data for term licenses, or neither.
        /// </summary>
        private LicenseDescriptor ConvertQllToDescriptor(QuestSoftware.Licensing.AeLicenseInfo2 qllLicense)
        {
            //Get all the necessary information for ixleVan
            var productName = qllLicense.GetStringParameter(PRODUCTNAME_PARAM);
            // Prefix check only: any name beginning with LEGACY_PRODUCT_NAME passes, even one the
            // switch below does not recognise.
            if (string.IsNullOrEmpty(productName) || !productName.StartsWith(LEGACY_PRODUCT_NAME))
            {
                throw new InvalidDataException("The license provided is invalid for this product.");
            }

            // Stored before the descriptor is built, so these fields change even if a later
            // conversion step throws.
            _licNumber = qllLicense.GetStringParameter(LICENSE_NUMBER);
            _companyName = qllLicense.GetStringParameter(COMPANY_NAME);

            Logger.Get().WriteDebug("A ixleVan license has been retrieved and validated.");

            var descriptor = new LicenseDescriptor
            {
                ProductName = productName
            };

            // Convert.ToInt32 throws FormatException for non-numeric text, and that propagates to
            // the caller.
            var cpuCount = Convert.ToInt32(qllLicense.GetStringParameter(CPU_PARAM));
            var machineCount = Convert.ToInt32(qllLicense.GetStringParameter(PHYSICALMACHINE_PARAM));
            DateTime installationDate;

            // respect the Installation Date stored in the license file
            // if not available, fallback to QLL
            if (qllLicense.InstallationDate == null)
            {
                // When the license has no installation date, the one from the license file on disk
                // is used. If that also fails, the current time is used.
                if (File.Exists(_licenseFileName))
                {
                    // This call sits outside the try, so a failure to read the file's product info
                    // propagates instead of falling back to the current time.
                    var product = QLLWrapper.GetProductInfoFromFile(_licenseFileName);
                    try
                    {
                        var installedLicense = QLLWrapper.GetLicenseInfo(product);
                        // Casting a null InstallationDate throws InvalidOperationException, which
                        // the catch turns into DateTime.Now.
                        installationDate = (DateTime)installedLicense.InstallationDate;
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteWarning("There was a problem retrieving the installation date; using the current for now. ({0})", ex.Message);
                        Logger.Get().WriteWarning(ex);

                        installationDate = DateTime.Now;
                    }
                }
                else installationDate = DateTime.Now;
            }
            else
            {
                installationDate = (DateTime)qllLicense.InstallationDate;
            }

            var feature = new FeatureDescriptor
            {
                CpuCount = cpuCount,
                InstallationDate = installationDate
            };

            // An accepted name matching none of these cases keeps whatever Version and FeatureType
            // FeatureDescriptor starts with.
            switch (productName)
            {
                case "ixleVan Pro":
                    // v6.0 Pro has Pro and Replication
                    feature.Version = VersionTypes.Professional;
                    feature.FeatureType = FeatureTypes.Backup;

                    break;
                case "ixleVan Standard":
                    feature.Version = VersionTypes.Standard;
                    feature.FeatureType = FeatureTypes.Backup;
                    break;
                case "ixleVan Replicator":
                    feature.Version = VersionTypes.VReplicator;
                    feature.FeatureType = FeatureTypes.Replication;
                    break;
            }

#pragma warning disable 791
            var trialDays = Convert.ToInt32(qllLicense.GetStringParameter(TRIALDAYS_PARAM));
#pragma warning restore 791
            // The expiration text is parsed with Convert.ToDateTime and then passed through
            // ConvertGregorianToLocal.
            var expirationDate = LanguageUtilities.ConvertGregorianToLocal(Convert.ToDateTime(qllLicense.GetStringParameter(EXPIRATION_PARAM)));

            // Demo wins over term. A license that is neither gets no Trial or Term, so its
            // features carry no expiration data.
            if (qllLicense.IsDemo)
            {
                feature.Trial = new TrialDescriptor
                {
                    TrialPeriod = trialDays,
                    Extension = 0,
                    ExpirationDate = expirationDate
                };
            }
            else if (qllLicense.LicenseType == QuestSoftware.Licensing.LicenseType.LicenseType_Term)
            {
                feature.Term = new TermDescriptor
                {
                    ExpirationDate = expirationDate
                };
            }

            descriptor.Features.Add(feature);

            // For Pro the final order is Backup, PhysicalBackup, Replication. ImportLicenseFile
            // reads Features[0], which is therefore the Professional Backup feature.
            if (productName == "ixleVan Pro")
            {
                // if ixleVan PRO, add additional free Replication feature - according to marketing
                feature = new FeatureDescriptor
                {
                    CpuCount = cpuCount,
                    Version = VersionTypes.Professional,
                    FeatureType = FeatureTypes.Replication,
                    InstallationDate = installationDate
                };

                // also add Physical Backup feature
                var feature1 = new FeatureDescriptor
                {
                    MachineCount = machineCount,
                    InstallationDate = installationDate,
                    Version = VersionTypes.Professional,
                    FeatureType = FeatureTypes.PhysicalBackup
                };

                if (qllLicense.IsDemo)
                {
                    feature.Trial = new TrialDescriptor
                    {
                        TrialPeriod = trialDays,
                        Extension = 0,
                        ExpirationDate = expirationDate
                    };
                    feature1.Trial = new TrialDescriptor
                    {
                        TrialPeriod = trialDays,
                        Extension = 0,
                        ExpirationDate = expirationDate
                    };
                }
                else if (qllLicense.LicenseType == QuestSoftware.Licensing.LicenseType.LicenseType_Term)
                {
                    feature.Term = new TermDescriptor
                    {
                        ExpirationDate = expirationDate
                    };
                    feature1.Term = new TermDescriptor
                    {
                        ExpirationDate = expirationDate
                    };
                }

                // PhysicalBackup carries MachineCount but no CpuCount, while the extra Replication
                // feature carries CpuCount from the same license.
                descriptor.Features.Add(feature1);
                descriptor.Features.Add(feature);
            }

            return descriptor;
        }

        #endregion

        #region FTs

        /// <summary>
        /// Checks the current usage with no extra sockets added.
        /// </summary>
        public bool ValidateCpuSocketsUsedForFeature(FeatureTypes feature)
        {
            return ValidateCpuSocketsUsedForFeature(feature, 0);
        }

        /// <summary>
        /// PhysicalBackup is checked against its machine allowance and every other feature against
        /// CPU sockets. The map indexer throws KeyNotFoundException for a feature without a
        /// tracker.
        /// </summary>
        public bool ValidateCpuSocketsUsedForFeature(FeatureTypes feature, int additionalSocketsToAdd)
        {
            Logger.Get().EnterMethod("LicensingService::ValidateCpuSocketsUsedForFreature");

            try
            {
                var featureHostTracker = _featureTrackerMap[feature];

                if (feature == FeatureTypes.PhysicalBackup)
                    return featureHostTracker.ValidateMachinesused(additionalSocketsToAdd, false);

                return featureHostTracker.ValidateCpuSocketsUsed(additionalSocketsToAdd, false);
            }
            finally
            {
                Logger.Get().LeaveMethod("LicensingService::ValidateCpuSocketsUsedForFreature");
            }
        }

        /// <summary>
        /// Returns the tracker's AvailableCpuSockets; the indexer throws for a feature without a
        /// tracker.
        /// </summary>
        public int AvailableCpuSocketsForFeature(FeatureTypes feature)
        {
            Logger.Get().EnterMethod("LicensingService::AvailableCpuSocketsForFeature");

            try
            {
                return _featureTrackerMap[feature].AvailableCpuSockets;
            }
            finally
            {
                Logger.Get().LeaveMethod("LicensingService::AvailableCpuSocketsForFeature");
            }
        }

        /// <summary>
        /// Returns 0 both for an unknown host and for a host recorded with zero sockets, so callers
        /// cannot tell the two apart from the result.
        /// </summary>
        public int GetCpuSocketsUsedOnHostForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature)
        {
            var featureHostTracker = _featureTrackerMap[feature];

            // first, try to look it up by its FQDN
            var host = featureHostTracker.FindHost(hostFQDN);

            // if not found, try to also look it up by its connection (IP/Name) as we might be dealing with an unmanaged/legacy license
            if (host == null && !string.IsNullOrEmpty(hostConnectionName) && hostConnectionName != hostFQDN)
            {
                // The second lookup is skipped when the connection name is empty or equal to the
                // FQDN, because that would only repeat the first lookup.
                host = featureHostTracker.FindHost(hostConnectionName);
            }

            if (host == null)
            {
                Logger.Get().WriteWarning("Host {0} not found for feature {1}, unable to get Cpu sockets used.", hostFQDN, feature.ToString());
                return 0;
            }
            return host.CpusUsed;
        }

        /// <summary>
        /// Starts a batch: later licensing calls neither notify nor save until EndNoCommit.
        /// </summary>
        public void BeginNoCommit()
        {
            _canCommit = false;
        }

        /// <summary>
        /// With commit true every tracker is saved in one pass. With false, changes made during the
        /// batch stay in memory only until some later save.
        /// </summary>
        public void EndNoCommit(bool commit)
        {
            _canCommit = true;
            if (commit) SaveLicensedHosts();
        }

        /// <summary>
        /// Licenses one host for every current feature except PhysicalBackup. Failures are
        /// summarised in a single notification after the loop, as long as no batch is open.
        /// </summary>
        public void LicenseHostForAvailableFeatures(KeyValuePair<string, int> hostFQDNsAndCpuSockets)
        {
            _addLicenseErrorMessage.Clear();
            foreach (var feature in AvailableFeatures)
            {
                // PhysicalBackup counts machines, not sockets, so it has its own entry point in
                // LicensePhysicalMachineForAvailableFeatures.
                if (feature == FeatureTypes.PhysicalBackup) continue;

                LicenseHostsForFeature(feature, hostFQDNsAndCpuSockets);
            }
            // Count > 1 means both error keys were recorded, meaning at least one feature rejected
            // the host while committing was enabled.
            if (_addLicenseErrorMessage.Count > 1 && _canCommit)
            {
                // Host names are space-separated and feature names comma-separated. TrimEnd drops
                // any trailing separator before formatting. The event is raised with
                // FeatureTypes.Backup whichever features failed.
                var message = string.Format(ixleVanCommonStrings.NotEnoughLicenseAvailable, ixleVanCommonStrings.Host, _addLicenseErrorMessage[LICENSE_NODE], _addLicenseErrorMessage[FEATURE_TYPE].TrimEnd(',', ' '));
                _clientManager.OnHostLicenseChange( new HostLicenseChangeEventArgs(hostFQDNsAndCpuSockets.Key, message, HostLicenseChangeEventArgs.NotificationTypes.Error, FeatureTypes.Backup));
            }
        }

        /// <summary>
        /// Licenses a machine for PhysicalBackup only. When that feature is absent, the loop does
        /// nothing and a "cannot license" message is raised instead.
        /// </summary>
        public void LicensePhysicalMachineForAvailableFeatures(KeyValuePair<string, int> machineFQDNsAndMachineCount)
        {
            _addLicenseErrorMessage.Clear();
            foreach (var feature in AvailableFeatures)
            {
                if (feature == FeatureTypes.PhysicalBackup)
                    LicenseHostsForFeature(feature, machineFQDNsAndMachineCount);
            }
            if (_canCommit)
            {
                var message = string.Empty;
                // A capacity failure takes precedence over the missing-feature message; the two
                // are never combined.
                if (_addLicenseErrorMessage.Count > 1)
                {
                    message = string.Format(ixleVanCommonStrings.NotEnoughLicenseAvailable, ixleVanCommonStrings.Machine, _addLicenseErrorMessage[LICENSE_NODE], FeatureTypes.PhysicalBackup.ToString());
                }
                else if (!AvailableFeatures.Contains(FeatureTypes.PhysicalBackup))
                {
                    message = string.Format(ixleVanCommonStrings.CannotLicenseThisMachineNoPhysicalBackup, machineFQDNsAndMachineCount.Key);
                }
                if (message != string.Empty)
                {
                    _clientManager.OnHostLicenseChange(new HostLicenseChangeEventArgs(machineFQDNsAndMachineCount.Key, message, HostLicenseChangeEventArgs.NotificationTypes.Error, FeatureTypes.PhysicalBackup));
                }
            }
        }

        /// <summary>
        /// Returns how many of the given hosts were licensed. It returns 0 without touching the
        /// tracker unless CheckFeatureState reports Valid or TrialValid, and a feature without a
        /// tracker yields NotYetDetermined, so it also returns 0.
        /// </summary>
        public int LicenseHostsForFeature(FeatureTypes feature, params KeyValuePair<string, int>[] hostFQDNsAndCpuSockets)
        {
            Logger.Get().EnterMethod("LicensingService::LicenseHostsForFeature");

            try
            {
                // CheckFeatureState also raises the valid or invalid events and, for an invalid
                // license, clears the tracker's hosts.
                var normalizedFeatureState = CheckFeatureState(feature);

                switch (normalizedFeatureState)
                {
                    case LicenseValidationType.Valid:
                    case LicenseValidationType.TrialValid:
                        var hostsAdded = 0;
                        var featureHostTracker = _featureTrackerMap[feature];
                        foreach (var hostFQDNAndCpuSockets in hostFQDNsAndCpuSockets)
                        {
                            lock (_lock)
                            {
                                var hostFQDN = hostFQDNAndCpuSockets.Key;
                                var cpuSockets = hostFQDNAndCpuSockets.Value;
                                // Removing the host first means its previous count is not held by
                                // the tracker while the new count is validated, so re-licensing a
                                // host replaces its count rather than stacking on it.
                                featureHostTracker.RemoveHost(hostFQDN);
                                // For PhysicalBackup the machine check decides. For every other
                                // feature the socket check on the next lines replaces this result.
                                var validated = featureHostTracker.ValidateMachinesused(cpuSockets, false);
                                if (feature != FeatureTypes.PhysicalBackup)
                                {
                                    validated = featureHostTracker.ValidateCpuSocketsUsed(cpuSockets, false);
                                }
                                if (validated)
                                {
                                    Logger.Get().WriteDebug("ValidateCpuSocketsUsed successful for host {0} on feature {1}, CpuSockets={2}", hostFQDN, feature, cpuSockets);
                                    featureHostTracker.AddUpdateHost(hostFQDN, cpuSockets);
                                    hostsAdded++;
                                    // For a trial, the state is re-evaluated after each addition;
                                    // the returned state is not used here.
                                    if (featureHostTracker.IsTrial)
                                        featureHostTracker.CheckState();

                                    // Per-host success notifications are sent only outside a
                                    // batch.
                                    if (_canCommit)
                                        _clientManager.OnHostLicenseChange(
                                            new HostLicenseChangeEventArgs(hostFQDNAndCpuSockets.Key,
                                                                           string.Format("License for host {0} added.",
                                                                                         hostFQDNAndCpuSockets.Key),
                                                                           HostLicenseChangeEventArgs
                                                                               .NotificationTypes.Info, feature));
                                }
                                else
                                {
                                    var message = feature == FeatureTypes.PhysicalBackup
                                                  ? "ValidateMachinesused failed for machine {0} on feature {1}, machineCount={2}"
                                                  : "ValidateCpuSocketsUsed failed for host {0} on feature {1}, CpuSockets={2}";
                                    Logger.Get().WriteDebug(string.Format(message, hostFQDN, feature, cpuSockets));
                                    if (_canCommit)
                                    {
                                        // Host names are appended only when the text does not
                                        // already contain them. The check is a substring test, so
                                        // a name contained in an already recorded name is not
                                        // added again.
                                        if( !_addLicenseErrorMessage.ContainsKey(LICENSE_NODE))
                                        {
                                            _addLicenseErrorMessage.Add( LICENSE_NODE, hostFQDNAndCpuSockets.Key);
                                        }
                                        else if( !_addLicenseErrorMessage[LICENSE_NODE].Contains( hostFQDNAndCpuSockets.Key))
                                        {
                                            _addLicenseErrorMessage[LICENSE_NODE] = _addLicenseErrorMessage[LICENSE_NODE] + " " + hostFQDNAndCpuSockets.Key;
                                        }

                                        // Uses the localized feature name when the resource
                                        // exists, otherwise the enum name.
                                        var featureString = ixleVanCommonStrings.ResourceManager.GetString(feature.ToString()) ?? feature.ToString();
                                        if (!_addLicenseErrorMessage.ContainsKey(FEATURE_TYPE))
                                        {
                                            _addLicenseErrorMessage.Add(FEATURE_TYPE, featureString);
                                        }
                                        else if (!_addLicenseErrorMessage[FEATURE_TYPE].Contains( featureString))
                                        {
                                            _addLicenseErrorMessage[FEATURE_TYPE] = _addLicenseErrorMessage[FEATURE_TYPE] + ", " + featureString;
                                        }
                                    }
                                }
                            }
                        }
                        // Saved once after all hosts are processed; inside a batch,
                        // EndNoCommit(true) does the saving instead.
                        if (_canCommit) SaveLicensedHosts(featureHostTracker);
                        return hostsAdded;
                }

            }
            finally
            {
                Logger.Get().LeaveMethod("LicensingService::LicenseHostsForFeature");
            }

            // Reached for every state other than Valid and TrialValid.
            return 0;
        }

        /// <summary>
        /// True if any tracker, legacy None and Conversion trackers included, holds the host under
        /// its FQDN or, failing that, under its connection name.
        /// </summary>
        public bool IsHostLicensedForAnyFeatures(string hostFQDN, string hostConnectionName)
        {
            if(_featureTrackerMap.Select(featureHostTracker => featureHostTracker.Value.FindHost(hostFQDN)).Any(featureHost => featureHost != null))
                return true;

            if(!string.IsNullOrEmpty(hostConnectionName) && hostConnectionName != hostFQDN )
            {
                return _featureTrackerMap.Select(
                    featureHostTracker => featureHostTracker.Value.FindHost(hostConnectionName)).Any(
                        featureHost => featureHost != null);
            }
            return false;
        }

        /// <summary>
        /// Missing features return NotYetDetermined at once, without raising any event. Otherwise
        /// the tracker's state is recomputed on each call, hosts are dropped from memory for any
        /// non-valid state, and exactly one valid or invalid notification is raised, including on
        /// success.
        /// </summary>
        public LicenseValidationType CheckFeatureState(FeatureTypes feature)
        {
            if (!_featureTrackerMap.ContainsKey(feature))
                return LicenseValidationType.NotYetDetermined;

            var featureHostTracker = _featureTrackerMap[feature];

            // check the license on every turn of the event loop
            // as this might change back if we are at the end of a trial
            var normalizedFeatureState = featureHostTracker.CheckState();

            // if license is invalid, remove all licensed hosts too
            if (normalizedFeatureState != LicenseValidationType.Valid &&
                normalizedFeatureState != LicenseValidationType.TrialValid)
            {

                // The removal is in memory only; database rows for the feature change at the next
                // SaveLicensedHosts of this tracker.
                featureHostTracker.RemoveAllHosts();
            }

            // Valid and TrialValid raise OnLicenseValid; every other listed state raises
            // OnLicenseInvalid with the feature.
            switch (normalizedFeatureState)
            {
                case LicenseValidationType.NotYetDetermined:
                    OnLicenseInvalid(string.Format("The license has not yet been determined for feature {0}.", feature),
                                     feature);
                    break;
                case LicenseValidationType.Invalid:
                    OnLicenseInvalid(string.Format("License was invalid for feature {0}.", feature), feature);
                    break;
                case LicenseValidationType.InvalidOrNotFound:
                    OnLicenseInvalid(string.Format("License was not found or is invalid for feature {0}.", feature),
                                     feature);
                    break;
                case LicenseValidationType.Valid:
                    OnLicenseValid(string.Format("License is valid for feature {0}.", feature));
                    break;
                case LicenseValidationType.TrialExpired:
                    OnLicenseInvalid(string.Format("The trial license has expired for feature {0}.", feature), feature);
                    break;
                case LicenseValidationType.TrialValid:
                    OnLicenseValid(string.Format("The trial license is still valid for {0}", feature));
                    break;
                case LicenseValidationType.ValidExpired:
                    OnLicenseInvalid(string.Format("The license has expired for feature {0}.", feature), feature);
                    break;

            }

            return normalizedFeatureState;
        }

        #endregion

        #region Licensing

        /// <summary>
        /// Decided by the first tracker's version, as chosen by GetVersionType; with an empty map
        /// the version is null and the result is false.
        /// </summary>
        public bool IsLicensePro()
        {
            var versionType = GetVersionType();
            return versionType == VersionTypes.Professional && versionType != null;
        }

        public event EventHandler<LicenseValidEventArgs> LicenseValidEvent;
        public event EventHandler<LicenseInvalidEventArgs> LicenseInvalidEvent;
        /// <summary>
        /// Includes an entry only when the value is non-empty, so the dictionary is empty before
        /// any license has been converted. The key for the license number is "LicenseNumber", not
        /// LICENSE_NUMBER.
        /// </summary>
        public Dictionary<string, string> GetLicenseInformation()
        {
            var licenseInfo = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(_companyName))
            {
                licenseInfo.Add(COMPANY_NAME, _companyName);
            }

            if (!string.IsNullOrEmpty(_licNumber))
            {
                licenseInfo.Add("LicenseNumber", _licNumber);
            }

            return licenseInfo;
        }

        /// <summary>
        /// Removes the host from one feature, trying the FQDN first and then the connection name.
        /// It notifies and saves only when a host was actually removed and no batch is open. The
        /// indexer throws for a feature without a tracker.
        /// </summary>
        public void UnlicenseHostForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature)
        {
            Logger.Get().EnterMethod("LicensingService::UnlicenseHostForFeature");
            try
            {
                var featureHostTracker = _featureTrackerMap[feature];

                Logger.Get().WriteDebug("Attempting to unlicense host {0} for feature {1}", hostFQDN, feature);

                // RemoveHost returns the removed entry, or null when the host was not held.
                var host = featureHostTracker.RemoveHost(hostFQDN);

                // if not found, try to also look it up by its connection (IP/Name) as we might be dealing with an unmanaged/legacy license
                // alternatively, we might have a CPUs license and toggling backups between managed/unmanaged
                if (host == null && !string.IsNullOrEmpty(hostConnectionName) && hostConnectionName != hostFQDN)
                {
                    Logger.Get().WriteDebug("Host not found; attempting to unlicense host using its connection: {0}", hostConnectionName, feature);
                    host = featureHostTracker.RemoveHost(hostConnectionName);
                }

                // The notification always names hostFQDN, even when the host was found under its
                // connection name.
                if(_canCommit && host != null)
                {
                    _clientManager.OnHostLicenseChange(new HostLicenseChangeEventArgs(hostFQDN, string.Format("License for host {0} removed.", hostFQDN), HostLicenseChangeEventArgs.NotificationTypes.Warning, feature));
                    // persist to DB
                    SaveLicensedHosts(featureHostTracker);

                }

            }
            finally
            {
                Logger.Get().LeaveMethod("LicensingService::UnlicenseHostForFeature");
            }
        }

        /// <summary>
        /// Walks the map itself; UnlicenseHostForFeature does not add or remove map keys, so the
        /// enumeration stays valid.
        /// </summary>
        public void UnlicenseHostForAllFeatures(string hostFQDN, string hostConnectionName)
        {
            foreach (var featureHostTracker in _featureTrackerMap)
            {
                UnlicenseHostForFeature(hostFQDN, hostConnectionName, featureHostTracker.Key);
            }
        }

        /// <summary>
        /// Lists the features holding this host, leaving out None and Conversion trackers even when
        /// they hold it.
        /// </summary>
        public List<LicenseFeature> GetFeaturesHostIsLicensedFor(string hostFQDN, string hostConnectionName)
        {
            var licenseFeatures = new List<LicenseFeature>();

            if (_featureTrackerMap.Count == 0)
            {
                return licenseFeatures;
            }
            
            foreach (var featureHostTracker in _featureTrackerMap.Values)
            {
                var host = featureHostTracker.FindHost(hostFQDN);
                // if not found, try to also look it up by its connection (IP/Name) as we might be dealing with an unmanaged/legacy license
                if (host == null && !string.IsNullOrEmpty(hostConnectionName) && hostConnectionName != hostFQDN)
                {
                    host = featureHostTracker.FindHost(hostConnectionName);
                }

                // The values passed mirror GetAllLicenseFeatures, including the tracker's own
                // CpuSocketsUsedByHosts total.
                if(host != null && IsLicensedFeatureAvailable(featureHostTracker.Feature))
                {
                    licenseFeatures.Add(new LicenseFeature(featureHostTracker.Feature, featureHostTracker.Version, featureHostTracker.Length, featureHostTracker.CpusAllowed, featureHostTracker.CpuSocketsUsedByHosts, featureHostTracker.MachinesAllowed, featureHostTracker.MachinesUsed, featureHostTracker.TrialDaysAllowed, featureHostTracker.TrialDaysLeft, featureHostTracker.Expiration));
                }
            }
            return licenseFeatures;
        }

        /// <summary>
        /// Wrapping each version in a nullable makes FirstOrDefault null only for an empty map.
        /// Otherwise the result is the version of the first tracker the dictionary enumerates.
        /// </summary>
        public VersionTypes? GetVersionType()
        {
            if (_featureTrackerMap.Select(featureHostTracker => new VersionTypes?(featureHostTracker.Value.Version)).FirstOrDefault() != null)
                return _featureTrackerMap.Select(
                    featureHostTracker => new VersionTypes?(featureHostTracker.Value.Version)).
                    First();

            return null;
        }


        /// <summary>
        /// Builds a display name. For example, Replication with Standard gives "Standard",
        /// Replication with Professional gives "Replication", Backup with Professional gives "Pro
        /// Backup", Backup with Standard gives "Standard Backup", and Backup with no version or
        /// Conversion gives the bare feature name.
        /// </summary>
        public string GetFullFriendlyFeatureName(FeatureTypes feature, VersionTypes? version)
        {
            var fullName = "";
            switch (feature)
            {
                case FeatureTypes.Replication:

                    // Replication shows only the version name unless the version is Professional
                    // or missing.
                    if (version.HasValue)
                    {
                        if (version != VersionTypes.Professional)
                        {
                            fullName = version.ToString();
                            break;
                        }
                    }

                    fullName = feature.ToString();
                    break;

                // Backup and PhysicalBackup share the naming rule; a null version leaves fullName
                // empty for the fallback below.
                case FeatureTypes.Backup:
                case FeatureTypes.PhysicalBackup:
                    if (version.HasValue && version == VersionTypes.Professional)
                    {
                        fullName = string.Format("Pro {0}", feature);
                    }
                    else if (version.HasValue)
                    {
                        fullName = string.Format("{0} {1}", version, feature);
                    }
                    break;

                case FeatureTypes.Conversion:
                {
                    break;
                }
            }
            // Every case that produced nothing falls back to the enum name.
            if (string.IsNullOrEmpty(fullName))
            {
                fullName = feature.ToString();
            }
            return fullName;
        }

        /// <summary>
        /// The version comes from GetVersionType, so it reflects the first tracker rather than the
        /// requested feature's own tracker.
        /// </summary>
        public string GetFullFriendlyFeatureName(FeatureTypes feature)
        {
            var version = GetVersionType();
            return GetFullFriendlyFeatureName(feature, version);
        }


        /// <summary>
        /// None and Conversion are the legacy keys; host checks for them always report false.
        /// </summary>
        private static bool IsLicensedFeatureAvailable(FeatureTypes feature)
        {
            return feature != FeatureTypes.None && feature != FeatureTypes.Conversion;
        }

        /// <summary>
        /// CheckFeatureState runs first and raises its events. A feature without a tracker yields
        /// NotYetDetermined, so this returns false before the map is indexed.
        /// </summary>
        public bool CanRunFeatureForMachine(FeatureTypes feature, string hostFqdn, string hostConnectionName)
        {
            var validationState = CheckFeatureState(feature);
            if (validationState != LicenseValidationType.TrialValid &&
                validationState != LicenseValidationType.Valid)
            {
                return false;
            }

            return IsHostLicensedForFeature(hostFqdn, hostConnectionName, feature);
        }


        /// <summary>
        /// Returns false for None and Conversion without looking at their trackers. For any other
        /// feature without a tracker, the indexer throws.
        /// </summary>
        public bool IsHostLicensedForFeature(string hostFQDN, string hostConnectionName, FeatureTypes feature)
        {
            if (!IsLicensedFeatureAvailable(feature))
                return false;

            var featureHostTracker = _featureTrackerMap[feature];

            // first, try to look it up by its FQDN
            var host = featureHostTracker.FindHost(hostFQDN);

            // if not found, try to also look it up by its connection (IP/Name) as we might be dealing with an unmanaged/legacy license
            if (host == null && !string.IsNullOrEmpty(hostConnectionName) && hostConnectionName != hostFQDN)
            {
                host = featureHostTracker.FindHost(hostConnectionName);
            }

            return host != null;
        }

        /// <summary>
        /// Each live tracker's Calendar is replaced before its values are read, and the new
        /// calendar stays set after this call returns.
        /// </summary>
        public List<LicenseFeature> GetAllLicenseFeatures(System.Globalization.Calendar calendar)
        {
            var licenseFeatures = new List<LicenseFeature>();
            foreach (var tracker in _featureTrackerMap)
            {
                var featureHostTracker = tracker.Value;
                featureHostTracker.Calendar = calendar;
                var licenseFeature = new LicenseFeature(
                    featureHostTracker.Feature,
                    featureHostTracker.Version,
                    featureHostTracker.Length,
                    featureHostTracker.CpusAllowed,
                    featureHostTracker.CpuSocketsUsedByHosts,
                    featureHostTracker.MachinesAllowed,
                    featureHostTracker.MachinesUsed,
                    featureHostTracker.TrialDaysAllowed,
                    featureHostTracker.TrialDaysLeft,
                    featureHostTracker.Expiration);

                licenseFeatures.Add(licenseFeature);

            }

            return licenseFeatures;
        }

        /// <summary>
        /// Uses the calendar of the current thread's UI culture.
        /// </summary>
        public List<LicenseFeature> GetAllLicenseFeatures()
        {
            return GetAllLicenseFeatures(System.Threading.Thread.CurrentThread.CurrentUICulture.Calendar);
        }

        /// <summary>
        /// Returns a new list of the keys, so callers can remove map entries while looping over it,
        /// as CleanupLegacyLicenses does.
        /// </summary>
        public List<FeatureTypes> AvailableFeatures
        {
            get { return _featureTrackerMap.Keys.ToList(); }
        }

        /// <summary>
        /// Dry run for a candidate license: it parses without installing, builds throwaway trackers
        /// and reports each feature's allowances next to the sockets currently used under the live
        /// map. The parse still overwrites _licNumber and _companyName.
        /// </summary>
        public List<LicenseFeature> ValidateLicenseFile(string licenseContent)
        {
            // Throwaway trackers; the live map is only read.
            var tempFeatureTrackmap = new Dictionary<FeatureTypes, FeatureHostTracker>();
            var licenseFeatures = new List<LicenseFeature>();
            LicenseDescriptor license;

            try
            {
                license = ConvertQllToDescriptor(licenseContent);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Validate license error: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }

            if (license == null)
            {
                return licenseFeatures;
            }

            foreach (var feature in license.Features)
            {
                // When a license lists the same feature twice, the first entry is kept.
                if (!tempFeatureTrackmap.ContainsKey(feature.FeatureType))
                {
                    var tempFeatureTrack = new FeatureHostTracker(feature.FeatureType, licenseContent, _assemblyGuid, license.ToXml());
                    tempFeatureTrackmap[feature.FeatureType] = tempFeatureTrack;
                }
            }

            foreach (var tracker in tempFeatureTrackmap)
            {
                var featureHostTracker = tracker.Value;
                var cpuSocketsUsed = 0;
                // Usage comes from the live tracker of the same feature when one exists.
                if (_featureTrackerMap.ContainsKey(tracker.Key))
                {
                    cpuSocketsUsed = _featureTrackerMap[tracker.Key].CpuSocketsUsedByHosts;
                }
                else
                {
                    // See if the new license has the new enumeration key for the the cpu counter
                    FeatureTypes? key = null;
                    // Otherwise a new-license key of None takes the live Backup usage and
                    // Conversion takes the live Replication usage. For example, a None feature
                    // with a live Backup tracker using 6 sockets reports 6; any other key reports
                    // 0.
                    switch (tracker.Key)
                    {
                        case FeatureTypes.None:
                            key = FeatureTypes.Backup;
                            break;
                        case FeatureTypes.Conversion:
                            key = FeatureTypes.Replication;
                            break;
                    }

                    if (key.HasValue && _featureTrackerMap.ContainsKey(key.Value))
                    {
                        cpuSocketsUsed = _featureTrackerMap[key.Value].CpuSocketsUsedByHosts;
                    }
                    
                } 

                // Machine usage and trial figures come from the new throwaway tracker, unlike the
                // socket usage.
                var licenseFeature = new LicenseFeature(
                    featureHostTracker.Feature,
                    featureHostTracker.Version,
                    featureHostTracker.Length,
                    featureHostTracker.CpusAllowed,
                    cpuSocketsUsed,
                    featureHostTracker.MachinesAllowed,
                    featureHostTracker.MachinesUsed,
                    featureHostTracker.TrialDaysAllowed,
                    featureHostTracker.TrialDaysLeft,
                    featureHostTracker.Expiration);

                licenseFeatures.Add(licenseFeature);
            }

            return licenseFeatures;
        }

        /// <summary>
        /// Installs a license and rebuilds the trackers from it. It returns null when installing or
        /// converting fails; the failure is logged as a warning, not thrown. On success it returns
        /// the hosts InternalAudit had to unlicense for capacity.
        /// </summary>
        public List<string> ImportLicenseFile(string licenseContent)
        {
            LicenseDescriptor license = null;
            QuestSoftware.Licensing.AeLicenseInfo2 newLicense = null;

            try
            {
                newLicense = SaveNewLicense(licenseContent);
                if (newLicense != null)
                {
                    license = ConvertQllToDescriptor(newLicense);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteWarning("License import failed ({0}).", ex.Message);
            }

            // A null from SaveNewLicense (trial install with QLL_FILE_NOT_FOUND) also ends here
            // with null.
            if (license == null || newLicense == null) return null;

            foreach (var feature in license.Features)
            {
                var featureHostTracker = new FeatureHostTracker(feature.FeatureType, newLicense.LicenseText, _assemblyGuid, license.ToXml());
                // With conversion on, a new Backup or Replication tracker takes over hosts from a
                // None or Conversion tracker when no tracker of its own feature exists yet.
                UpdateFeatureFromLicense(featureHostTracker, feature.FeatureType, true);
            }

            // Pro's first feature is Professional Backup, so Pro keeps all trackers. For example,
            // a Standard license makes CleanupLegacyLicenses(Backup) drop every tracker except
            // Backup.
            if (license.Features[0].Version != VersionTypes.Professional)
                CleanupLegacyLicenses(license.Features[0].FeatureType);

            // The audit runs before the full save, so hosts it removes are already gone when every
            // tracker is written.
            var hostsChanged = InternalAudit();
            SaveLicensedHosts();
            // The stored license files and the legacy record are cleared because the installed
            // license now lives in the license file that LoadLicenses reads first.
            _licenseData.DeleteAllLicenseFiles();
            _licenseData.DeleteLegacy(LEGACY_PRODUCT_NAME);
            // Raised after everything has been saved, so listeners see the final state.
            _clientManager.OnLicensesChanged(new LicensesChangedEventArgs());
            return hostsChanged;
        }
        
        /// <summary>
        /// Returns only host names; the indexer throws for a feature without a tracker.
        /// </summary>
        public List<string> GetHostsLicensedForFeature(FeatureTypes feature)
        {
            var featureHostTracker = _featureTrackerMap[feature];

            var hostsByFeature = featureHostTracker.GetAllFeatureHosts();

            return hostsByFeature.Select(fh => fh.Host).ToList();
        }
        #endregion

        #region Private
        /// <summary>
        /// Installs featureHostTracker in the map and moves hosts from the tracker it supersedes.
        /// With conversion, a Backup tracker takes over hosts from None and Replication from
        /// Conversion. Those hosts are unlicensed from the old key and the old key is removed. For
        /// example, None holding A=2 and B=4, on importing Backup, leaves Backup holding A=2 and
        /// B=4 and no None entry.
        /// </summary>
        private void UpdateFeatureFromLicense(FeatureHostTracker featureHostTracker, FeatureTypes featureType, bool attemptFeatureConversion)
        {
            var tmpFeatureType = featureType;

            // if there's another license type, meaning legacy or another version of ixlevan licensed features
            FeatureTypes? conversionFeatureType = null;
            // Conversion is attempted only when the new feature has no tracker of its own;
            // otherwise hosts come from the tracker with the same feature.
            if(attemptFeatureConversion && !_featureTrackerMap.ContainsKey(tmpFeatureType))
            {
                var type = tmpFeatureType;
                switch (type)
                {
                    case FeatureTypes.Backup:
                        conversionFeatureType = FeatureTypes.None;
                        break;
                    case FeatureTypes.Replication:
                        conversionFeatureType = FeatureTypes.Conversion;
                        break;
                }

                if (conversionFeatureType != null)
                {
                    tmpFeatureType = conversionFeatureType.Value;
                }
            }

            // transfer previously licensed host/sockets
            if(_featureTrackerMap.ContainsKey(tmpFeatureType))
            {
                // Reads the superseded tracker before it is replaced or removed below.
                var oldFeatureHostTracker = _featureTrackerMap[tmpFeatureType];

                List<FeatureHost> hostsFeatureValues = null;
                if (oldFeatureHostTracker != null)
                {
                    hostsFeatureValues = oldFeatureHostTracker.GetAllFeatureHosts();
                }

                // A superseded tracker with no hosts is still replaced or removed.
                if (hostsFeatureValues != null && hostsFeatureValues.Count > 0)
                {
                    // we have existing license information, apply it to the new tracker
                    if (attemptFeatureConversion && conversionFeatureType != null)
                    {
                        // adjust all CPU counts to convert format
                        var hosts = new List<string>();
                        foreach (var hostFeatureTriple in hostsFeatureValues)
                        {
                            featureHostTracker.AddUpdateHost(hostFeatureTriple.Host, hostFeatureTriple.CpusUsed);
                            hosts.Add(hostFeatureTriple.Host);
                        }
                        
                        // clean the legacy suite, since we converted to new features/license mapping
                        foreach (var host in hosts)
                        {
                            // Each removal notifies with a Warning and saves the old feature's
                            // rows, unless a batch is open, so the old feature's database rows end
                            // up empty.
                            UnlicenseHostForFeature(host, null, tmpFeatureType);
                        }
                    }
                    else
                    {
                        // just transfer the CPU count by host
                        featureHostTracker.AddUpdateHost(hostsFeatureValues);
                    }
                }

                // we converted, clean...
                if(conversionFeatureType != null)
                {
                    // Drops the legacy key after its hosts moved, so only the new feature remains.
                    _featureTrackerMap.Remove(tmpFeatureType);
                }
            }

            // In the conversion case tmpFeatureType names the old key, so the new tracker is
            // stored under the original featureType.
            if (conversionFeatureType == null)
            {
                _featureTrackerMap[tmpFeatureType] = featureHostTracker;
            }else
            {
                _featureTrackerMap[featureType] = featureHostTracker;
            }
        }


        /// <summary>
        /// Strips every feature other than the given one. Hosts are unlicensed inside a batch, each
        /// gets a Warning notification, everything is saved, and then the tracker is dropped. The
        /// save runs while the tracker is still mapped, so its database rows are written without
        /// the removed hosts.
        /// </summary>
        private void CleanupLegacyLicenses(FeatureTypes validLicensedFeature)
        {
            // remove all licensed hosts for the other FT, we have a good one
            foreach (var featureType in this.AvailableFeatures)
            {
                // AvailableFeatures is a snapshot, so removing map entries inside this loop is
                // allowed.
                if (featureType == validLicensedFeature) continue;

                var hostsFor = this._featureTrackerMap[featureType].GetAllFeatureHosts();

                // work from a copy
                var hostsForCopy = new List<FeatureHost>(hostsFor);
                // The batch suppresses UnlicenseHostForFeature's own notification and save; one
                // explicit notification per host follows instead.
                this.BeginNoCommit();
                foreach (var fh in hostsForCopy)
                {
                    // False for the None and Conversion keys, so their hosts are not unlicensed
                    // one by one here; their trackers are still removed below.
                    if (this.IsHostLicensedForFeature(fh.Host, null, featureType))
                    {
                        this.UnlicenseHostForFeature(fh.Host, null, featureType);

                        // send notification out
                        this._clientManager.OnHostLicenseChange(
                            new HostLicenseChangeEventArgs(fh.Host, "",
                                HostLicenseChangeEventArgs.NotificationTypes.Warning,
                                featureType));
                    }
                }
                // Saves every tracker, including the one about to be removed.
                this.EndNoCommit(true);

                // remove the feature tracker
                this._featureTrackerMap.Remove(featureType);
            }
        }
        #endregion

        /// <summary>
        /// Each tick reruns the whole load sequence from LoadLicenses.
        /// </summary>
        private void TimeToExpireElapsed(object sender, ElapsedEventArgs e)
        {
            LoadLicenses();
        }

        /// <summary>
        /// Raises the local event first and then forwards the same arguments to the client manager.
        /// </summary>
        protected void OnLicenseValid(string message)
        {
            var eventArgs = new LicenseValidEventArgs(message);
            if (LicenseValidEvent != null)
                LicenseValidEvent(this, eventArgs);

            _clientManager.OnLicenseValid(eventArgs);
        }

        /// <summary>
        /// Same order as OnLicenseValid, with the feature carried in the arguments.
        /// </summary>
        protected void OnLicenseInvalid(string message, FeatureTypes feature)
        {
            var eventArgs = new LicenseInvalidEventArgs(message, feature);
            if (LicenseInvalidEvent != null)
                LicenseInvalidEvent(this, eventArgs);
            
            _clientManager.OnLicenseInvalid(eventArgs);
        }

        /// <summary>
        /// Forwards the message to the client manager only; no local event is raised.
        /// </summary>
        protected void OnLicenseValidationMessage(string message)
        {
            _clientManager.OnLicenseValidationMessage(new LicenseValidationMessageEventArgs(message));
        }
        
        /// <summary>
        /// Any exception from the factory becomes null, which LoadLicenses logs as a failed legacy
        /// parse.
        /// </summary>
        private ILicenseBE ParseLegacy(byte[] legacyByteArray)
        {
            try
            {
                return _licenseFactory.CreateNewLicenseBE(legacyByteArray);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the GuidAttribute of the assembly that defines this class and throws with the
        /// localized LicenseGuidMissing text when there is none.
        /// </summary>
        private void SetAssemblyGuid()
        {
            // Only the first attribute is used.
            var attributes = GetType().Assembly.GetCustomAttributes(typeof(GuidAttribute), false);
            if (attributes.Length > 0)
            {
                var assemblyGuidAttribute = (GuidAttribute)attributes[0];
                _assemblyGuid = new Guid(assemblyGuidAttribute.Value);
                Logger.Get().WriteDebug("Assembly guid set for licensing: {0}", _assemblyGuid);
            }
            else
            {
                throw new Exception(ixleVanCommonStrings.LicenseGuidMissing);
            }
        }

        /// <summary>
        /// Installs license text through QLLWrapper and writes the installed text to
        /// _licenseFileName, replacing any earlier file. It returns the installed license, or null
        /// in the single tolerated case.
        /// </summary>
        private QuestSoftware.Licensing.AeLicenseInfo2 SaveNewLicense(string licenseContent)
        {
            Logger.Get().EnterMethod("LicensingService::SaveNewLicenseFiles");

            try
            {
                QuestSoftware.Licensing.AeLicenseInfo2 newLicense;

                try
                {
                    // Parsing the product info and installing are in one try, so a failure in
                    // either goes through the filter below.
                    var newProduct = QLLWrapper.GetProductInfoFromLicenseString(licenseContent);
                    newLicense = QLLWrapper.InstallLicenseFromContent(newProduct, licenseContent);
                }
                catch(Exception ex)
                {
                    // tell the consuming code that the license is invalid
                    if(licenseContent != Properties.Resources.TrialLicense) throw;
                    if( !(ex is COMException)) throw;
                    if( (ex as COMException).ErrorCode != QLL_FILE_NOT_FOUND) throw;
                    
                    // Reached only for the embedded trial text failing with a COMException whose
                    // ErrorCode is QLL_FILE_NOT_FOUND; every other failure was rethrown above and
                    // is logged by the outer catch.
                    Logger.Get().WriteError("Save new license error: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    newLicense = null;    
                }
                

                // Nothing is written when installation yielded no license, so an existing file
                // stays untouched.
                if(newLicense != null)
                    File.WriteAllText(_licenseFileName, newLicense.LicenseText);   // Save the license to the new file format

                return newLicense;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Save new license error: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                Logger.Get().LeaveMethod("LicensingService::SaveNewLicenseFiles");
            }
        }

        /// <summary>
        /// Saves every tracker in turn; the first failure stops the loop and is rethrown after
        /// logging.
        /// </summary>
        private void SaveLicensedHosts()
        {
            Logger.Get().EnterMethod("LicensingService::Save");

            try
            {
                foreach (var featureHostTracker in _featureTrackerMap.Values)
                {
                    SaveLicensedHosts(featureHostTracker);
                }
            }
            catch (Exception ex)
            { 
                Logger.Get().WriteError("Save license host error: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                Logger.Get().LeaveMethod("LicensingService::Save");
            }
        }

        /// <summary>
        /// Replaces the saved rows of one feature with the tracker's current hosts.
        /// </summary>
        private void SaveLicensedHosts(FeatureHostTracker featureHostTracker)
        {
            Logger.Get().EnterMethod("LicensingService::SaveHosts");

            try
            {
                var hostsByFeature = featureHostTracker.GetAllFeatureHosts();

                // Each FeatureHost contributes its Value as the row to persist.
                var licFeatureHosts = hostsByFeature.Select(featureHost => featureHost.Value).ToList();

                // The feature's enum name is the key, and it must match what LoadLicenses compares
                // against FeatureName.
                _licenseData.SaveHostsForFeature(featureHostTracker.Feature.ToString(), licFeatureHosts);
            }
            finally
            {
                Logger.Get().LeaveMethod("LicensingService::SaveHosts");
            }
        }

        /// <summary>
        /// Brings each valid feature back within its allowance after a license change. Hosts whose
        /// tracked count differs from the snapshot are unlicensed and replayed afterwards. Other
        /// hosts are removed in list order while validation still fails, so with hosts A, B and C
        /// where removing A makes usage valid, only A is removed. The result lists the
        /// over-capacity removals once each.
        /// </summary>
        private List<string> InternalAudit()
        {
            var hostsChanged = new List<string>();

            foreach (var feature in AvailableFeatures)
            {
                var hostsByFeature = _featureTrackerMap[feature].GetAllFeatureHosts();
                var hostsByFeatureCopy = new List<FeatureHost>(hostsByFeature);

                // Also raises the valid or invalid events and, for features that are no longer
                // valid, clears their hosts in memory, which the full save in ImportLicenseFile
                // then persists.
                var normalizedFeatureState = CheckFeatureState(feature);
                if (normalizedFeatureState == LicenseValidationType.Valid ||
                    normalizedFeatureState == LicenseValidationType.TrialValid)
                {

                    var reducedSocketHosts = new Dictionary<string, int>();
                    var hostsRemoved = 0;
                    // Tracks whether current usage fits. It is recomputed after every removal so
                    // later hosts stop being removed once it passes.
                    var isValid = ValidateCpuSocketsUsedForFeature(feature);

                    // turn off host change notification (for internal changes)
                    this.BeginNoCommit();
                    // Iterates the copy because UnlicenseHostForFeature removes entries from the
                    // tracker's own collection.
                    foreach (var host in hostsByFeatureCopy)
                    {
                        // might have been removed in an earlier iteration
                        if (!IsHostLicensedForFeature(host.Host, null, feature)) continue;

                        // Compares the live tracked count with the snapshot value taken before
                        // this loop.
                        var actualCpusUsedForHost = GetCpuSocketsUsedOnHostForFeature(host.Host, null, feature);
                        // A differing count is removed and queued for replay instead of being
                        // reported as lost.
                        if (actualCpusUsedForHost != host.CpusUsed)
                        {
                            UnlicenseHostForFeature(host.Host, null, feature);
                            isValid = ValidateCpuSocketsUsedForFeature(feature);
                            
                            // remember, so we can replay the license
                            reducedSocketHosts.Add(host.Host, host.CpusUsed);
                        }
                        else if (!isValid)
                        {
                            // Over capacity: this host is dropped for good and reported with a
                            // Warning notification.
                            UnlicenseHostForFeature(host.Host, null, feature);
                            isValid = ValidateCpuSocketsUsedForFeature(feature);

                            hostsRemoved++;
                            hostsChanged.Add(host.Host);

                            this._clientManager.OnHostLicenseChange(new HostLicenseChangeEventArgs(host.Host, "", HostLicenseChangeEventArgs.NotificationTypes.Warning, feature));
                        }
                    }
                    // Notification trigger
                    this.EndNoCommit(true);

                    // Add back the licenses we can
                    hostsRemoved += reducedSocketHosts.Count;
                    // Replay happens outside the batch, so re-licensed hosts are announced and
                    // saved by LicenseHostsForFeature itself.
                    if (hostsRemoved > 0 && AvailableCpuSocketsForFeature(feature) > 0)
                    {
                        // The replay's return value is the number re-licensed, so hostsRemoved
                        // ends as the net loss for this feature.
                        hostsRemoved -= this.LicenseHostsForFeature(feature, reducedSocketHosts.ToArray());
                    }

                    if (hostsRemoved > 0)
                    {
                        // Raised once per feature that ended with a net loss of hosts.
                        _clientManager.OnLicensesChanged(new LicensesChangedEventArgs());
                    }
                }
            }

            // Distinct removes repeats when the same host was dropped under several features.
            return hostsChanged.Distinct().ToList();
        }

    }
}
