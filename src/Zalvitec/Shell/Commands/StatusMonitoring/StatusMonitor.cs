using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using Zalvitec.Common;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.Types;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
namespace Zalvitec.Shell.Commands.StatusMonitoring
{
    /// <summary>
    /// Base class to send, receive and manage commands on the status port
    /// </summary>
    [Serializable]
    public abstract class StatusMonitor : IDisposable
    {
        protected const string MaxRetriesAppConfigKey = "StatusPortMaxRetry";
        protected const int MaxRetriesDefault = 10;

        protected const string MaxRetriesDelayAppConfigKey = "StatusPortMaxRetryDelay";
        protected const int MaxRetriesDelayDefault = 2500;

        private const string MinimumPortNumberAppConfigKey = "StatusPortMinimumPortNumber";
        private const ushort DefaultMinimumPortNumber = 51000;

        private const string MaximumPortNumberAppConfigKey = "StatusPortMaximumPortNumber";
        private const ushort DefaultMaximumPortNumber = 51400;

        /// <summary>
        /// Zero means not yet read from config. Both values are static, shared by all instances and
        /// loaded once by SetPortRange.
        /// </summary>
        private static ushort _minimumPortNumber = 0;
        private static ushort _maximumPortNumber = 0;

        public abstract event EventHandler<ChannelErrorEventArgs> ReceiverError;
        public abstract event EventHandler<ChannelDataEventArgs> Data;

        public ushort PortNumber { get; private set; }

        public bool Connecting { get; set; }
        public abstract bool Connected { get; }

        public virtual string BuildCommandParameter()
        {
            // Produces, for example, " -s 51003". PortNumber must already be assigned, or 0 is
            // sent.
            return string.Format(" -s {0}", PortNumber);
        }

        public abstract void Start(ShellCommandContext commandContext);
        public abstract void Stop();

        /// <summary>
        /// A collection to house in memory ONLY ports used by this object instance
        /// </summary>
        private readonly HashSet<int> InternallyUsedPortNumbers = new HashSet<int>();
        /// <summary>
        /// A Read-Write collection to house all ports used for status in this process
        /// </summary>        
        private static readonly HashSet<int> UsedPortNumbers = new HashSet<int>();
        /// <summary>
        /// A random generator used to pick port numbers
        /// </summary>
        private static readonly Random _randomGenerator = new Random();

        /// <summary>
        /// Constructor - Base constructor for StatusMonitor, allows the consumer of the
        /// constructor to specify whether a Port should be automatically assigned.
        /// </summary>
        /// <param name="setPort">Specifies whether a port should be automatically assigned</param>
        protected StatusMonitor(bool setPort)
        {
            // The range must be loaded before AssignNewPort, which draws from the static bounds.
            SetPortRange();
            if (setPort)
            {
                //BEWARE: for no SETPORT, something else must set the port before this methods need
                //to be used.
                AssignNewPort();
            }
        }

        /// <summary>
        /// Constructor - Base constructor for StatusMonitor, which will auto assign
        /// a new port on the object.
        /// </summary>
        protected StatusMonitor()
        {
            SetPortRange();
            AssignNewPort();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~StatusMonitor()
        {
            Dispose(false);
        }

        /// <summary>
        /// Sets the port numer for the statusmonitor.  Randomly generates one from the acceptable range.
        /// <remarks>Very important that this function is atomic</remarks>
        /// </summary>
        public void AssignNewPort()
        {
            int maxRetries = AppConfigHelper.GetValue(MaxRetriesAppConfigKey, MaxRetriesDefault);
            int tried = 0;
            // Zero marks "no port yet". The loop ends when a port is set or after maxRetries
            // failed rounds.
            PortNumber = 0;

            Logger.Get().WriteDebug("Status Monitor Max Retries: " + maxRetries);
            while (PortNumber == 0 && tried < maxRetries)
            {
                int candidate;
                lock (UsedPortNumbers)
                {
                    // Random.Next excludes the upper bound, so with the defaults the pick is
                    // 51000-51399. The increment below can still reach 51400. The lock also
                    // serializes use of the shared Random.
                    candidate = _randomGenerator.Next(_minimumPortNumber, _maximumPortNumber);
                    // Walks upward from the pick past used ports and never wraps. Free ports below
                    // the pick are not tried, so a round can fail while some remain.
                    while (candidate <= _maximumPortNumber && UsedPortNumbers.Contains(candidate))
                        candidate++;

                    //If we incremented off the end of the range, there were no available ports
                    //and PortNumber stays 0 to trigger a retry (if any are left)
                    if (candidate <= _maximumPortNumber)
                    {
                        //Add all records of this port being used 
                        UsedPortNumbers.Add(candidate);
                        // Recorded per instance so Dispose releases only this instance's ports.
                        // Ports from earlier calls stay reserved until disposal.
                        InternallyUsedPortNumbers.Add(candidate);
                        PortNumber = Convert.ToUInt16(candidate);
                    }
                }
                // Only failed rounds count and sleep 5 s. With the default of 10 retries, a call
                // can block about 50 s before throwing.
                if (PortNumber == 0)
                {
                    tried++;
                    //only sleep if PortNumber == 0, otherwise we've already got a port.
                    Thread.Sleep(5000);
                }
            }
            if (PortNumber == 0)
            {
                throw new NoPortAvailableForStatusMonitorException();
            }
            Logger.Get().WriteObject("New port assigned!", PortNumber, true);
        }
        
        /// <summary>
        /// Initialized the status monitor availble port range from the config file.
        /// </summary>
        private static void SetPortRange()
        {
            // Once nonzero, the config is not reread.
            if (_minimumPortNumber == 0)
            {
                _minimumPortNumber = AppConfigHelper.GetValue(MinimumPortNumberAppConfigKey, DefaultMinimumPortNumber);
            }
            if (_maximumPortNumber == 0)
            {
                _maximumPortNumber = AppConfigHelper.GetValue(MaximumPortNumberAppConfigKey, DefaultMaximumPortNumber);
            }

            // Verify that max is not less than min.
            if (_maximumPortNumber - _minimumPortNumber < 1)
            {
                // The difference is computed in int, so a max below min goes negative instead of
                // wrapping. Any range where max is not above min is replaced by 51000-51400, with
                // a warning.
                StringBuilder message = new StringBuilder();
                message.AppendFormat("The status port range specified in the application configuration ({0} -{1}) is invalid.  ", _minimumPortNumber, _maximumPortNumber);
                message.Append("StatusPortMinimumPortNumber must be less than StatusPortMaximumPortNumber.  ");
                message.AppendFormat("The default range ({0} - {1}) will be used.", DefaultMinimumPortNumber, DefaultMaximumPortNumber);
                Logger.Get().WriteWarning(message.ToString());

                _minimumPortNumber = DefaultMinimumPortNumber;
                _maximumPortNumber = DefaultMaximumPortNumber;
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the ports are already released.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Frees all ports allocated by this object from statusMonitors available port range
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Runs from both Dispose and the finalizer. It takes the same lock as AssignNewPort
            // and removes only ports this instance recorded.
            lock (UsedPortNumbers)
            {
                foreach (int internalPortNumber in InternallyUsedPortNumbers)
                {
                    UsedPortNumbers.Remove(internalPortNumber);
                }
            }
        }

    }
}
