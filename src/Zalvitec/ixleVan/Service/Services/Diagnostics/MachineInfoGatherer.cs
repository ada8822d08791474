/*
 * Collects text descriptions of the host machine for the bug report: OS version, the current
 * thread's cultures, temp path, machine name, Windows services and drivers, mapped network drives
 * from the net use command, recent Application log entries, running processes, and values exposed
 * by EnvironmentHelper. Each public method returns one self-contained string and does not depend
 * on the others. The tabular outputs share one layout: fixed-width columns built with PadRight and
 * PadLeft, a dashed rule as wide as the header, and rows joined by Helpers.ToRows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Threading;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    /// <summary>
    /// Any information that we would gather from the machine that the service is running on.
    /// </summary>
    public class MachineInfoGatherer
    {
        public static string GetOsInformation()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// Reads the culture of whichever thread runs the gatherer, which under DiagnosticsService
        /// is a thread-pool thread, so it shows that thread's culture and not the requesting
        /// client's.
        /// </summary>
        public static string GetOsCulture()
        {
            return Thread.CurrentThread.CurrentCulture.Name;
        }

        public static string GetUiCulture()
        {
            return Thread.CurrentThread.CurrentUICulture.Name;
        }

        public static string GetTempDirectory()
        {
            return Path.GetTempPath();
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        public static string GetServices()
        {
            return ToString(ServiceController.GetServices());
        }

        /// <summary>
        /// GetDevices returns the driver entries, shown with the same table layout as GetServices.
        /// </summary>
        public static string GetDeviceDrivers()
        {
            return ToString(ServiceController.GetDevices());
        }

        /// <summary>
        /// The column widths 50+50+25+25 add up to the 150-dash rule. PadRight never truncates, so
        /// a name longer than 50 characters shifts the rest of its row to the right.
        /// </summary>
        public static string ToString(IEnumerable<ServiceController> source)
        {
            return Environment.NewLine
                   + "ServiceName".PadRight(50)
                   + "DisplayName".PadRight(50)
                   + "ServiceType".PadRight(25)
                   + "Status".PadRight(25)
                   + Environment.NewLine
                   + new string('-', 150)
                   + Environment.NewLine
                   + source.Select(each => each.ServiceName.PadRight(50)
                                           + each.DisplayName.PadRight(50)
                                           + each.ServiceType.ToString().PadRight(25)
                                           + each.Status.ToString().PadRight(25))
                         .ToRows()
                   + Environment.NewLine;
        }

        public static string GetMachineId()
        {
            return EnvironmentHelper.WmiUuid.ToString();
        }

        /// <summary>
        /// UseShellExecute must be false for RedirectStandardOutput to take effect. ReadToEnd
        /// returns once the command closes its output, and disposing the Process releases its
        /// handle.
        /// </summary>
        public static string GetNetUseInfo()
        {
            using (var process = new Process
                                     {
                                         StartInfo = new ProcessStartInfo("net", "use")
                                                         {
                                                             RedirectStandardOutput = true,
                                                             UseShellExecute = false,
                                                             CreateNoWindow = true
                                                         }
                                     })
            {
                process.Start();
                return process.StandardOutput.ReadToEnd() + Environment.NewLine;
            }
        }

        /// <summary>
        /// Keeps only Application log entries generated less than two days before now; every other
        /// log maps to an empty list. SelectMany's result selector then formats just those entries,
        /// tagging each one with its log name.
        /// </summary>
        public static string GetEventViewerLogs()
        {
            return Environment.NewLine +
                   EventLog.GetEventLogs()
                       .SelectMany(each =>
                                       {
                                           if (each.Log == "Application")
                                           {
                                               return each.Entries.Cast<EventLogEntry>()
                                                   .Where(eachEntry => eachEntry.TimeGenerated > DateTime.Now.Subtract(TimeSpan.FromDays(2)));
                                           }
                                           return new List<EventLogEntry>();
                                       }, (eachLog, eachEntry) => string.Format(
                                                                  "Log: {0} Level: {1} DateTime: {2} Source: {3} EventID: {4}, TaskCategory: {5} Message: {6} User: {7}",
                                                                  eachLog.Log,
                                                                  eachEntry.EntryType,
                                                                  eachEntry.TimeGenerated,
                                                                  eachEntry.Source,
                                                                  eachEntry.InstanceId,
                                                                  eachEntry.Category,
                                                                  eachEntry.Message,
                                                                  eachEntry.UserName))
                       .ToRows() + "\n\n";
        }

        public static string GetCpuInfo()
        {
            return EnvironmentHelper.WmiCpuInfo;
        }

        public static string GetSystemInfo()
        {
            return EnvironmentHelper.WmiSystemInfo;
        }

        /// <summary>
        /// The header widths 50+20+20+25+20+20 equal the 155-dash rule. Each cell is wrapped in
        /// Helpers.Try on its own, so a property that throws, as process data can when a process
        /// exits or denies access, shows N/A in that cell while the rest of the row is kept.
        /// </summary>
        public static string GetProcesses()
        {
            return Environment.NewLine
                    + "Name".PadRight(50)
                    + "Threads".PadLeft(20)
                    + "TotalProcTime".PadLeft(20)
                    + "StartTime".PadLeft(25)
                    + "PhysMem (KB)".PadLeft(20)
                    + "VirtMem (KB)".PadLeft(20)
                    + Environment.NewLine
                    + new string('-', 155)
                    + Environment.NewLine
                   + Process.GetProcesses().Select(each =>

                                            Helpers.Try(() => each.ProcessName).PadRight(50)
                                          + Helpers.Try(() => each.Threads.Count.ToString()).PadLeft(20)
                                          + Helpers.Try(() => each.TotalProcessorTime.TotalSeconds.ToString("0.00")).PadLeft(20)
                                          + Helpers.Try(() => each.StartTime.ToString()).PadLeft(25)
                                          + Helpers.Try(() => ToKb(each.WorkingSet64).ToString("#,##0")).PadLeft(20)
                                          + Helpers.Try(() => ToKb(each.VirtualMemorySize64).ToString("#,##0")).PadLeft(20))
                             .ToRows();
        }

        /// <summary>
        /// Integer division truncates: 1,536 bytes gives 1 KB, and anything under 1,024 bytes gives
        /// 0.
        /// </summary>
        private static long ToKb(long bytes)
        {
            return bytes / 1024l;
        }

        /// <summary>
        /// Writes the section name, then, for each WMI object the WQL query returns, its Name, or
        /// the object's ToString when reading Name as a string throws. Each object's properties
        /// with non-null values follow, indented three spaces.
        /// </summary>
        private static string WmiInfo(string sectionName, string wmiTable)
        {
            var searcher = new ManagementObjectSearcher("select * from " + wmiTable);
            var stringBuilder = new System.Text.StringBuilder();

            stringBuilder.AppendLine(sectionName);

            foreach (ManagementObject results in searcher.Get())
            {
                string name;

                try
                {
                    name = (string)results["Name"];
                }
                catch (Exception)
                {
                    name = results.ToString();
                }

                stringBuilder.AppendLine(name);

                foreach (var property in results.Properties.Cast<PropertyData>().Where(each => each.Value != null
                                                                                                && !string.IsNullOrEmpty(each.ToString())))
                {
                    stringBuilder.AppendLine(string.Format("   {0}: {1}", property.Name, property.Value));
                }
            }

            return stringBuilder.ToString();
        }

        public static string GetIsLocalMachineVmWareVm()
        {
            return EnvironmentHelper.IsLocalMachineVmwareVirtualMachine().ToString();
        }
    }
}
