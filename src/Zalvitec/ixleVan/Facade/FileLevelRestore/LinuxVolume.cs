/*
 * Identifies a Linux volume on a disk for file-level restore.
 */
using System;

namespace Zalvitec.ixleVan.Facade.FileLevelRestore
{
	[Serializable()]
	public class LinuxVolume
	{
		public int DiskId { get; set; }
		public int VolumeId { get; set; }

		public int VolumeType { get; set; }
		public override string ToString()
		{
			// IDs are zero-based but shown one-based: DiskId 0 with VolumeId 2 prints "Hard Disk
			// #1 - Volume #3".
			return string.Format("Hard Disk #{0} - Volume #{1}", DiskId + 1, VolumeId + 1);
		}
	}
}
