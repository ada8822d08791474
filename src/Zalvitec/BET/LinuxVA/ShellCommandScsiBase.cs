/*
 * Holds the SCSI bus and unit numbers shared by the appliance's SCSI shell commands and formats
 * them as a bus:channel:target:lun address. Both numbers start at -1, meaning unset, and
 * FormatScsi refuses to format until both are set. The optional wait flag adds the device wait
 * time, which is 190 seconds unless changed.
 */
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Logging;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands.Unix;
using System.Text;

namespace Zalvitec.BET.LinuxVA
{
    #region Classes

    public abstract class ShellCommandScsiBase : ShellCommand
    {
        public int BusNumber
        {
            get { return _busNumber; }
            set { _busNumber = value; }
        }

        public int UnitNumber
        {
            get { return _unitNumber; }
            set { _unitNumber = value; }
        }

        public int DeviceAvailabilityWaitTimeInSeconds
        {
            get { return _deviceAvailabilityWaitTimeInSeconds; }
            set { _deviceAvailabilityWaitTimeInSeconds = value; }
        }

        public const int EmptyBusNumber = -1;
        public const int EmptyUnitNumber = -1;

        public string FormatScsi()
        {
            return FormatScsi(false);
        }

        /// <summary>
        /// Unit is checked before bus. Bus 2 and unit 3 with the wait flag give "2:0:3:0 -w 190";
        /// channel and lun are always 0.
        /// </summary>
        public string FormatScsi(bool useWaitTime)
        {
            if (UnitNumber == EmptyUnitNumber)
                throw new ShellCommandScsiException("Unit number has not been set.");
            if (BusNumber == EmptyBusNumber)
                throw new ShellCommandScsiException("Bus number has not been set.");

            StringBuilder text = new StringBuilder();
            // bus:channel:target:lun
            text.AppendFormat("{0}:0:{1}:0", BusNumber, UnitNumber);
            if (useWaitTime)
                text.AppendFormat(" -w {0}", DeviceAvailabilityWaitTimeInSeconds);

            return text.ToString();
        }

        private int _deviceAvailabilityWaitTimeInSeconds = 190;
        private int _busNumber = EmptyBusNumber;
        private int _unitNumber = EmptyUnitNumber;
    }

    #endregion Classes
}
