/*
 * Creates lock implementations on request and checks inputs first: overloads that take data return
 * null when it is null, and the resettable value lock is refused with null when resetValue exceeds
 * maxValue. The lock service and adapter factory given to the constructor are passed on to the
 * drive letter, disposable and virtual machine locks it builds.
 */
using System;
using System.Reflection;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class LockFactory : ILockFactory
	{
		public LockFactory(ILockService lockService, IAdapterFactory adapterFactory)
		{
			_lockService = lockService;
			_adapterFactory = adapterFactory;
		}
		#region ILockFactory Members

		public ILockImplementation GetExclusiveLock()
		{
			return new ExclusiveLock();
		}

		public ILockImplementation GetExclusiveLock(object data)
		{
			if (data == null)
			{
				return null;
			}
			var lk = new ExclusiveLock { Data = data };
			return lk;
		}

		public ILockImplementation GetSemaphoreLock()
		{
			return new SemaphoreLock();
		}

		/// <summary>
		/// MaxCount ignores values of zero or less, so such a maxCount leaves the default of 1.
		/// </summary>
		public ILockImplementation GetSemaphoreLock(int maxCount)
		{
			var lk = new SemaphoreLock { MaxCount = maxCount };
			return lk;
		}

		/// <summary>
		/// Uses the default maximum count of 1.
		/// </summary>
		public ILockImplementation GetSemaphoreLock(object data)
		{
			return GetSemaphoreLock(SemaphoreLock.DefaultMaxCount, data);
		}

		public ILockImplementation GetSemaphoreLock(int maxCount, object data)
		{
			if (data == null)
			{
				return null;
			}
			var lk = new SemaphoreLock { MaxCount = maxCount, Data = data };
			return lk;
		}

		/// <summary>
		/// The only overload here that sets WaitTillAcquired; the others leave it false, so their
		/// Lock returns FailedLocked instead of blocking when full.
		/// </summary>
		public ILockImplementation GetSemaphoreLock(int maxCount, bool waitTillAcquired)
		{
			var lk = new SemaphoreLock { MaxCount = maxCount, WaitTillAcquired = waitTillAcquired };
			return lk;
		}
		/// <summary>
		/// Example: maxValue 5 with resetValue 6 returns null, while 5 and 2 give a lock whose
		/// Unlock never takes the value below 2.
		/// </summary>
		public ILockImplementation GetResetableValueLock(int maxValue, int resetValue)
		{
			if (resetValue > maxValue)
			{
				return null;
			}
			var lk = new RangeValueLock { MaxValue = maxValue, ResetValue = resetValue };
			return lk;
		}

		public ILockImplementation GetResetableValueLock(int maxValue, int resetValue, object data)
		{
			if (data == null)
			{
				return null;
			}
			if (resetValue > maxValue)
			{
				return null;
			}
			var lk = new RangeValueLock { MaxValue = maxValue, ResetValue = resetValue, Data = data };
			return lk;
		}

		public ILockImplementation GetVirtualMachineLock(HostConnectionDTO connection, string vmConfigPath, string name)
		{
			if (connection == null || string.IsNullOrEmpty(vmConfigPath) || string.IsNullOrEmpty(name))
				return null;

			// GetEntryAssembly can return null, for instance when called from unmanaged code, so
			// the executing assembly's name is used instead.
			var asmbly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			var appName = asmbly.GetName().Name;

			Logger.Get().WriteMessage("Virtual machine lock ApplicationName is set to: " + appName);

			var lk = new VirtualMachineLock(_adapterFactory, connection)
			{
				Path = vmConfigPath + VirtualMachineLock.VzMutexExt,
				Name = appName,
			};
			return lk;
		}


		public ILockImplementation GetDriveLetterLock(String name, Guid id)
		{
			return new DriveLetterLock(name, id, _lockService);
		}

		/// <summary>
		/// The lock is taken inside the DisposableLock constructor, so it is already held when this
		/// returns.
		/// </summary>
		public IDisposableLock BuildDisposableLock(ILockDescriptor lockDescriptor)
		{
			return new DisposableLock(
				lockDescriptor,
				_lockService);
		}

		public ILockShareResponse BuildLockShareResponse()
		{
			var imp = new LockShareResponse();
			imp.Initialize();
			return imp;
		}

		#endregion
		private readonly ILockService _lockService;
		private readonly IAdapterFactory _adapterFactory;
	}
}
