using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	/// <summary>
	/// NotYetDetermined is -1, so a field left at its default value reads as Invalid (0), not
	/// NotYetDetermined.
	/// </summary>
	[Serializable]
	public enum LicenseValidationType
	{
		/// <summary>
		/// default value until determined
		/// </summary>
		NotYetDetermined = -1,

		/// <summary>
		/// Invalid
		/// </summary>
		Invalid = 0,

		/// <summary>
		/// Invalid / License Not Found
		/// </summary>
		InvalidOrNotFound = 1,

		/// <summary>
		/// Valid
		/// </summary>
		Valid = 2,

		/// <summary>
		/// Trial Expired
		/// </summary>
		TrialExpired = 3,

		/// <summary>
		/// Trial Valid
		/// </summary>
		TrialValid = 4,

		/// <summary>
		/// Licensed but expired
		/// </summary>
		ValidExpired = 5,
		
		/// <summary>
		/// Licensed but Version Obsolete no valid license
		/// </summary>
		ValidObsolete = 6
	}
}
