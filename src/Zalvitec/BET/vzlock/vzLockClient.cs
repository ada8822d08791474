 /*
  * Client side of a named lock that lives on a remote host and is driven by vzlock shell commands
  * over SSH. Each operation asks AdapterFactory for a fresh adapter to Host, runs one command, and
  * disposes the adapter before returning, so no connection is held between calls. Failures from
  * Open can be routed to the LockError event instead of being thrown.
  */
 using System;
 using Zalvitec.BET.ESXHost.Commands;
 using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.FileSystem.Unix;
 using Zalvitec.Logging;
 using Zalvitec.Server.VzLock;
 using Zalvitec.Shell;
 using Zalvitec.Shell.Arguments;
 using Zalvitec.Shell.Commands;
 using Zalvitec.Shell.Commands.Unix;
 using Zalvitec.Shell.Commands.Unix.Native;
 using Zalvitec.Shell.Interfaces;

namespace Zalvitec.BET.vzlock
{
	public class Lock : IDisposable
	{
		public delegate void LockErrorEvent(object sender, ChannelErrorEventArgs e);

		private readonly string name;
		private readonly IHostSshCredentials host;
	    
		protected IAdapterFactory AdapterFactory { get; private set; }
		private LockErrorEvent _lockErrorEvent;

		/// <summary>
		/// The name must be non-null and hold a non-whitespace character, since TrimStart leaves an
		/// all-blank name empty. The host must be non-null; adapterFactory is stored as given.
		/// </summary>
		public Lock(string name, IHostSshCredentials host, IAdapterFactory adapterFactory)
		{
			if(null == name)
				throw new ArgumentNullException("name");
			if(0 == name.TrimStart().Length)
				throw new ArgumentException("Cannot be an empty string", "name");
			if(null == host)
				throw new ArgumentNullException("host");

			this.host = host;
			this.name = name;
			AdapterFactory = adapterFactory;
		}

		/// <summary>
		/// Runs only when Dispose was not called, since Dispose suppresses finalization.
		/// </summary>
		~Lock()
		{
			Dispose(false);
		}

		///<summary>
		/// Open the lock file.
		///</summary>
		public virtual void Open()
		{
			// All Open overloads funnel into Open(TimeSpan, out bool), with TimeSpan.Zero as the
			// default force value.
			Open(TimeSpan.Zero);

		}

		///<summary>
		/// Open the lock file.
		///</summary>
		public virtual void Open(TimeSpan force)
		{
			bool exists;
			Open(force, out exists);
		}

		///<summary>
		/// Open the lock file.
		///</summary>
		public virtual void Open(out bool exists)
		{
			Open(TimeSpan.Zero, out exists);
		}

		///<summary>
		/// Open the lock file.  Throws if the lock is busy.
		///</summary>
		public virtual void Open(TimeSpan force, out bool exists)
		{
			using (new Zalvitec.Logging.Tracer())
			{
				ShellCommandVzLockOpen command = new ShellCommandVzLockOpen(Name, force);

				using (ICommandAdapter adapter = AdapterFactory.CreateInstance(Host))
				{
					try
					{
						string result = adapter.Execute(command) as string;

						// exists is true only when the command returns exactly the string
						// "exists"; a non-string result counts as false.
						exists = result == "exists";
					}
					catch (LockBusyException)
					{
						// Because out parameters write through, the caller's variable reads true
						// even though the exception propagates.
						exists = true;
						throw;
					}
                    catch (Exception ex)
                    {
                        exists = false;
                        // The handler is read into a local once, so a concurrent unsubscribe
                        // cannot null it between the check and the call. With no subscribers the
                        // original exception is rethrown; otherwise the exception is reported and
                        // Open returns normally with exists false.
                        LockErrorEvent handler = _lockErrorEvent;
                        if (handler == null)
                            throw;
                        handler.Invoke(this, new ChannelErrorEventArgs(ex));
                    }
				}
			}
		}

        public event LockErrorEvent LockError
        {
            add 
            { 
                // Lock-free subscribe: combines with the last seen delegate and retries if another
                // thread changed the field in the meantime.
                LockErrorEvent oldHandler, assumedHandler = _lockErrorEvent;
                do
                {
                    oldHandler = assumedHandler;
                    LockErrorEvent newHandler = (LockErrorEvent)Delegate.Combine(oldHandler, value);
                    assumedHandler = System.Threading.Interlocked.CompareExchange(ref _lockErrorEvent, newHandler, oldHandler);
                } while (assumedHandler != oldHandler);
            }
            remove
            {
                LockErrorEvent assumedHandler = _lockErrorEvent;
                // Lock-free unsubscribe: retries the compare-exchange until it installs the
                // reduced delegate or the field becomes null.
                while (_lockErrorEvent != null)
                {
                    LockErrorEvent oldHandler = _lockErrorEvent;
                    LockErrorEvent newHandler = (LockErrorEvent)Delegate.Remove(oldHandler, value);
                    assumedHandler = System.Threading.Interlocked.CompareExchange(ref _lockErrorEvent, newHandler, oldHandler);
                    if (assumedHandler == oldHandler)
                        break;
                }
            }
        }

		///<summary>
		/// Close the lock.
		///</summary>
		public virtual void Close()
		{


			using (new Zalvitec.Logging.Tracer())
			{
				ShellCommandVzLockClose command = new ShellCommandVzLockClose(name);

				using (ICommandAdapter adapter = AdapterFactory.CreateInstance(Host))
				{
					// The timeout comes from the SSHChannelWaitTime setting in seconds, default
					// 60, converted to milliseconds, so 60 becomes 60000.
					adapter.Execute(command, AppConfigHelper.GetValue("SSHChannelWaitTime", 60) * 1000);
				}
			}
		}

		///<summary>
		/// Delete the lock.
		///</summary>
		public virtual void Delete()
		{


			using (new Zalvitec.Logging.Tracer())
			{
				ShellCommandVzLockDelete command = new ShellCommandVzLockDelete(Name);

				using (ICommandAdapter adapter = AdapterFactory.CreateInstance(Host))
				{
					adapter.Execute(command);
				}
			}
		}

		///<summary>
		/// Read the contents of an open lock file.
		///</summary>
		public virtual string Read()
		{
			string contents;
			using (new Zalvitec.Logging.Tracer())
			{
				ShellCommandVzLockRead command = new ShellCommandVzLockRead(Name);

				using (ICommandAdapter adapter = AdapterFactory.CreateInstance(Host))
				{
					// Returns null when the adapter result is not a string.
					contents = adapter.Execute(command) as string;
				}
			}

			return contents;
		}

		///<summary>
		/// Write contents to an open lock file.
		///</summary>
		public virtual void Write(string contents)
		{
			using (new Zalvitec.Logging.Tracer())
			{
				// The contents travel by file: they are uploaded over SFTP to a temp path, then
				// piped from cat into the vzlock write command.
				string path = UnixPath.GetTempPath();

				using (ISFTPAdapter sftpAdapter = AdapterFactory.CreateSFTPInstance(Host))
				{
					sftpAdapter.Upload(contents, path, false);
				}

				using (ICommandAdapter cmdAdapter = AdapterFactory.CreateInstance(host))
				{
					ShellCommandRm removeCommand = new ShellCommandRm(path) { Force = true };

					ShellCommand command = new ShellCommandCat(path)
						| new ShellCommandVzLockWrite(Name);

					// Results come back per command in an OutputMap. Only the pipeline's entry is
					// checked, and an exception stored there is rethrown.
					OutputMap result = (OutputMap)cmdAdapter.Execute(command & removeCommand);

					if (result[command] is Exception)
					{
						throw (Exception)result[command];
					}
				}
			}
		}

		///<summary>
		/// Name of the lock file.
		///</summary>
		public virtual string Name { get { return name; } }

		///<summary>
		/// Name of the sentry file.
		///</summary>
		public virtual string MetalockName { get { return Name + ".metalock"; } }

		///<summary>
		/// Host on which the lock resides.
		///</summary>
		public virtual IHostSshCredentials Host { get { return host; } }
		/// <summary>
		/// Suppresses finalization before calling Dispose(true), so the finalizer never runs for a
		/// disposed instance.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		/// <summary>
		/// Holds no resources itself; subclasses override it to release theirs, with disposing
		/// telling whether Dispose or the finalizer made the call.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
