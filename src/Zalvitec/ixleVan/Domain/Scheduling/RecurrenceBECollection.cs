/*
 * A collection of recurrence entities keyed to RecurrenceDTO, built on BusinessEntityCollection
 * with true passed to each base constructor. The IRecurrenceBECollection members are implemented
 * explicitly and only forward to the base collection's binding members, so callers reach them
 * through the interface.
 */
using System.Collections.Generic;
using Zalvitec.Common;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Domain.Scheduling
{
    public class RecurrenceBECollection : BusinessEntityCollection<IRecurrenceBE, RecurrenceDTO>, IRecurrenceBECollection
    {
        public RecurrenceBECollection()
            : base(true) { }

        /// <summary>
        /// Wraps the given list of entities, passing the same true flag as the empty constructor.
        /// </summary>
        public RecurrenceBECollection(IList<IRecurrenceBE> list)
            : base(list, true)
        { }

        #region IRecurrenceBECollection Members

        void IRecurrenceBECollection.ResetBindings()
        {
            base.ResetBindings();
        }

        void IRecurrenceBECollection.ResetItem(int position)
        {
            base.ResetItem(position);
        }

        bool IRecurrenceBECollection.RaiseListChangedEvents
        {
            get
            {
                return base.RaiseListChangedEvents;
            }
            set
            {
                base.RaiseListChangedEvents = value;
            }
        }

        /// <summary>
        /// Handlers added or removed through the interface go straight to the base AddingNew event.
        /// </summary>
        event System.ComponentModel.AddingNewEventHandler IRecurrenceBECollection.AddingNew
        {
            add
            {
                base.AddingNew += value;
            }

            remove
            {
                base.AddingNew -= value;
            }
        }

        #endregion
    }
}
