/*
 * Counter lock whose value moves between the reset value and MaxValue. Lock adds one while the
 * value is below MaxValue and otherwise waits through the LockBase queue or gives up. Unlock takes
 * one off while the value stays above ResetValue and then wakes one waiter. Lock and Unlock
 * serialize on the base SyncRoot, while the property getters use this class's own _syncRoot.
 */
using System;
using System.Text;
using System.Threading;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class RangeValueLock : LockBase, ILockImplementation
	{
		object _data;
		int _value;
		int _resetValue;
		int _maxValue;
		/// <summary>
		/// Separate from the base SyncRoot; it guards the property accessors, not Lock and Unlock.
		/// </summary>
		readonly object _syncRoot = new object();
		/// <summary>
		/// Defaults to true, so Lock blocks at MaxValue unless this is turned off.
		/// </summary>
		bool _waitTillAcquired = true;

		public RangeValueLock()
		{
		}

		public RangeValueLock(int maxValue)
		{
			MaxValue = maxValue;
		}

		public RangeValueLock(int resetValue, int maxValue)
		{
			ResetValue = resetValue;
			MaxValue = maxValue;
		}

		public RangeValueLock(RangeValueLock resetLock)
		{
			if (resetLock == null)
			{
				return;
			}
			ResetValue = resetLock.ResetValue;
			MaxValue = resetLock.MaxValue;
		}

		public object Data
		{
			get
			{
				lock (_syncRoot)
				{
					return _data;
				}
			}
			set
			{
				lock (_syncRoot)
				{
					// A null value is ignored, so Data cannot be cleared once set.
					if (value != null)
					{
						_data = value;
					}
				}
			}
		}

		public bool WaitTillAcquired
		{
			get
			{
				lock (_syncRoot)
				{
					return _waitTillAcquired;
				}
			}
			set
			{
				lock (_syncRoot)
				{
					_waitTillAcquired = value;
				}
			}
		}

		public bool CanDestroy
		{
			get
			{
				return true;
			}
		}

		public bool IsLocked
		{
			get
			{
				lock (_syncRoot)
				{
					// Example: value 3 with MaxValue 3 reports locked; at value 2 it does not.
					return (_value >= _maxValue ? true : false);
				}
			}
		}

		public bool IsUnlocked { get { return !IsLocked; } }

		#region ILockImplementation Members

		public ILockImplementationResult Lock()
		{
			var res = new LockImplementationResult(LockResponse.Failed)
			{
				Message = string.Empty,
				Result = 0
			};

			var lockObtained = false;
			// Retries after every wake-up, because another thread may have raised the value first.
			while (!lockObtained)
			{
				var shouldWait = false;
				lock (SyncRoot)
				{
					if (_value < _maxValue)
					{
						_value++;
						res.Result = _value;
						res.Response = LockResponse.Ok;
						lockObtained = true;
					}
					else
					{
						shouldWait = true;
					}
				}

				if (shouldWait && WaitTillAcquired)
				{
					WaitLock();
				}
				else if (shouldWait)
				{
					// Without waiting, the loop stops and the result keeps its initial Failed
					// response with Result 0.
					break;
				}
			}
			return res;
		}

		public ILockImplementationResult Unlock()
		{
			var res = new LockImplementationResult(LockResponse.Failed)
			{
				Message = string.Empty,
				Result = 0
			};

			lock (SyncRoot)
			{
				// Example: with ResetValue 1 and value 1, nothing is taken off and the result
				// stays Failed; at value 2 it becomes 1 and the result is Ok.
				if (_value > _resetValue)
				{
					_value--;
					res.Response = LockResponse.Ok;
					res.Result = _value;
					if (_value < _maxValue && WaitTillAcquired)
					{

						WaitUnlock();
					}
				}
			}

			// Pauses 25 milliseconds on every call, after SyncRoot is released.
			Thread.Sleep(25);

			return res;
		}

		public void Update(ILockImplementation lockImpl)
		{
			var rl = lockImpl as RangeValueLock;
			if (rl != null)
			{
				ResetValue = rl.ResetValue;
				MaxValue = rl.MaxValue;
			}
		}

		public object GetProperty(string name)
		{
			object result = null;
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			switch(name)
			{
				case "MaxValue":
					result = MaxValue;
					break;
				case "Value":
					result = Value;
					break;
				case "ResetValue":
					result = ResetValue;
					break;
			}

			return result;
		}

		public void SetProperty(string name, object value)
		{
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			switch (name)
			{
				case "MaxValue":
					// The cast throws InvalidCastException unless value is a boxed int.
					MaxValue = (int)value;
					break;
				case "Value":
					Value = (int) value;
					break;
				case "ResetValue":
					ResetValue = (int)value;
					break;
			}
		}

		public ILockImplementation Clone()
		{
			// Copies only the limits; the clone starts at value 0 with no Data and with waiting
			// enabled.
			var rv = new RangeValueLock { MaxValue = MaxValue, ResetValue = ResetValue };
			return rv;
		}

		#endregion

		public int ResetValue
		{
			get
			{
				lock (_syncRoot)
				{
					return _resetValue;
				}
			}
			set
			{
				// Values of zero or less are ignored, so ResetValue can never be set back to 0
				// once raised; Value and MaxValue follow the same rule.
				if (value > 0)
				{
					_resetValue = value;
				}
			}
		}

		public int Value
		{
			get
			{
				lock (_syncRoot)
				{
					return _value;
				}
			}
			private set
			{
				if (value > 0)
				{
					_value = value;
				}
			}
		}

		public int MaxValue
		{
			get
			{
				lock (_syncRoot)
				{
					return _maxValue;
				}
			}
			set
			{
				if (value > 0)
				{
					_maxValue = value;
				}
			}
		}

		public override string ToString()
		{
			var sb = new StringBuilder(String.Empty);
			sb.Append(" ResetableLock ");
			sb.Append("(" + Value + ", " + MaxValue + ", " + ResetValue + ", " + IsLocked + ") ");
			return sb.ToString();
		}
	}
}
