/*
 * Tracks which hosts use one licensed feature and how many CPU sockets or machines each uses, and
 * compares those totals with the limits in the feature's license. The constructor picks the source
 * of those limits: a legacy license entity, or license descriptor xml that the private Descriptor
 * property re-parses on every read. Hosts are added, updated, looked up and removed by name, and
 * every access to the host list goes through _featureHostLocker. The validation methods and
 * CheckState then combine the summed usage, the licensed counts and the trial or term dates.
 * Expiration dates are converted with a static Calendar that all trackers share.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Zalvitec.Licensing;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.ixleVan.Facade.Legacy.Licensing;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Licensing
{
    public class FeatureHostTracker
    {
        private readonly FeatureTypes _feature;
        /// <summary>
        /// Shared host pool for this feature; every read or write of the list is done while holding
        /// _featureHostLocker.
        /// </summary>
        private readonly List<FeatureHost> _featureHosts = new List<FeatureHost>();
        private object _featureHostLocker = new object();
        private readonly bool _isLegacy;
        private const string REG_KEY_TRIAL_DATEPATH = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones\Arabic Standard Time";
        private readonly string _licenseFileForFeature;
        private readonly string _licenseDesciptorXml;
        private readonly Guid _applicationGuid;
        /// <summary>
        /// Static, so it is initialised once from the UI culture of the first thread that touches
        /// the class, and setting Calendar on any tracker changes the conversion for all of them.
        /// </summary>
        private static Calendar _calendar = Thread.CurrentThread.CurrentUICulture.Calendar;
        private readonly ILicenseBE _legacyLicense;

        /// <summary>
        /// Constructor for NON legacy licenses.
        /// </summary>
        /// <param name="featureToTrack"></param>
        /// <param name="licenseFileForFeature"></param>
        /// <param name="applicationGuid"></param>
        /// <param name="LicenseDesciptorXml"> </param>
        public FeatureHostTracker(FeatureTypes featureToTrack, string licenseFileForFeature, Guid applicationGuid, string LicenseDesciptorXml)
        {
            _feature = featureToTrack;
            _licenseFileForFeature = licenseFileForFeature;
            _licenseDesciptorXml = LicenseDesciptorXml;
            _applicationGuid = applicationGuid;
        }

        /// <summary>
        /// Constructor for LEGACY license types.
        /// </summary>
        /// <param name="featureToTrack"></param>
        /// <param name="applicationGuid"></param>
        /// <param name="legacyLicense"></param>
        public FeatureHostTracker(FeatureTypes featureToTrack, Guid applicationGuid, ILicenseBE legacyLicense)
        {
            // Legacy mode takes counts and trial data from legacyLicense and leaves both the
            // license file path and the descriptor xml null.
            _feature = featureToTrack;
            _licenseFileForFeature = null;
            _applicationGuid = applicationGuid;
            _isLegacy = true;
            _legacyLicense = legacyLicense;
        }

        public FeatureTypes Feature
        {
            get
            {
                return _feature;
            }
        }

        public VersionTypes Version
        {
            get
            {
                // Legacy licenses always report the Pro version; other licenses read the version
                // of the first matching feature in the descriptor.
                if(!_isLegacy)
                    return Descriptor.Version;
                
                return VersionTypes.ixleVanPro;
            }
        }

        public bool IsLegacy
        {
            get { return _isLegacy; }
        }

        public int CpusAllowed
        {
            get
            {
                if(!_isLegacy)
                    return Descriptor.CpuCount;
                
                // Legacy CPU limits come from the legacy entity; otherwise the value is the sum
                // over every matching feature entry, built in Descriptor.
                return _legacyLicense.License.CPUsAllowed;
            }
        }

        public bool IsTrial
        {
            get
            {
                // A legacy license counts as a trial only when its license object is of the trial
                // license type.
                if(_isLegacy)
                    return _legacyLicense.License is ZalvitecixleVanTrialLicense;
                
                return Descriptor.Trial != null;
            }
        }

        public bool IsTerm
        {
            get
            {
                if(_isLegacy)
                    return false;

                return Descriptor.Term != null;
            }
        }

        public LengthTypes Length
        {
            get
            {
                if(_isLegacy)
                {
                    if(_legacyLicense.License is ZalvitecixleVanTrialLicense)
                        return LengthTypes.Trial;
                    
                    return LengthTypes.Permanent;
                }

                // Trial is checked before Term, so a descriptor that carries both is reported as a
                // trial.
                if(Descriptor.Trial != null)
                    return LengthTypes.Trial;
                
                if(Descriptor.Term != null)
                    return LengthTypes.Term;

                return LengthTypes.Permanent;
            }
        }

        /// <summary>
        /// The feature descriptor built from the license xml, with the counts of all
        /// matching features summed up.
        /// </summary>
        private FeatureDescriptor Descriptor
        {
            get
            {
                LicenseDescriptor licenseDescriptor;

                // Every property that reads Descriptor parses the xml again, so one CheckState
                // call parses it several times.
                if(_isLegacy)
                    licenseDescriptor = LicenseFile.ParseLicenseXml(_licenseFileForFeature);
                else
                    licenseDescriptor = new LicenseDescriptor(_licenseDesciptorXml);

                // The xml must contain at least one feature of this type, because features[0]
                // below throws on an empty list.
                List<FeatureDescriptor> features = licenseDescriptor.Features.FindAll(
                    f => f.FeatureType == Feature);

                // Type, version, installation date, trial and term are copied from the first match
                // only, while the CPU and machine counts are summed over all matches.
                FeatureDescriptor features2 = new FeatureDescriptor();

                features2.FeatureType = features[0].FeatureType;
                features2.Trial = features[0].Trial;

                // Trial is the same object as in the freshly parsed descriptor, so its date is
                // converted in place, and only once per parse.
                if (features2.Trial != null) features2.Trial.ExpirationDate = LanguageUtilities.ConvertGregorianToLocal(features2.Trial.ExpirationDate, Calendar);

                features2.Version = features[0].Version;
                features2.InstallationDate = features[0].InstallationDate;
                features2.Term = features[0].Term;

                if (features2.Term != null) features2.Term.ExpirationDate = LanguageUtilities.ConvertGregorianToLocal(features2.Term.ExpirationDate, Calendar);

                // Example: two entries for this feature with 2 and 4 CPUs give CpuCount 6; the
                // same addition is done for the machine counts.
                foreach (FeatureDescriptor descriptor in features)
                {
                    features2.CpuCount += descriptor.CpuCount;
                    features2.MachineCount += descriptor.MachineCount;
                }

                return features2;
            }
        }

        /// <summary>
        /// Number of powers of 2 the license has been extended.
        /// </summary>
        private int Extension
        {
            get
            {
                // Non-trial and legacy licenses both report -1; only a non-legacy trial reports
                // the descriptor's extension value.
                if(!IsTrial)
                    return -1; //Unlimited usage  

                if(_isLegacy)
                    return -1; //No extensions except in WCF

                return Descriptor.Trial.Extension;
            }
        }
        
        /// <summary>
        /// The expiration on the feature license
        /// </summary>
        public DateTime Expiration
        {
            get
            {
                // Legacy licenses and permanent licenses have no stored expiry, so the current
                // time is returned for them.
                if(_isLegacy)
                    return DateTime.Now;

                if(IsTrial)
                    return Descriptor.Trial.ExpirationDate;
                
                if(IsTerm)
                    return Descriptor.Term.ExpirationDate;
                    
                return DateTime.Now;
            }
        }

        /// <summary>
        /// trail length in days
        /// </summary>
        public int TrialDaysAllowed
        {
            get
            {
                if(!IsTrial)
                    return -1;

                if(_isLegacy)
                {
                    var license = _legacyLicense.License as ZalvitecixleVanTrialLicense;
                    // IsTrial already confirmed the trial type, so the cast should succeed; the
                    // null branch still returns 0.
                    if(license == null)
                        return 0;

                    return license.TrialDaysAllowed;
                }

                return Descriptor.Trial.TrialPeriod;
            }
        }

        /// <summary>
        /// Difference of TrialDaysAllowed minus days passed since the trial started.
        /// </summary>
        public int TrialDaysLeft
        {
            get
            {
                if(!IsTrial)
                    return -1;

                // For a legacy trial the count comes straight from the legacy license; for other
                // trials it is TrialPeriod minus TrialDaysUsed.
                int daysLeft = 0;
                if(_isLegacy)
                {
                    var license = _legacyLicense.License as ZalvitecixleVanTrialLicense;
                    if(license != null)
                        daysLeft = license.TrialDaysLeft;
                }
                else
                {
                    daysLeft = Descriptor.Trial.TrialPeriod - TrialDaysUsed();
                }

                // The result is never negative: a trial that is past its end reports 0 and not a
                // negative count.
                if(daysLeft <= 0)
                    return 0;

                return daysLeft;
            }
        }

        /// <summary>
        /// Cpu sockets used by all the hosts using this feature
        /// </summary>
        public int CpuSocketsUsedByHosts
        {
            get
            {
                int cpuSocketsUsedByHosts = 0;
                lock(_featureHostLocker)
                {
                    foreach (FeatureHost host in _featureHosts)
                    {
                        // Machine-type features add nothing here, because for them CpusUsed counts
                        // machines and is summed by MachinesUsed.
                        if(Feature != FeatureTypes.ixleVanPro_Machine)
                            cpuSocketsUsedByHosts += host.CpusUsed;
                    }                    
                }
                return cpuSocketsUsedByHosts;
            }
        }

        /// <summary>
        /// The number of machines allowed
        /// </summary>
        public int MachinesAllowed
        {
            get
            {
                if(!_isLegacy)
                    return Descriptor.MachineCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// The number of machines used
        /// </summary>
        public int MachinesUsed
        {
            get
            {
                int machinesUsed = 0;
                lock (_featureHostLocker)
                {
                    foreach (FeatureHost host in _featureHosts)
                    {
                        // For the machine feature each host's CpusUsed is its machine count, e.g.
                        // hosts with 1 and 2 give 3; every other feature gives 0.
                        if(Feature == FeatureTypes.ixleVanPro_Machine)
                            machinesUsed += host.CpusUsed;
                    }
                }
                return machinesUsed;
            }
        }

        /// <summary>
        /// Cpu sockets allowed minus the sockets used by the hosts.
        /// </summary>
        public int AvailableCpuSockets
        {
            get
            {
                // Can go negative when hosts report more sockets than the license allows, e.g. 4
                // allowed and 6 used gives -2.
                return CpusAllowed - CpuSocketsUsedByHosts;
            }
        }

        public ILicenseBE LegacyLicenseBizEntity
        {
            get
            {
                return _legacyLicense;
            }
        }

        /// <summary>
        /// Calendar used to convert the expiration dates.
        /// </summary>
        public Calendar Calendar
        {
            get
            {
                return _calendar;
            }
            set
            {
                // Setting this changes the shared static, so later descriptor reads on every
                // tracker use the new calendar.
                _calendar = value;
            }
        }

        /// <summary>
        /// Checks the state of the feature.
        /// </summary>
        /// <returns></returns>
        public LicenseValidationType CheckState()
        {
            // Starts as Valid and is lowered to NotYetDetermined only if the xml fails to load.
            LicenseValidationType state = LicenseValidationType.Valid;

            if (!ValidateFeatureLicense())
            {
                state = LicenseValidationType.NotYetDetermined;
            }

            // A trial or term result replaces NotYetDetermined, so that value is returned only for
            // a permanent license whose xml does not load.
            if (IsTrial)
            {
                state = TrialState();
            }
            else if (IsTerm)
            {
                state = TermState();
            }

            return state;
        }

        /// <summary>
        /// Adds a host for license pool tracking.
        /// </summary>
        /// <param name="hostFQDN">host to add or update</param>
        /// <param name="cpusUsed">number of cpu sockets used</param>
        public void AddUpdateHost(string hostFQDN, int cpusUsed)
        {
            Logger.Get().EnterMethod("FeatureHostTracker::AddUpdateHost");
            try
            {
                // hostFQDN must not be null while any host is tracked, because FindHost
                // upper-cases it for each comparison.
                FeatureHost host = FindHost(hostFQDN);
                if (host == null)
                {
                    // The record starts with no CPU count, and the count is then set through the
                    // FeatureHost wrapper.
                    host = new FeatureHost(new LicenseFeatureHost()
                    {
                        CpusUsed = null,
                        FeatureName = Feature.ToString(),
                        Host = hostFQDN
                    });

                    host.CpusUsed = cpusUsed;

                    // The lookup above and this add each take the lock separately.
                    lock(_featureHostLocker )
                        _featureHosts.Add(host);

                    Logger.Get().WriteDebug("Host {0} for feature {1} successfully added, cpu's used = {2}.", hostFQDN, Feature.ToString(), cpusUsed);
                }
                else
                {
                    host.CpusUsed = cpusUsed;
                        Logger.Get().WriteDebug("Host {0} for feature {1} successfully updated cpu's used to {2}.", hostFQDN, Feature.ToString(), cpusUsed);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("FeatureHostTracker::AddUpdateHost");
            }
        }    

        public void AddUpdateHost(ILicenseFeatureHost featureHost)
        {
            FeatureHost host = FindHost(featureHost.Host);
            if (host == null)
            {
                lock (_featureHostLocker)
                {
                    _featureHosts.Add(new FeatureHost(featureHost));
                }
            }
            else
            {
                // A temporary wrapper is built only to read the count from featureHost; the stored
                // entry keeps its own record and only its CPU count changes.
                host.CpusUsed = new FeatureHost(featureHost).CpusUsed;
            }
        }

        public void AddUpdateHost(List<FeatureHost> featureHosts)
        {
            foreach (FeatureHost featurHost in featureHosts)
            {
                // If the list has two entries with the same name, differing only in case or not at
                // all, the first is added and the later one only overwrites its CPU count.
                FeatureHost host = FindHost(featurHost.Host);
                if (host == null)
                {
                    lock (_featureHostLocker)
                    {
                        // The caller's FeatureHost instance itself is stored, so later changes to
                        // it are seen by this tracker.
                        _featureHosts.Add(featurHost);
                    }
                }
                else
                {
                    host.CpusUsed = featurHost.CpusUsed;
                }
            }
        }

        /// <summary>
        /// Removes a host from the license pool for this feature
        /// </summary>
        /// <param name="hostFQDN">host to remove</param>
        public ILicenseFeatureHost RemoveHost(string hostFQDN)
        {
            Logger.Get().EnterMethod("FeatureHostTracker::RemoveHost");
            try
            {
                // Returns null and only logs a warning when no host matches; names are matched
                // ignoring case.
                FeatureHost host = FindHost(hostFQDN);
                if (host == null)
                {
                    Logger.Get().WriteWarning("Host {0} not found for feature {1}, unable to remove.", hostFQDN, Feature.ToString());
                    return null;
                }
                Logger.Get().WriteDebug("Host {0} was successfully removed for feature {1}.", hostFQDN, Feature.ToString());
                
                lock(_featureHostLocker )
                    _featureHosts.Remove(host);

                // Hands back the removed entry's Value so the caller still has the host record
                // after it leaves the pool.
                return host.Value;
            }
            finally
            {
                Logger.Get().LeaveMethod("FeatureHostTracker::RemoveHost");
            }
        }
        
        public void RemoveAllHosts()
        {
            // Clears only the in-memory pool; the licensed counts are unaffected.
            lock(_featureHostLocker )
                _featureHosts.Clear();
        }

        public FeatureHost FindHost(string hostFQDN)
        {
            FeatureHost host;
            lock (_featureHostLocker)
            {
                // The comparison upper-cases both names with the invariant culture, so "Host.A"
                // and "host.a" are the same host; it returns null when nothing matches.
                host = _featureHosts.Find(delegate(FeatureHost f) { return f.Host.ToUpperInvariant() == hostFQDN.ToUpperInvariant(); });
            }
            return host;
        }

        /// <summary>
        /// Checks to see if the number of cpu sockets used by ixleVan are less than cpu's allotted for feature
        /// Depending what the value of 'throwException' is becomes what to do if the test fails, 
        /// ex: bool b = ValidateCpuSocketsUsed(0, true) or ValidateCpuSocketsUsed(0, false).
        /// </summary>
        /// <param name="additionalSocketsToAdd">number of instances that will be added</param>
        /// <param name="throwException">throw exception if validation fails, false if not</param>
        /// <returns>true if less than allotted, false if more</returns>
        public bool ValidateCpuSocketsUsed(int additionalSocketsToAdd, bool throwException)
        {
            // Reaching the limit exactly passes: with 4 allowed and 2 used, adding 2 gives 4 and
            // returns true, while adding 3 gives 5 and fails.
            if (CpuSocketsUsedByHosts + additionalSocketsToAdd > CpusAllowed)
            {
                if (throwException)
                    throw new ZalvitecLicenseException(LicenseExceptionType.FeatureNotLicensed,
                                                         ixleVanCommonStrings.LicenseValidationCpuSocketsUsedExceeded, this);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks to see if the number of machines used by ixleVan are less than machines allotted for feature
        /// Depending what the value of 'throwException' is becomes what to do if the test fails, 
        /// ex: bool b = ValidateMachinesUsed(0, true) or ValidateMachinesUsed(0, false).  
        /// </summary>
        /// <param name="additionalMachinesToAdd">number of instances that will be added</param>
        /// <param name="throwException">throw exception if validation fails, false if not</param>
        /// <returns>true if less than allotted, false if more</returns>
        public bool ValidateMachinesused(int additionalMachinesToAdd, bool throwException)
        {
            // For legacy licenses MachinesAllowed is 0, so any machine usage or any positive
            // addition fails this check.
            if (MachinesUsed + additionalMachinesToAdd > MachinesAllowed)
            {
                if (throwException)
                    throw new ZalvitecLicenseException(LicenseExceptionType.FeatureNotLicensed,
                                                         ixleVanCommonStrings.LicenseValidationCpuSocketsUsedExceeded, this);
                return false;
            }
            return true;
        }

        public List<FeatureHost> GetAllFeatureHosts()
        {
            List<FeatureHost> hosts;
            lock (_featureHostLocker)
            {
                // The tracker's own list is returned rather than a copy, so changes made through
                // the result change the pool.
                hosts = _featureHosts;
            }

            return hosts;
        }

        public override string ToString()
        {
            lock (_featureHostLocker)
            {
                // The lock is taken again by CpuSocketsUsedByHosts inside this call; Monitor lets
                // the same thread re-enter it. Legacy trackers show Valid without running
                // CheckState.
                return String.Format("[FeatureHostTracker: Feature:{0}, State:{1}, CpusAllowed:{2}, CpusUsed:{3}, CpusAvailable:{4}, IsTerm:{11}, IsTrial:{5}, TrialDaysLeft:{6}, Extension:{7}, Expiration:{10}, #ofHostsLicensed:{8}, IsLegacy:{9}]",
                    this.Feature,
                    (IsLegacy) ? LicenseValidationType.Valid : CheckState(),
                    this.CpusAllowed,
                    this.CpuSocketsUsedByHosts,
                    this.AvailableCpuSockets,
                    this.IsTrial,
                    this.TrialDaysLeft,
                    this.Extension,
                    this._featureHosts.Count,
                    IsLegacy,
                    Expiration,
                    IsTerm);
            }
        }

        #region Private Members

        /// <summary>
        /// Validate the feature license.  If its a legacy without license xml, it is valid.
        /// </summary>
        /// <returns></returns>
        private bool ValidateFeatureLicense()
        {
            // The legacy constructor never sets the descriptor xml, so legacy trackers always pass
            // this check.
            if (IsLegacy && string.IsNullOrEmpty(_licenseDesciptorXml))
                return true;

            return LicenseFile.VerifyXmlValid(_licenseDesciptorXml, false);
        }

        private LicenseValidationType TermState()
        {
            // Compares whole days: an expiry of today gives 0 and is still Valid, and any later
            // day gives ValidExpired.
            if (IsTerm)
            {
                //Check the expiration date on the term license
                if (DateTime.Today.Subtract(Descriptor.Term.ExpirationDate).TotalDays > 0)
                {
                    return LicenseValidationType.ValidExpired;
                }

                return LicenseValidationType.Valid;
            }

            return LicenseValidationType.Invalid;
        }

        private LicenseValidationType TrialState()
        {
            if (IsTrial)
            {
                FeatureDescriptor descriptor = Descriptor;

                // Without a trial period, check the expiration date by itself
                if (descriptor.Trial.TrialPeriod <= 0)
                {
                    // With no trial period only the date matters; e.g. an expiry yesterday gives
                    // TotalDays 1 and TrialExpired.
                    if (DateTime.Today.Subtract(descriptor.Trial.ExpirationDate).TotalDays > 0)
                    {
                        return LicenseValidationType.TrialExpired;
                    }
                }
                else
                {
                    // TrialDaysLeft is clamped at 0, so any used-up period lands here.
                    if (TrialDaysLeft < 1)
                    {
                        //Trial Expired
                        return LicenseValidationType.TrialExpired;
                    }
                }

                return LicenseValidationType.TrialValid;
            }

            return LicenseValidationType.Invalid;
        }

        private int TrialDaysUsed()
        {
            FeatureDescriptor descriptor = Descriptor;
            double daysUsed;
            // A positive value means the expiry date has passed; a negative value is the number of
            // days still left until it.
            daysUsed = DateTime.Today.Subtract(descriptor.Trial.ExpirationDate).TotalDays;

            if (daysUsed > 0d)  //more than 0 days have passed since expiration
            {
                // Past expiry the whole period counts as used, so TrialDaysLeft becomes 0.
                return descriptor.Trial.TrialPeriod;
            }

            daysUsed = Math.Abs(daysUsed);
            // Expiry further away than the period means the days used are counted from the
            // installation date; e.g. expiry 45 days away and installed 5 days ago gives 5 used.
            if (daysUsed > descriptor.Trial.TrialPeriod)
            {
                return (int)DateTime.Today.Subtract(descriptor.InstallationDate).TotalDays;
            }
            else
            {
                // Otherwise the days used are derived from the expiry; e.g. a 30-day period ending
                // in 10 days gives 20 used and 10 left. The cast drops any fractional day.
                return descriptor.Trial.TrialPeriod - (int)daysUsed;
            }
        }

        #endregion
    }
}
