/*
 * Concrete SCSI and scratch-disk shell commands for the Linux appliance, each building one script
 * call and handing its output to a matching result parser. The scratch commands run
 * scratch_scsi.sh with SCSI_PL_PATH added to the environment. They pick the operation by flag (-a
 * add, -d delete, -g grow, -l list) and fall back to address 0:0:1:0 when either number is unset.
 * The delete and scan commands run Perl scripts and have no fallback, so FormatScsi throws unless
 * both numbers were set. Every command here declares VzvaPackage as its required package.
 */
using System.Text;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using System.Security;

namespace Zalvitec.BET.LinuxVA
{
    #region Classes

    /// <summary>
    /// Adds a scratch disk at the given address and passes the device wait time with -w.
    /// </summary>
    public class ShellCommandAddScratch : ShellCommandScsiBase
    {
        public ShellCommandAddScratch(int busNumber, int unitNumber)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
        }

        public ShellCommandAddScratch(int busNumber, int unitNumber, int deviceWaitTimeInSeconds)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
            DeviceAvailabilityWaitTimeInSeconds = deviceWaitTimeInSeconds;
        }

        /// <summary>
        /// The environment variable is added before the script line is returned. With bus or unit
        /// at -1, the fixed 0:0:1:0 address is used and no wait time is sent. Bus 1 and unit 2 with
        /// the default wait give "/root/vautil/scratch_scsi.sh -a 1:0:2:0 -w 190".
        /// </summary>
        public override string Build(IShellEscaper escaper)
        {
            SecureString path = StringFactory.CreateReadOnlySecureString("/root/vautil");
            EnvironmentVariables.Add("SCSI_PL_PATH", path);

            StringBuilder commandLine = new StringBuilder("/root/vautil/scratch_scsi.sh");
            if (UnitNumber == EmptyUnitNumber || BusNumber == EmptyBusNumber)
                commandLine.Append(" -a 0:0:1:0");
            else
                commandLine.AppendFormat(" -a {0}", FormatScsi(true));

            return commandLine.ToString();
        }

        public override object Parse(string output)
        {
            return AddScratchResult.Parse(output);
        }

        public override Package RequiredPackage()
        {
            return new VzvaPackage();
        }
    }

    /// <summary>
    /// Removes a scratch disk; unlike add and resize, the address is sent without the wait time
    /// even when the constructor was given one.
    /// </summary>
    public class ShellCommandDeleteScratch : ShellCommandScsiBase
    {
        public ShellCommandDeleteScratch(int busNumber, int unitNumber)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
        }

        public ShellCommandDeleteScratch(int busNumber, int unitNumber, int deviceWaitTimeInSeconds)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
            DeviceAvailabilityWaitTimeInSeconds = deviceWaitTimeInSeconds;
        }

        public override string Build(IShellEscaper escaper)
        {
            SecureString path = StringFactory.CreateReadOnlySecureString("/root/vautil");
            EnvironmentVariables.Add("SCSI_PL_PATH", path);

            // Bus 1 and unit 2 give " -d 1:0:2:0"; an unset number gives " -d 0:0:1:0".
            StringBuilder commandLine = new StringBuilder("/root/vautil/scratch_scsi.sh");
            if (UnitNumber == EmptyUnitNumber || BusNumber == EmptyBusNumber)
                commandLine.Append(" -d 0:0:1:0");
            else
                commandLine.AppendFormat(" -d {0}", FormatScsi());

            return commandLine.ToString();
        }

        public override object Parse(string output)
        {
            return RemoveScratchResult.Parse(output);
        }

        public override Package RequiredPackage()
        {
            return new VzvaPackage();
        }
    }

    /// <summary>
    /// Deletes a SCSI device through del_scsi.pl. The parameterless and wait-only constructors
    /// leave both numbers at -1, so BusNumber and UnitNumber must be set before Build or FormatScsi
    /// throws.
    /// </summary>
    public class ShellCommandDeleteScsi : ShellCommandScsiBase
    {
        public ShellCommandDeleteScsi()
        { }

        public ShellCommandDeleteScsi(int deviceWaitTimeInSeconds)
        {
            DeviceAvailabilityWaitTimeInSeconds = deviceWaitTimeInSeconds;
        }

        public ShellCommandDeleteScsi(int busNumber, int unitNumber)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
        }

        public ShellCommandDeleteScsi(int busNumber, int unitNumber, int deviceWaitTimeInSeconds)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
            DeviceAvailabilityWaitTimeInSeconds = deviceWaitTimeInSeconds;
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder commandLine = new StringBuilder();

            commandLine.Append("/usr/bin/perl -I /root/vautil /root/vautil/del_scsi.pl");
            // The address goes without -w, so a wait time given to a constructor does not reach
            // the command line.
            commandLine.AppendFormat(" -b {0}", FormatScsi());

            return commandLine.ToString();
        }

        public override object Parse(string output)
        {
            return DeleteScsiResults.Parse(output);
        }

        public override Package RequiredPackage()
        {
            return new VzvaPackage();
        }
    }

    /// <summary>
    /// Lists scratch disks; it takes no address, so it derives from ShellCommand rather than
    /// ShellCommandScsiBase.
    /// </summary>
    public class ShellCommandGetScrathDisk : ShellCommand
    {
        public override string Build(IShellEscaper escaper)
        {
            SecureString path = StringFactory.CreateReadOnlySecureString("/root/vautil");
            EnvironmentVariables.Add("SCSI_PL_PATH", path);

            StringBuilder commandLine = new StringBuilder("/root/vautil/scratch_scsi.sh");
            commandLine.Append(" -l");

            return commandLine.ToString();
        }

        public override object Parse(string output)
        {
            return GetScratchResult.Parse(output);
        }

        public override Package RequiredPackage()
        {
            return new VzvaPackage();
        }
    }

    /// <summary>
    /// Grows the scratch disk with -g and, as the add command does, sends the wait time when an
    /// address is set.
    /// </summary>
    public class ShellCommandResizeScratch : ShellCommandScsiBase
    {
        public ShellCommandResizeScratch(int busNumber, int unitNumber)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
        }

        public ShellCommandResizeScratch(int busNumber, int unitNumber, int deviceWaitTimeInSeconds)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
            DeviceAvailabilityWaitTimeInSeconds = deviceWaitTimeInSeconds;
        }

        public override string Build(IShellEscaper escaper)
        {
            SecureString path = StringFactory.CreateReadOnlySecureString("/root/vautil");
            EnvironmentVariables.Add("SCSI_PL_PATH", path);

            StringBuilder commandLine = new StringBuilder("/root/vautil/scratch_scsi.sh");
            if (UnitNumber == EmptyUnitNumber || BusNumber == EmptyBusNumber)
                commandLine.Append(" -g 0:0:1:0");
            else
                commandLine.AppendFormat(" -g {0}", FormatScsi(true));
            return commandLine.ToString();
        }

        public override object Parse(string output)
        {
            return GrowScratchResult.Parse(output);
        }

        public override Package RequiredPackage()
        {
            return new VzvaPackage();
        }
    }

    /// <summary>
    /// Scans for a SCSI device through scan_scsi.pl. Like the delete command it needs both numbers
    /// set before Build, and it always sends the wait time.
    /// </summary>
    public class ShellCommandScanScsi : ShellCommandScsiBase
    {
        public ShellCommandScanScsi()
        { }

        public ShellCommandScanScsi(int deviceWaitTimeInSeconds)
        {
            DeviceAvailabilityWaitTimeInSeconds = deviceWaitTimeInSeconds;
        }

        public ShellCommandScanScsi(int busNumber, int unitNumber)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
        }

        public ShellCommandScanScsi(int busNumber, int unitNumber, int deviceWaitTimeInSeconds)
        {
            BusNumber = busNumber;
            UnitNumber = unitNumber;
            DeviceAvailabilityWaitTimeInSeconds = deviceWaitTimeInSeconds;
        }

        public override string Build(IShellEscaper escaper)
        {
            StringBuilder commandLine = new StringBuilder();

            commandLine.Append("/usr/bin/perl -I /root/vautil /root/vautil/scan_scsi.pl");
            // Bus 0, unit 5 and a 60-second wait give " -b 0:0:5:0 -w 60".
            commandLine.AppendFormat(" -b {0}", FormatScsi(true));

            return commandLine.ToString();
        }

        public override object Parse(string output)
        {
            return ScanScsiResults.Parse(output);
        }

        public override Package RequiredPackage()
        {
            return new VzvaPackage();
        }
    }

    #endregion Classes
}
