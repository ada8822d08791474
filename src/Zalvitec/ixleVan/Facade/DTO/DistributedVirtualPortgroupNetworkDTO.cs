using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    /// <summary>
    /// Extends NetworkDTO, so Accessible and the host reference list come along with these switch
    /// fields.
    /// </summary>
    [Serializable]
	public class DistributedVirtualPortgroupNetworkDTO : NetworkDTO
	{
	    //<!--Network-specific properties, always available-->
	    public bool IsDvsPortGroup { get; set; }
	    public string Key { get; set; }
	    public string DvsVirtualizationObjectRefID { get; set; }
	    public string DvsSwitchName { get; set; }

        //<!--Distributed virtual portgroup specific properties, returned only when requested-->
	    public string DvsUuid { get; set; }
	}
}
