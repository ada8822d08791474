/*
 * Collects text arriving on an SSH channel and lets a caller block until that text matches a
 * regular expression, either directly through Read or through the BeginRead/EndRead pair. OnData
 * decodes each chunk, strips terminal control sequences, appends the text to a buffer and pulses
 * the bufferLock monitor. Read waits on that monitor until the pattern matches, the timeout passes
 * or an error is recorded. Channel close, EOF, channel errors and CancelRead(string) record an
 * exception and pulse, so a waiting Read wakes and throws it. Each Read, however it ends, empties
 * both buffers.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using Zalvitec.Logging;

namespace Zalvitec.Shell.SSH
{
	internal class GranadosSshChannelDataReader : GranadosSshChannelEventReceiver
	{
		#region Constructors
		public GranadosSshChannelDataReader()
		{
            buffer = new StringBuilder();
            auxBuffer = new StringBuilder();
            bufferLock = new object();
            readCompleted = new AutoResetEvent(false);

            // Kept in a field so that EndRead calls EndInvoke on the same delegate that BeginRead
            // used.
            readDelegate = Read;
		}

		#endregion

		#region Protected Methods

		protected override void OnChannelClosed()
		{
			base.OnChannelClosed();
			// A waiting Read wakes and throws this. If no Read is running, the exception stays in
			// error and the next Read throws it at once.
			CancelRead(new OperationCanceledException("SSH channel was closed."));
		}

        protected override void OnChannelEOF()
		{
            base.OnChannelEOF();
			CancelRead(new OperationCanceledException("SSH channel received an EOF."));
		}

		protected override void OnChannelError(Arguments.ChannelErrorEventArgs args)
		{
			base.OnChannelError(args);
			CancelRead(args.Error);
		}

		#endregion

		#region Public Methods
		private delegate string AsyncRead(Regex endOfOutput, int millisecondTimeout);

        public IAsyncResult BeginRead(Regex endOfOutput,
            int millisecondTimeout, AsyncCallback callback, object state)
        {
            // Runs Read through the delegate's asynchronous invocation. EndRead then returns the
            // matched text or rethrows whatever Read threw.
            return this.readDelegate.BeginInvoke(endOfOutput, millisecondTimeout, callback, state);
        }

        public string EndRead(IAsyncResult result)
        {
            return this.readDelegate.EndInvoke(result);
        }

        public virtual string Read(Regex endOfOutput, int millisecondTimeout)
        {
            // Holding bufferLock for the whole read keeps a second Read out. Monitor.Wait releases
            // it while sleeping, and that is what lets OnData and CancelRead get in.
            lock (bufferLock)
            {
                reading = true;
                try
                {
                    string stringRead;
                    lock (_cancelLock)
                    {
                        // A CancelRead() made before this Read started is consumed here, and the
                        // read returns an empty string.
                        if (_cancel)
                        {
                            _cancel = false;
                            return string.Empty;
                        }
                    }

                    // Throws an error that was recorded while no Read was running, such as a
                    // channel close.
                    RaiseErrorIfSet();

                    stringRead = string.Empty;

                    // Only buffer is matched, not auxBuffer, so after OnData moves older text out,
                    // the pattern must appear in the newer text.
                    while (error == null && !endOfOutput.IsMatch(stringRead = buffer.ToString()))
                    {
                        // we sleep here for the timeout or until next call to OnData, which will wake us up
                        if (!Monitor.Wait(bufferLock, millisecondTimeout))
                        {
                            // Each wake-up restarts the full timeout. If data keeps arriving
                            // without matching, the total wait can therefore exceed
                            // millisecondTimeout.
                            error = new TimeoutException("Timed out waiting for stream pattern.");
                        }

                        // The parameterless CancelRead does not pulse, so the loop sees it only
                        // after the next data, error or timeout wakes it.
                        lock (_cancelLock)
                        {
                            if (_cancel)
                            {
                                _cancel = false;
                                stringRead = string.Empty;
                                return stringRead;
                            }
                        }
                    }

                    if (endOfOutput.IsMatch(stringRead))
                    {
                        Logger.Get().WriteDebug("[TaskLog] - GranadosSshChannelDataReader.Read - end of stream MATCH detected - {0} ------ Expected: {1}",
                                                stringRead, endOfOutput);
                    }
                    else if (error != null)
                    {
                        Logger.Get().WriteError("[TaskLog] - GranadosSshChannelDataReader.Read - (received = " + stringRead + "), (expected = " + endOfOutput + "), error = " + error.Message);
                    }
                    else
                    {
                        Logger.Get().WriteError("[TaskLog] - GranadosSshChannelDataReader.Read - end of stream MATCH NOT detected (received = " + stringRead + "), (expected = " + endOfOutput + ")");
                    }
                    // Timeouts and channel errors leave the loop with error set, and they surface
                    // here as exceptions.
                    RaiseErrorIfSet();


                    // Text that OnData moved to auxBuffer is older, so it goes first and the
                    // result stays in arrival order.
                    return auxBuffer + stringRead;
                }
                finally
                {
                    // Resetting here means a recorded error is thrown at most once and unmatched
                    // text does not carry into the next Read. readCompleted releases a
                    // CancelRead(string) caller that is waiting.
                    error = null;
                    reading = false;
                    buffer = new StringBuilder();
                    auxBuffer = new StringBuilder();
                    readCompleted.Set();
                }
            }
        }

		private void RaiseErrorIfSet()
		{
            if (error != null)
			{
                throw error;
			}
		}

		/// <summary>
		/// Decodes with the shared shell encoding, then strips control sequences so that patterns
		/// see plain text. It removes a fixed charset sequence, CSI sequences (ESC '[' with digits,
		/// ';' or '?' and one final character), the 0x0F character, and ESC followed by any run of
		/// '='.
		/// </summary>
		protected static string Buffer2String(byte[] data, int offset, int length)
		{
            string stringRead = ShellEncoding.EncodingFormat.GetString(data, offset, length);
            stringRead = stringRead.Replace("\x1b(B\x1b)0", string.Empty);
            stringRead = Regex.Replace(stringRead, "\x1b\\[[0-9;?]*[^0-9;]", string.Empty, RegexOptions.Compiled);
            stringRead = stringRead.Replace("\x0f".ToString(), string.Empty);
            stringRead = Regex.Replace(stringRead, "\x1b" + "=*", string.Empty, RegexOptions.Compiled);
			return stringRead;
		}
		#endregion

        public void ClearCancel()
        {
            lock (_cancelLock)
            {
                _cancel = false;
            }
        }

        /// <summary>
        /// Only sets a flag that Read checks at its start and after each wake-up. ClearCancel
        /// undoes it if no Read has consumed it yet.
        /// </summary>
        public void CancelRead()
        {
            lock (_cancelLock)
            {
                _cancel = true;
            }
        }

        public void CancelRead(string reason)
        {
            bool wait;
            lock (bufferLock)
            {
                wait = reading;
                // Reset under bufferLock before the error is pulsed, so a Set left over from an
                // earlier read cannot release the wait below early.
                readCompleted.Reset();
                CancelRead(new OperationCanceledException(reason));
            }
            if (wait)
            {
                readCompleted.WaitOne();
            }
        }

		private void CancelRead(Exception errorToThrow)
		{
            lock (bufferLock)
			{
                error = errorToThrow;
                 Monitor.Pulse(bufferLock);
			}
		}

        protected override void OnData(byte[] data, int offset, int length)
		{
            lock (bufferLock)
			{
                // Once buffer passes 65,536 characters, its oldest 32,768 move to auxBuffer. For
                // example, at 70,000 characters, 37,232 stay before the new chunk is appended.
                if (buffer.Length > maxArray)
                {
                    buffer.CopyTo(0, tempStorage, 0, copySize );
                    buffer.Remove(0, copySize);
                    auxBuffer.Append(tempStorage, 0, copySize);
                }
                buffer.Append(Buffer2String(data, offset, length));
                Monitor.Pulse(bufferLock);
			}
		}

        private StringBuilder buffer;
        private StringBuilder auxBuffer;
        private readonly object bufferLock;
        private Exception error;
        private readonly AutoResetEvent readCompleted;
        private readonly AsyncRead readDelegate;
        /// <summary>
        /// Scratch space for the move in OnData. It must hold at least copySize characters.
        /// </summary>
        private char[] tempStorage = new char[40*1024];
        private int maxArray = 64 * 1024;
        private int copySize = 32 * 1024;

        private bool _cancel;
        /// <summary>
        /// True while a Read holds or waits on bufferLock. CancelRead(string) uses it to decide
        /// whether to wait for readCompleted.
        /// </summary>
        private bool reading;
        private readonly object _cancelLock = new object();

	}
}
