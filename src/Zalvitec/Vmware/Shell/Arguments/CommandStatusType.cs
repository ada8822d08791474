/*
 * Kinds of status a shell command can report: progress or version.
 */
using System;

namespace Zalvitec.Vmware.Shell.Arguments
{
	public enum CommandStatusType
	{
		Progress,
		Version,
	}
}
