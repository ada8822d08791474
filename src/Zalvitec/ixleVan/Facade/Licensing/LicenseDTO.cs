/*
 * Serializable holder for a product license object and a dictionary that maps strings to integers.
 * ProductID is fixed to "ixleVan" for every instance.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.Licensing;
namespace Zalvitec.ixleVan.Facade.Licensing {
	[Serializable]
	public class LicenseDTO : DTOBase {
		private ZalvitecixleVanLicense _ixleVanLicense;
		private Dictionary<string, int> _hosts;
		public readonly string ProductID = "ixleVan";

		/// <summary>
		/// Neither constructor creates the Hosts dictionary, and this constructor also leaves
		/// License null, so both stay null until they are assigned.
		/// </summary>
		public LicenseDTO() {
		}

		public LicenseDTO(ZalvitecixleVanLicense ixleVanLicense) {
			_ixleVanLicense = ixleVanLicense;
		}

		public ZalvitecixleVanLicense License {
			get {
				return _ixleVanLicense;
			}
			set {
				_ixleVanLicense = value;
			}
		}

		public Dictionary<string, int> Hosts {
			get {
				return _hosts;
			}
			set {
				_hosts = value;
			}
		}
	}
}
