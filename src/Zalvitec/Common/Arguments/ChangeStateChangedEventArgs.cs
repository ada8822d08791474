/*
 * Immutable event data holding a DTO's change state before and after a transition, set once in the
 * constructor and exposed read-only.
 */
namespace Zalvitec.Common.Arguments {
    using System;
    using Zalvitec.Common.DTO;

    public class ChangeStateChangedEventArgs : EventArgs {
        // Fields...
        private readonly DTOState _oldChangeState;
        private readonly DTOState _newChangeState;

        // Properties...
        public DTOState OldChangeState {
            get { return _oldChangeState; }
        }

        public DTOState NewChangeState {
            get { return _newChangeState; }
        }

        // Methods...
        public ChangeStateChangedEventArgs(DTOState oldChangeState, DTOState newChangeState) {
            _oldChangeState = oldChangeState;
            _newChangeState = newChangeState;
        }
    }
}
