/*
 * Read-only summary of one licensed feature: its version, length, CPU and machine allowances and
 * usage, trial and remaining days, and expiry date. All values come in through the constructor and
 * the private setters keep them fixed. Trial and term flags are derived from the length, and
 * ToString gives a one-line log form.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.Licensing.CoreLibrary.WCF;

namespace Zalvitec.ixleVan.Facade.Licensing
{
	[Serializable()]
	public class LicenseFeature : DTOBase
	{
		public LicenseFeature(FeatureTypes feature, VersionTypes version, LengthTypes length,
				int cpusAllowed, int cpusUsed, int  machinesAllowed, int machinesUsed, int trialDays, int remainingDays, DateTime expirationDate)
		{
			Version = version;
			Feature = feature;
			Length = length;
			// Derived from length, so at most one of IsTrial and IsTerm is true, and both are
			// false for any other length.
			IsTrial = length == LengthTypes.Trial;
			IsTerm = length == LengthTypes.Term;
			CpusAllowed = cpusAllowed;
			CpusUsed = cpusUsed;
			TrialDays = trialDays;
			MachinesAllowed = machinesAllowed;
			MachinesUsed = machinesUsed;
			RemainingDays = remainingDays;
			ExpirationDate = expirationDate;
		}

		public VersionTypes Version { get; private set; }
		public FeatureTypes Feature { get; private set; }
		public LengthTypes Length { get; private set; }
		public bool IsTrial { get; private set; }
		public bool IsTerm { get; private set; }
		public int CpusAllowed { get; private set; }
		public int CpusUsed { get; private set; }
		public int MachinesAllowed { get; private set; }
		public int MachinesUsed { get; private set; }
		public int TrialDays { get; private set; }
		public int RemainingDays { get; private set; }
		public DateTime ExpirationDate { get; private set; }

		public override string ToString()
		{
			// Placeholders are out of argument order: Length is {7} and the expiry date is {8}.
			// MachinesAllowed, MachinesUsed and IsTerm are left out of the text.
			return string.Format(
					"Version: {0} Feature: {1} Length: {7} IsTrial: {2} CpusAllowed: {3} CpusUsed: {4} TrialDays: {5} RemainingDays: {6} Expires: {8} ",
					Version, Feature, IsTrial, CpusAllowed, CpusUsed, TrialDays, RemainingDays, Length, ExpirationDate);
		}
	}
}
