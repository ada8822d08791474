/*
 * Carries the IShell a cancel event refers to; it can be set only through the constructor.
 */
using System;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.Shell.Arguments
{
    public class ShellCommandCancelEventArgs : EventArgs
    {
        public ShellCommandCancelEventArgs(IShell shell)
        {
            Shell = shell;
        }

        public IShell Shell { get; private set; }
    }
}
