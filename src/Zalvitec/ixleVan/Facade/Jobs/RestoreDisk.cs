/*
 * Describes a disk chosen for restore and the datastore it should go to. Each time DiskEntry is
 * set, the text of the entry is parsed for controller type, bus and unit, and from these the
 * numeric device key and controller key are computed. An entry can be given as raw text, or built
 * from a VirtualMachineDisk by joining its SCSI ID and friendly name with a space.
 */
using System;
using System.Text.RegularExpressions;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.VirtualMachine;
namespace Zalvitec.ixleVan.Facade.Jobs {
	[Serializable]
	public class RestoreDisk {
		/// <summary>
		/// This is the English form: the "(bus:unit)" part must be followed by "Hard Disk" and a
		/// number, for example "SCSI (0:1) Hard disk 2".
		/// </summary>
		private const string _diskRegexPattern					        = @"^(?<controllerType>SCSI|IDE).\((?<bus>[0-9]{1,2}):(?<address>[0-9]{1,2})\).Hard.Disk.(?<diskNumber>[0-9]{1,2})";
		/// <summary>
		/// This is the fallback form: only the controller type and the "(bus:unit)" part must
		/// match, and anything may follow as long as a digit appears after it.
		/// </summary>
		private const string _diskRegexPatternLanguageIndependent		= @"^(?<controllerType>SCSI|IDE).\((?<bus>[0-9]{1,2}):(?<address>[0-9]{1,2})\).*(?<diskNumber>[0-9]{1,2})";
		private const RegexOptions _diskRegexOptions			        = RegexOptions.IgnoreCase | RegexOptions.Multiline;
		public static Regex DiskRegex				                    = new Regex(_diskRegexPattern, _diskRegexOptions);
		public static Regex DiskRegexLanguageIndependent                = new Regex( _diskRegexPatternLanguageIndependent, _diskRegexOptions);

		private string _diskEntry;
		public RestoreDisk(string disk) {
			DiskEntry = disk;
		}
		public RestoreDisk(VirtualMachineDisk disk) {
			DiskEntry = disk.SCSIID + " " + disk.FriendlyName;
			// VMDKName is only filled in by this constructor; the string constructor leaves it
			// null.
			VMDKName = disk.StubFileName;
		}
		public override string ToString() {
			return DiskEntry + " (to " + DiskDatastore.Name + ")";
		}
		#region Properties
		public string VMDKName { get; set; }
		public int Key { get; private set; }
		public int ControllerKey { get; private set; }
		public string DiskEntry {
			get {
				return _diskEntry;
			}
			set {
				_diskEntry = value;
				Match diskRegexMatch = DiskRegex.Match(DiskEntry);

				// The language-independent pattern is tried only when the English pattern fails.
				if (!diskRegexMatch.Success) {
					diskRegexMatch = DiskRegexLanguageIndependent.Match(DiskEntry);
				}

                // When neither pattern matches, controllerType is empty and bus and unit parse to
                // 0. The disk is then treated as SCSI, with Key 2000 and ControllerKey 1000.
                string controllerType   = diskRegexMatch.Groups["controllerType"].Value;
                int scsiBus;
                int.TryParse(diskRegexMatch.Groups["bus"].Value, out scsiBus);

				int unitNumber;
				int.TryParse(diskRegexMatch.Groups["address"].Value, out unitNumber);

				// IDE counts two units per bus from 3000, and SCSI counts sixteen per bus from
				// 2000. For example, "IDE (1:0)" gives Key 3002 with ControllerKey 201, and "SCSI
				// (0:3)" gives Key 2003 with ControllerKey 1000.
				int key = (controllerType == "IDE") ? 3000 : 2000;
				if (controllerType == "IDE") {
					key += (scsiBus * 2) + unitNumber;
				} else {
					key += (scsiBus * 16) + unitNumber;
				}

				Key = key;
				ControllerKey = (controllerType == "IDE") ? 200 + scsiBus : 1000 + scsiBus;
			}
		}
		public string FromDiskName { get; set; }
		public DatastoreDTO DiskDatastore { get; set; }
		#endregion Properties
	}
}
