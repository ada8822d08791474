/*
 * Defines the license objects for the first product value: one limited by a count of VMs, and a
 * trial subclass that also carries allowed and used trial days. The provider builds both from a
 * verified license. Each class writes its own values in GetObjectData before calling the base, and
 * reads them back in its protected constructor after the base constructor has run.
 */
using System;

namespace Zalvitec.Licensing
{    

    [Serializable()]
    public class ZalvitecReplicatorLicense : ZalvitecLicense
    {
        const string LICENSE_MSG_VMSEXCEEDED = "A licensing error has occurred.  You have exceeded the maximum number of VM's allowed.  Please contact Brightfield Labs sales to purchase more.";
        /// <summary>
        /// Upper bound on VMs, fixed at construction or deserialization and read only by
        /// ValidateVMCountAllowed.
        /// </summary>
        readonly int _vmsAllowed;

        public ZalvitecReplicatorLicense (string licenseKey, LicensedVersion version, string companyName, DateTime expirationDate, int vmsAllowed) : base (licenseKey, LicensedProduct.esxReplicator, version, companyName, expirationDate)
        {
            _vmsAllowed = vmsAllowed;
        }

		/// <summary>
		/// Deserialization constructor; the key name must match the one written in GetObjectData,
		/// or GetInt32 throws.
		/// </summary>
		protected ZalvitecReplicatorLicense(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
		{
			_vmsAllowed = (int)info.GetInt32("_vmsAllowed");
		}

        public int VMsAllowed
        {
            get { return _vmsAllowed; }
        }

        /// <summary>
        /// Defaults to throwing, so with this overload a failed check never returns false.
        /// </summary>
        public bool ValidateVMCountAllowed(int vmCount)
        {
            return ValidateVMCountAllowed(vmCount, true);
        }
        
        public bool ValidateVMCountAllowed(int vmCount, bool allowException)
        {
            // The bound is exclusive. With 5 allowed, a count of 4 passes and 5 fails, whereas the
            // CPU checks fail only above their bound.
            if (vmCount >= _vmsAllowed)
            {
                if (allowException)
                {
                    throw new ZalvitecLicenseException(LicenseExceptionType.VMCountExceeded, LICENSE_MSG_VMSEXCEEDED, this);
                }

                return false;
            }

            return true;
        }

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue ("_vmsAllowed", _vmsAllowed);
			base.GetObjectData(info, context);
		}
    }

    [Serializable()]
    public class ZalvitecReplicatorTrialLicense : ZalvitecReplicatorLicense
    {
        /// <summary>
        /// Both counters come from the provider: the allowed days from the license XML, and the
        /// used days from the trial start date stored in the registry.
        /// </summary>
        int _trialDays = 0;
        int _trialDaysUsed = 0;

        public ZalvitecReplicatorTrialLicense (string licenseKey, int trialDaysAllowed, int trialDaysUsed, LicensedVersion version, string companyName, DateTime expirationDate, int vmsAllowed) : base (licenseKey, version, companyName, expirationDate, vmsAllowed)
        {
            _trialDays = trialDaysAllowed;
            _trialDaysUsed = trialDaysUsed;
        }

		protected ZalvitecReplicatorTrialLicense(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context)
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
                // Not clamped, so this goes negative once used days pass the allowance: 30 allowed
                // and 33 used gives -3. The CPU trial classes clamp at zero instead.
                return _trialDays - _trialDaysUsed;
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
		/// Key names must stay in step with the protected constructor, which reads them back after
		/// the base values.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue ("_trialDays", _trialDays);
			info.AddValue ("_trialDaysUsed", _trialDaysUsed);
			base.GetObjectData(info, context);
		}
    }
}
