/*
 * Event arguments carrying one AgerScriptCommand, which handlers can read or replace.
 */
using System;

namespace Zalvitec.BET.Server.vzlock
{
    public class AgerScriptPromptEventArgs : EventArgs
    {
        private AgerScriptCommand command;

        public AgerScriptCommand Command
        {
            get { return command; }
            set { command = value; }
        }
    }
}
