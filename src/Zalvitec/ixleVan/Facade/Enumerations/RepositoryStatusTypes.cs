using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	[System.Serializable]
	public enum RepositoryStatusTypes
	{
		/// <summary>
		/// Valid - it is not a database or a database but no configuration in the database
		/// </summary>
		IsNew,
		/// <summary>
		/// Has a configuration and the configuration is active
		/// </summary>
		ConfigActive,
		/// <summary>
		/// Has a valid configuration but it is inactive
		/// </summary>
		ConfigInactive,
		/// <summary>
		/// Has a configuration but has a different marked path
		/// </summary>
		ConfigOldPath,
		/// <summary>
		/// Has a valid configuration but database no longer exists / can't login
		/// </summary>
		ConfigNoDB,
		Unknown,
		ConfigValid,
		ConfigInvalid,
		NotFound,
		UsageError,
		Conflict,
		Overwrite,
		// names that other versions of the callers use for the same values
		New = IsNew,
		ExistingRepo = ConfigActive,
		ExistingRepoInDBNotSync = ConfigInactive,
		ExistingRepoPathNotSync = ConfigOldPath
	}
}
