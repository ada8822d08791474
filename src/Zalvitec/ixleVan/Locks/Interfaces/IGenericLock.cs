/*
 * Contract for a lock record carrying identity, naming, timing, owner, data, status, count and
 * retry fields. Update takes another IGenericLock.
 */
using Zalvitec.ixleVan.Locks.Implementations;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
	using System;

	public interface IGenericLock
	{
		object Id { get; set; }
		string Name { get; set; }
		string Type { get; set; }
		string Category { get; set; }
		string Description { get; set; }
		bool WaitTillAcquired { get; set; }
		DateTime Start { get; set; }
		DateTime End { get; set; }
		TimeSpan LockHeld { get; set; }
		string Data { get; set; }
		object Owner { get; set; }
		/// <summary>
		/// Status, IsLocked, IsUnlocked and Count have getters only, so implementers derive them.
		/// </summary>
		LockStatus Status { get; }
		int TimeOut { get; set; }
		bool IsLocked { get; }
		bool IsUnlocked { get; }
		int MaxCount { get; set; }
		int Count { get; }

		int MaxRetries { get; set; }
		int RetryWaitPeriod { get; set; }

		void Update(IGenericLock genericLock);
	}
}
