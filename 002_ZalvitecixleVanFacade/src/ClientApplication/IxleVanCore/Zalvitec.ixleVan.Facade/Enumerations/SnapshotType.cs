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
		AllVz = All ^ ThirdParty,
		AllVzNonHybrid =  AllVz & ~(ReplicationHybrid)
	}
}
