/*
 * Data object for one virtual machine's entry, with its repository id, VM UUID, name, host and an
 * integer total.
 */
using System;
using Zalvitec.Common.DTO;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class SavePointVMDTO : DTOBase {
		public SavePointVMDTO(string vmuuid) : this() {
			VMUUID = vmuuid;
		}
		/// <summary>
		/// Each new instance gets a fresh Guid for its base id, and the string fields start empty
		/// rather than null. The UUID constructor runs this one first and then overwrites VMUUID.
		/// </summary>
		public SavePointVMDTO() : base(Guid.NewGuid()) {
			VMUUID = string.Empty;
			VMName = string.Empty;
			VMHost = string.Empty;
		}
		public Guid RepositoryID { get; set; }
		public string VMUUID { get; set; }
		public string VMName { get; set; }
		public string VMHost { get; set; }
		public int Total { get; set; }
	}
}
