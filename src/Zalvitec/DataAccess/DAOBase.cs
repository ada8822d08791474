using System;
using System.Collections.Generic;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// Base of the data access objects: one per table, over the main database (SqlDatabase.GetSingleton()).
	/// The generated bases override Insert, Update and Delete with their stored procedures.
	/// </summary>
	public abstract class DAOBase<T> : IDisposable where T : DTOBase
	{
		protected Database GetDatabase()
		{
			return SqlDatabase.GetSingleton();
		}

		public virtual void Insert(T dto)
		{
			throw new NotSupportedException(GetType().Name + " does not insert rows.");
		}

		public virtual void Update(T dto)
		{
			throw new NotSupportedException(GetType().Name + " does not update rows.");
		}

		public virtual void Delete(T dto)
		{
			throw new NotSupportedException(GetType().Name + " does not delete rows.");
		}

		/// <summary>
		/// Writes the dto by its state: deletes it when marked to be deleted, inserts it when new, updates it when changed.
		/// </summary>
		public void Save(T dto)
		{
			if (dto.IsToBeDeleted)
			{
				Delete(dto);
			}
			else if (dto.IsNew)
			{
				Insert(dto);
			}
			else if (dto.IsDirty)
			{
				Update(dto);
			}
		}

		public void Save(List<T> dtos)
		{
			foreach (T dto in dtos)
			{
				Save(dto);
			}
		}

		/// <summary>DBNull to null, for the nullable columns of loaded data sets.</summary>
		public static object GetValue(object value)
		{
			return value == DBNull.Value ? null : value;
		}

		public void Dispose()
		{
		}
	}
}
