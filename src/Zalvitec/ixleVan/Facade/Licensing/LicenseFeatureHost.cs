/*
 * Record of one license feature used on a host, with its CPUs-used value held as a byte array.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;

namespace Zalvitec.ixleVan.Facade.Licensing
{
	[Serializable()]
	public class LicenseFeatureHost : DTOBase, ILicenseFeatureHost
	{
		public int LicenseFeatureHostId { get; set; }
		public string FeatureName { get; set; }
		public string Host { get; set; }
		public byte[] CpusUsed { get; set; }
	}
}
