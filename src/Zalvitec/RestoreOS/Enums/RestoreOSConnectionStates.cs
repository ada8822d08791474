namespace Zalvitec.RestoreOS.Enums
{
	/// <summary>
	/// The state of a RestoreOS instance as VerifyConnection finds it.
	/// </summary>
	public enum RestoreOSConnectionStates
	{
		Unknown,
		Connected,
		Disconnected,
		ProblematicConnection
	}
}
