/*
 * Holds a connection's address, version text and the SSH context that shell commands run through.
 */
using System;

namespace Zalvitec.RestoreOS
{
	public class RestoreOSConnection
	{
		public string IpAddress
		{
			set;
			get;
		}

		public string Version
		{
			set;
			get;
		}

		public Shell.Commands.Unix.SshShellCommandContext AdapterContext
		{
			set;
			get;
		}
	}
}
