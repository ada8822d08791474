/*
 * Numbers the disk transport modes. None is an alias that equals ServiceConsole, value 0.
 */
using System;
using Zalvitec;

namespace Zalvitec.Core.Replication {
	[Serializable]
	public enum TransportTypes
	{
		ServiceConsole = 0,
		VirtualApplianceNetwork = 3,
		VirtualApplianceHotAdd = 4,
		NetworkNbdOnlyVddk = 6,
		Custom = 101,
		NBD = 2,
		NBDSSL = 5,
		SAN = 1,
		None = ServiceConsole
	}

}
