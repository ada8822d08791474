/*
 * Runs one file copy as a task so that copy progress becomes task status and an optional caller
 * callback can cancel it, and defines two handle wrappers for native resources. Start makes a
 * FileCopyTask, holds it in _myTask for the length of the copy, and hands CopyFileCallback to
 * FileCopy.CopyFile. Each callback turns bytes copied into a percentage on that task and asks the
 * caller's callback whether to go on. On Cancel it raises TaskAborted and returns the choice cast
 * to the native action. The handle classes free a find handle through FindClose and a memory
 * buffer through FreeHGlobal.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
	namespace FileSystemTreeSupport
	{
		public class ProgressableFileCopy : TaskFramework.IProgressable
		{
			/// <summary>
			/// The values 0 and 1 matter because TranslateToCopyFileCallbackAction casts by number,
			/// so they must match Continue and Cancel in CopyFileCallbackAction.
			/// </summary>
			public enum CallbackAction
			{
				Continue = 0,
				Cancel = 1
			}
			public delegate CallbackAction ProgressableFileCopyCallback(string source, string destination, decimal percentCompleted);
			private bool _Asynchronous;
			private readonly string _source;
			private readonly string _destination;
			private TaskFramework.Task _myTask;
			private readonly ProgressableFileCopyCallback _copyCallback;

			public ProgressableFileCopy(string source, string destination)
			{
				_source = source;
				_destination = destination;
			}

			public ProgressableFileCopy(string source, string destination, ProgressableFileCopyCallback cancelCallback)
				: this(source, destination)
			{
				_copyCallback = cancelCallback;
			}

			public void Start()
			{
				FileInfo src = new FileInfo(_source);
				FileInfo dest = new FileInfo(_destination);
				// _myTask is disposed as soon as CopyFile returns, so CopyFileCallback must only
				// be called from within this copy.
				using (_myTask = new FileCopyTask(this, _source))
				{
					FileCopy.CopyFile(src, dest, CopyFileOptions.None, CopyFileCallback);
				}
			}


			#region FileCopyTask
			private class FileCopyTask : TaskFramework.Task
			{
				public FileCopyTask(TaskFramework.IProgressable parent, string sourcePath)
					: base(parent, "FileCopyTask" + sourcePath)
				{
				}
			}
			#endregion

			public CopyFileCallbackAction CopyFileCallback(FileInfo source, FileInfo destination, Object state, long totalFileSize, long totalBytesTransferred)
			{
				// A zero-length file would divide by zero below, so it is reported as complete at
				// once.
				if (totalFileSize == 0)
				{
					_myTask.SetStatus(100);
				}
				else
				{
					// Decimal arithmetic keeps the fraction: 2,500 of 10,000 bytes gives 0.25 *
					// 100 = 25, where integer division would stay at 0 until the copy ends.
					_myTask.SetStatus((decimal)totalBytesTransferred / (decimal)totalFileSize * 100);
				}

				//	if I'm being polled for cancel
				if (_copyCallback != null)
				{
					//	Check for cancel
					CallbackAction action = _copyCallback(source.FullName, destination.FullName, _myTask.PercentCompleted);
					// Copying the event to a local first means a handler removed between the null
					// check and the call cannot cause a null invocation.
					EventHandler<TaskFramework.TaskEventArgs> aborted = TaskAborted;
					if (action == CallbackAction.Cancel && aborted != null)
					{
						// raise the aborted notification
						aborted(this, new TaskFramework.TaskEventArgs(this._myTask));
					}
					// Cancel is passed back to the copy even when nobody handles TaskAborted,
					// because the event only reports the cancel.
					return TranslateToCopyFileCallbackAction(action);
				}

				//	I'm not being polled, do nothing.
				return CopyFileCallbackAction.Continue;
			}

			private static CopyFileCallbackAction TranslateToCopyFileCallbackAction(CallbackAction source)
			{
				// A numeric cast, so Cancel (1) becomes whichever CopyFileCallbackAction member
				// has the value 1.
				return (CopyFileCallbackAction)source;
			}

			public event System.EventHandler<TaskFramework.TaskExecutingEventArgs> TaskExecuting;

			public event System.EventHandler<TaskFramework.TaskProgressChangedEventArgs> TaskProgressChanged;

			public event EventHandler<TaskFramework.TaskEventArgs> TaskCompleted;

			public event EventHandler<TaskFramework.TaskEventArgs> TaskAborted;

			public event System.EventHandler<Zalvitec.TaskFramework.TaskFailedEventArgs> TaskFailed;

			/// <summary>
			/// Hands each of the five events to the framework helpers together with target.
			/// DetachHandlers below undoes the same five in the same order.
			/// </summary>
			public void AttachHandlers(TaskFramework.IProgressable target)
			{
				TaskFramework.Progressable.AttachTaskAborted(TaskAborted, target);
				TaskFramework.Progressable.AttachTaskCompleted(TaskCompleted, target);
				TaskFramework.Progressable.AttachTaskExecuting(TaskExecuting, target);
				TaskFramework.Progressable.AttachTaskFailed(TaskFailed, target);
				TaskFramework.Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
			}

			void Zalvitec.TaskFramework.IProgressable.DetachHandlers(Zalvitec.TaskFramework.IProgressable target)
			{
				Zalvitec.TaskFramework.Progressable.DetachTaskAborted(TaskAborted, target);
				Zalvitec.TaskFramework.Progressable.DetachTaskCompleted(TaskCompleted, target);
				Zalvitec.TaskFramework.Progressable.DetachTaskExecuting(TaskExecuting, target);
				Zalvitec.TaskFramework.Progressable.DetachTaskFailed(TaskFailed, target);
				Zalvitec.TaskFramework.Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
			}

			public bool Asynchronous
			{
				get
				{
					return _Asynchronous;
				}
				set
				{
					_Asynchronous = value;
				}
			}
		}

		#region SafeFindFileHandle
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
		public sealed class SafeFindFileHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
		{
			// This form is required by marshalling.
			private SafeFindFileHandle()
				: base(true)
			{
			}

			/// <summary>
			/// When ownsHandle is false, SafeHandle never calls ReleaseHandle, so FindClose is left
			/// to the real owner of the handle.
			/// </summary>
			public SafeFindFileHandle(IntPtr handle, bool ownsHandle)
				: base(ownsHandle)
			{
				base.SetHandle(handle);
			}

			override protected bool ReleaseHandle()
			{
				return NativeMethods.FindClose(base.handle);
			}
		}
		#endregion

		#region SafeMemoryBufferHandle
		internal sealed class SafeMemoryBufferHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
		{
			#region Class Member Declarations
			private int _capacity;
			#endregion

			#region Construction and Destruction
			/// <summary>
			/// Sets no buffer and leaves Capacity at 0, so ToByteArray returns null until a handle
			/// is set.
			/// </summary>
			public SafeMemoryBufferHandle(bool ownsHandle)
				: base(ownsHandle)
			{
			}

			[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
			public SafeMemoryBufferHandle(int capacity)
				: base(true)
			{
				// Allocates capacity bytes of unmanaged memory. ReleaseHandle frees them, so this
				// object owns the buffer.
				base.SetHandle(System.Runtime.InteropServices.Marshal.AllocHGlobal(capacity));
				_capacity = capacity;
			}

			override protected bool ReleaseHandle()
			{
				System.Runtime.InteropServices.Marshal.FreeHGlobal(base.handle);
				return true;
			}
			#endregion

			#region Public Props and Methods
			public int Capacity
			{
				get { return _capacity; }
			}

			public Byte[] ToByteArray(int startIndex, int length)
			{
				// An invalid handle yields null, not an empty array, so callers must check for
				// null.
				if (this.IsInvalid)
				{
					// nothing to copy
					return null;
				}

				Byte[] bytearray = new Byte[length];
				// The read starts startIndex bytes into the buffer. For example, with startIndex 4
				// and length 8 it reads bytes 4 to 11, so startIndex + length must stay within
				// Capacity. ToInt64 keeps the address arithmetic whole on 64-bit processes.
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr(base.handle.ToInt64() + startIndex), bytearray, 0, length);

				return bytearray;
			}

			[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
			public void CopyFrom(Byte[] source, int startIndex, int length)
			{
				// Here startIndex is an offset into source, not into the buffer. The bytes always
				// land at the start of the buffer, and length must not exceed Capacity.
				System.Runtime.InteropServices.Marshal.Copy(source, startIndex, base.handle, length);
			}
			#endregion
		}
		#endregion
	}
}
