/*
 * States 0–5; orphaned aliases Orphaned (3), Ready and Accessible alias Connected (0).
 */
using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	[Serializable]
	public enum VirtualMachineConnectionStateTypes
	{
		Connected,
		Disconnected,
		Inaccessible,
		Orphaned,
		Unknown,
		NotResponding,
		orphaned = Orphaned,
		Ready = Connected,
		Accessible = Connected
	}
}
