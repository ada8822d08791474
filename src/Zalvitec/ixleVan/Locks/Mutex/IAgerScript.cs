/*
 * Contract for a script run against a Lock with three time spans and an owner id, which declares
 * Prompt and BeforeExecute events for subscribers.
 */
using System;
using Zalvitec.BET.vzlock;
using Zalvitec.BET.Server.vzlock;

namespace Zalvitec.ixleVan.Locks.Mutex
{
    public interface IAgerScript
    {
        event EventHandler<AgerScriptPromptEventArgs> Prompt;
        event EventHandler<EventArgs> BeforeExecute;

        void Run(Lock @lock, TimeSpan speed, TimeSpan force, TimeSpan timeout, string ownerId);
    }
}
