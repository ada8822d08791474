/*
 * Turns the channel callbacks of the Routrek.SSHC library into .NET events and a blocking wait for
 * channel readiness. The library calls the explicit ISSHChannelEventReceiver methods, which log in
 * some cases and forward to protected virtual On* methods. Those raise the matching event to
 * whatever handlers are subscribed at that moment. OnChannelReady also signals a ManualResetEvent
 * that WaitUntilReady blocks on, so a caller can open a channel and then wait for it. Extended
 * data and miscellaneous packets are dropped, and disposing signals and then closes the wait
 * handle.
 */
using System;
using System.Threading;

using Routrek.SSHC;

using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;

namespace Zalvitec.Shell.SSH
{
    internal class GranadosSshChannelEventReceiver : ISSHChannelEventReceiver, IDisposable
    {
        /// <summary>
        /// These fields back the five events below. The accessors update them with
        /// Interlocked.CompareExchange instead of a lock, and the On* methods read them to raise
        /// events.
        /// </summary>
        private EventHandler _ready;
        private EventHandler _closed;
        private EventHandler _eof;
        private EventHandler<ChannelErrorEventArgs> _error;
        private EventHandler<ChannelDataEventArgs> _data;
        
        public event EventHandler Ready
        {
            // Each pass combines the last value seen with value and tries to swap the result in,
            // and the loop ends only when CompareExchange returns a delegate equal to the one just
            // built. For example, with the field holding A, the first pass swaps in A+v and
            // returns A, so it repeats. The second pass rebuilds A+v, finds the field already
            // equal to it and stops. With a null field the same two passes leave just v.
            add
            {
                EventHandler prevHandler = _ready, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler += value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _ready, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
            // Removal runs the same loop with -=. Removing a handler that was never added leaves
            // newHandler equal to the value seen, so the first CompareExchange returns it
            // unchanged and the loop stops at once.
            remove
            {
                EventHandler prevHandler = _ready, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler -= value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _ready, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
        }
        /// <summary>
        /// Closed, EndOfFile, ChannelError and Data repeat the Ready accessors, each on its own
        /// backing field.
        /// </summary>
        public event EventHandler Closed
        {
            add
            {
                EventHandler prevHandler = _closed, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler += value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _closed, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
            remove
            {
                EventHandler prevHandler = _closed, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler -= value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _closed, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
        }

        public event EventHandler EndOfFile
        {
            add
            {
                System.EventHandler prevHandler = _eof, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler += value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _eof, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
            remove
            {
                EventHandler prevHandler = _eof, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler -= value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _eof, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
        }

        public event EventHandler<ChannelErrorEventArgs> ChannelError
        {
            add
            {
                EventHandler<ChannelErrorEventArgs> prevHandler = _error, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler += value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _error, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
            remove
            {
                EventHandler<ChannelErrorEventArgs> prevHandler = _error, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler -= value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _error, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
        }

        public event EventHandler<ChannelDataEventArgs> Data
        {
            add
            {
                EventHandler<ChannelDataEventArgs> prevHandler = _data, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler += value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _data, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
            remove
            {
                EventHandler<ChannelDataEventArgs> prevHandler = _data, newHandler;
                do
                {
                    newHandler = prevHandler;
                    newHandler -= value;
                    prevHandler =
                        System.Threading.
                        Interlocked.CompareExchange(ref _data, newHandler, prevHandler
                            );
                }
                while (prevHandler != newHandler);
            }
        }
        

        /// <summary>
        /// This is a manual-reset handle, so once it is set, every current and later WaitUntilReady
        /// call returns without blocking. It starts unsignaled and is null after Dispose.
        /// </summary>
        private ManualResetEvent channelIsReady;

        public GranadosSshChannelEventReceiver()
        {
            this.channelIsReady = new ManualResetEvent(false);
        }

        /// <summary>
        /// The finalizer passes false so that the wait handle, which may already have been
        /// finalized itself, is not touched.
        /// </summary>
        ~GranadosSshChannelEventReceiver()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Blocks until OnChannelReady or Dispose signals the handle, or throws TimeoutException
        /// once millisecondsTimeout passes. For example, 5000 gives up after five seconds, and
        /// Timeout.Infinite (-1) waits without limit.
        /// </summary>
        public void WaitUntilReady(int millisecondsTimeout)
        {
            Logger.Get().WriteDebug("Calling GranadosSshChannelEventReceiver::WaitUntilReady::WaitOne with a timeout of {0}ms", millisecondsTimeout);
            if (this.channelIsReady.WaitOne(millisecondsTimeout,
                                            false) == false)
            {
                Logger.Get().WriteError("[TaskLog] - GranadosSshChannelEventReceiver.WaitUntilReady: Timed out waiting for SSH channel");
                throw new TimeoutException("Timed out waiting for SSH channel to become ready");
            }
        }

        #region ISSHChannelEventReceiver Members

        protected virtual void OnChannelEOF()
        {
            if (_eof != null) _eof(this, new EventArgs());
        }
        
        protected virtual void OnChannelClosed()
        {
            if (_closed != null) _closed(this, new EventArgs());
        }

        /// <summary>
        /// The received buffer is passed along with its offset and length, so handlers should read
        /// only the length bytes starting at offset.
        /// </summary>
        protected virtual void OnData(byte[] data, int offset, int length)
        {
            if (_data != null) _data(this, new ChannelDataEventArgs(data, offset, length));
        }

        /// <summary>
        /// The handle is set before Ready is raised, so a thread blocked in WaitUntilReady is
        /// released even when no Ready handler is attached.
        /// </summary>
        protected virtual void OnChannelReady()
        {
            channelIsReady.Set();
            if (_ready != null) _ready(this, new EventArgs());
        }

        /// <summary>
        /// With no ChannelError subscriber, the error is dropped after the interface method's log
        /// entry. Otherwise it is logged again with the message from args and passed on.
        /// </summary>
        protected virtual void OnChannelError(ChannelErrorEventArgs args)
        {
            if (_error == null) return;
            Logger.Get().WriteError("[TaskLog] - GranadosSshChannelEventReceiver.OnChannelError: " + args.ChannelErrorMessage);
            _error(this, args);
        }

        /// <summary>
        /// These explicit implementations are what the library calls. Routing them to the virtual
        /// methods lets a subclass change what is raised without touching the interface mapping.
        /// </summary>
        void ISSHChannelEventReceiver.OnData(byte[] data, int offset, int length)
        {
            this.OnData(data,
                        offset,
                        length);
        }

        void ISSHChannelEventReceiver.OnExtendedData(int type, byte[] data)
        {
            ; //We don't do anything with extended data...
        }

        void ISSHChannelEventReceiver.OnChannelClosed()
        {
            Logger.Get().WriteObject("GranadosSshChannelEventReceiver::OnChannelClosed", this, true);
            this.OnChannelClosed();
        }

        void ISSHChannelEventReceiver.OnChannelEOF()
        {
            this.OnChannelEOF();
        }

        void ISSHChannelEventReceiver.OnChannelError(System.Exception error, string msg)
        {
            Logger.Get().WriteError("GranadosSshChannelEventReceiver::OnChannelError, Message: " + msg);
            // The exception and message are wrapped in ChannelErrorEventArgs, with null as the
            // middle argument.
            this.OnChannelError(new ChannelErrorEventArgs(error,
                                                           null,
                                                           msg));
        }

        void ISSHChannelEventReceiver.OnChannelReady()
        {
            Logger.Get().WriteDebug("GranadosSshChannelEventReceiver::OnChannelReady");
            this.OnChannelReady();
        }

        void ISSHChannelEventReceiver.OnMiscPacket(byte packet_type,
                                                   byte[] data,
                                                   int offset,
                                                   int length)
        {
            ; //Miscellaneous packets are ignored.
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        /// <summary>
        /// Setting the handle before closing it releases any thread waiting in WaitUntilReady,
        /// which then returns normally instead of timing out. The field is cleared on both paths,
        /// so a second Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.channelIsReady != null)
            {
                this.channelIsReady.Set();
                this.channelIsReady.Close();
            }
            this.channelIsReady = null;
        }

        #endregion
    }
}
