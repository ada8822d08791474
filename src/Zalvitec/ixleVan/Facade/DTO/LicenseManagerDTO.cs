/*
 * Serializable record of one license: key and edition, product name and version, used and total
 * counts, cost unit, and a string-to-string feature map, with no logic.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
	public class LicenseManagerDTO : VirtualizationDTO
    {
        public string CostUnit { get; set; }
        public string EditionKey { get; set; }
        public string LicenseKey { get; set; }
        public int Total { get; set; }
        public int Used { get; set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public IDictionary<string, string> Features { get; set; }
	}
}
