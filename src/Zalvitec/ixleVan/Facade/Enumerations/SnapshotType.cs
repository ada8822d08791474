/*
 * Bit flags for snapshot kinds, combined with |; no member is 0.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	[Flags]
	public enum SnapshotType
	{
		Unknown = 0x1,
		ThirdParty = 0x2,
		Zalvitec = 0x4,
		BackupFull = 0x8,
		BackupDifferential = 0x10,
		BackupIncremental = 0x20,
		ReplicationDifferential = 0x40,
		ReplicationHybrid = 0x80,
		ReplicationTest = 0x100,
		Restore = 0x200,
		All = 0x3FF,
		/// <summary>
		/// All is 0x3FF, bits Unknown through Restore; AllVz clears ThirdParty giving 0x3FD,
		/// AllVzNonHybrid also clears ReplicationHybrid giving 0x37D; External and later bits lie
		/// outside All.
		/// </summary>
		AllVz = All ^ ThirdParty,
		AllVzNonHybrid =  AllVz & ~(ReplicationHybrid),
		FullBackup = BackupFull,
		DifferentialBackup = BackupDifferential,
		IncrementalBackup = BackupIncremental,
		FullReplication = ReplicationDifferential,
		HybridReplication = ReplicationHybrid,
		ThirdPartyApplication = ThirdParty,
		ixleVanRestore = Restore,
		VzScript = Zalvitec,
		External = 0x400,
		File = 0x800,
		FullClone = 0x1000,
		Image = 0x2000,
		Loaded = 0x4000,
		NonBackup = 0x8000
	}
}
