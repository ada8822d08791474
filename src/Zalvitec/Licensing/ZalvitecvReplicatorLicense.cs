/*
 * Defines the CPU-socket license for the first product value and its trial subclass. The provider
 * chooses the trial form when the license is a trial with a CPU count, which takes precedence over
 * a VM count. Both chain serialization through the base class, writing their own values before the
 * base ones and reading them back after the base constructor.
 */
using System;

namespace Zalvitec.Licensing
{    
    [Serializable()]
    public class ZalvitecvReplicatorCpuLicense : ZalvitecLicense
    {
        const string LICENSE_MSG_CPUEXCEEDED = "A licensing error has occurred.  You have exceeded the maximum number of VMs allowed.  Please contact Brightfield Labs sales to purchase more.";
        /// <summary>
        /// Socket limit, set once and checked by ValidateCpuCountAllowed.
        /// </summary>
        readonly int _CpuSocketsAllowed;        

        public ZalvitecvReplicatorCpuLicense (string licenseKey, LicensedVersion version, string companyName, DateTime expirationDate, int cpuSocketsAllowed) : base (licenseKey, LicensedProduct.esxReplicator, version, companyName, expirationDate)
        {
            _CpuSocketsAllowed = cpuSocketsAllowed;
        }

		protected ZalvitecvReplicatorCpuLicense(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
			_CpuSocketsAllowed = (int)info.GetInt32("_CpuSocketsAllowed");
		}

        public int CPUsAllowed
        {
            get { return _CpuSocketsAllowed; }
        }

        /// <summary>
        /// Defaults to throwing, so with this overload a failed check never returns false.
        /// </summary>
        public bool ValidateCpuCountAllowed (int cpuCount)
        {
            return ValidateCpuCountAllowed (cpuCount, true);
        }
        
        public bool ValidateCpuCountAllowed (int cpuCount, bool allowException)
        {
            // Only counts above the limit fail: with 2 allowed, 2 passes and 3 fails, unlike the
            // exclusive VM check.
            if (cpuCount > _CpuSocketsAllowed)
            {
                if (allowException)
                {
                    throw new ZalvitecLicenseException(LicenseExceptionType.CPUCountExceeded, LICENSE_MSG_CPUEXCEEDED, this);
                }

                return false;
            }

            return true;
        }

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue ("_CpuSocketsAllowed", _CpuSocketsAllowed);
			base.GetObjectData(info, context);
		}
    }

    [Serializable()]
    public class ZalvitecVReplicatorCpuTrialLicense : ZalvitecvReplicatorCpuLicense
    {
        /// <summary>
        /// Allowed days come from the license XML; used days come from the registry trial start,
        /// rounded to an int by the provider.
        /// </summary>
        readonly int _trialDays;
        readonly int _trialDaysUsed;

        public ZalvitecVReplicatorCpuTrialLicense (string licenseKey, int trialDaysAllowed, int trialDaysUsed, LicensedVersion version, string companyName, DateTime expirationDate, int cpusAllowed) : base (licenseKey, version, companyName, expirationDate, cpusAllowed)
        {
            _trialDays = trialDaysAllowed;
            _trialDaysUsed = trialDaysUsed;
        }

        protected ZalvitecVReplicatorCpuTrialLicense(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
			_trialDays = (int)info.GetInt32("_trialDays");
			_trialDaysUsed = (int)info.GetInt32("_trialDaysUsed");
		}

        public int TrialDaysAllowed
        {
            get { return _trialDays; }
        }

        public int TrialDaysLeft
        {
            get
            {
                int val = _trialDays - _trialDaysUsed;

                // Clamped, so 15 allowed and 20 used gives 0 rather than -5.
                if (val <= 0)
                {
                    return 0;
                }

                return val;
            }
        }

        public int TrialDaysUsed
        {
            get
            {
                return _trialDaysUsed;
            }
        }

		/// <summary>
		/// Key names must match the protected constructor, which reads them after the base values.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue ("_trialDays", _trialDays);
			info.AddValue ("_trialDaysUsed", _trialDaysUsed);
			base.GetObjectData(info, context);
		}
    }
}
