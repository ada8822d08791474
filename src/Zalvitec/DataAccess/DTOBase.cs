using System;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// Base of the database DTOs (one per table row): keeps whether the row is new, changed or to be deleted,
	/// which DAOBase&lt;T&gt;.Save reads to insert, update or delete it.
	/// </summary>
	[Serializable]
	public abstract class DTOBase
	{
		private bool _isNew = true;
		private bool _isDirty = true;
		private bool _isToBeDeleted;

		/// <summary>The row is not in the database yet.</summary>
		public bool IsNew
		{
			get { return _isNew; }
		}

		/// <summary>The object holds changes that are not in the database.</summary>
		public bool IsDirty
		{
			get { return _isDirty; }
		}

		/// <summary>The row is to be deleted on the next save.</summary>
		public bool IsToBeDeleted
		{
			get { return _isToBeDeleted; }
		}

		/// <summary>Called by the property setters.</summary>
		protected void PropertyHasChanged()
		{
			_isDirty = true;
		}

		/// <summary>The object matches its row in the database.</summary>
		public void MarkOld()
		{
			_isNew = false;
			_isDirty = false;
			_isToBeDeleted = false;
		}

		/// <summary>The object has no row in the database (not saved yet, or deleted).</summary>
		public void MarkNew()
		{
			_isNew = true;
			_isDirty = true;
			_isToBeDeleted = false;
		}

		public void MarkDirty()
		{
			_isDirty = true;
		}

		public void MarkToBeDeleted()
		{
			_isToBeDeleted = true;
			_isDirty = true;
		}
	}
}
