/*
 * Immutable event data describing a change to an entity: the affected object, the kind of action,
 * optional lists of added and removed items, and an optional inner instance so one change event
 * can wrap another. The two shorter constructors chain into the five-argument one and pass null
 * for whatever they omit.
 */
namespace Zalvitec.Common.Arguments {
    using System;
    using System.Collections;

    public class EntityChangedEventArgs : EventArgs {
        // Fields...
        private readonly object _data;
        private readonly EntityChangedAction _action;
        private readonly EntityChangedEventArgs _inner;
        private readonly IList _newItems;
        private readonly IList _oldItems;

        // Properties...
        public object Data {
            get { return _data; }
        }

        public EntityChangedAction Action {
            get { return _action; }
        }

        /// <summary>
        /// Internal, so only code in this assembly can walk the chain of nested events; the chain
        /// ends where Inner is null.
        /// </summary>
        internal EntityChangedEventArgs Inner {
            get { return _inner; }
        }
        public IList NewItems {
            get { return _newItems; }
        }
        public IList OldItems {
            get { return _oldItems; }
        }

        // Methods...
        public EntityChangedEventArgs(object data, EntityChangedAction action)
            : this(data, action, null) {
        }

        /// <summary>
        /// Leaves NewItems and OldItems null, so consumers must check for null before reading them.
        /// </summary>
        public EntityChangedEventArgs(object data, EntityChangedAction action, EntityChangedEventArgs inner)
            : this(data, action, null, null, inner) {
        }

        public EntityChangedEventArgs(object data, EntityChangedAction action, IList newItems, IList oldItems, EntityChangedEventArgs inner) {
            _data = data;
            _action = action;
            _inner = inner;
            _newItems = newItems;
            _oldItems = oldItems;
        }
    }
}
