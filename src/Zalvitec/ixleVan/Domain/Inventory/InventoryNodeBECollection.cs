/*
 * Bindable list of inventory node entities that reaches the base list's binding reset, single-item
 * refresh, change-notification switch and AddingNew event through IInventoryNodeBECollection. It
 * does this with explicit implementations that delegate to the base.
 */
using System.ComponentModel;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Domain.Inventory
{
	public class InventoryNodeBECollection : BusinessEntityCollection<IInventoryNodeBE, InventoryNodeDTO>, IInventoryNodeBECollection
	{
		public InventoryNodeBECollection() : base(true)
		{
		}

		public InventoryNodeBECollection(System.Collections.Generic.IList<IInventoryNodeBE> list) : base(list, true)
		{
		}

		#region IInventoryNodeBECollection Members

		void IInventoryNodeBECollection.ResetBindings()
		{
			base.ResetBindings();
		}

		void IInventoryNodeBECollection.ResetItem(int position)
		{
			base.ResetItem(position);
		}

		bool IInventoryNodeBECollection.RaiseListChangedEvents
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

		#endregion

		#region IInventoryNodeBECollection Members

		event AddingNewEventHandler IInventoryNodeBECollection.AddingNew
		{
			// Casting to BindingList attaches handlers to the base list's own AddingNew event, so
			// they fire when the base list raises that event.
			add { ((BindingList<IInventoryNodeBE>)this).AddingNew += value; }
			remove { ((BindingList<IInventoryNodeBE>)this).AddingNew -= value; }
		}

		#endregion
	}
}
