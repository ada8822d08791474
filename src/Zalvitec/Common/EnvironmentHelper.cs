/*
 * Reads machine identity and hardware details. WMI queries are used throughout, except for the
 * vendor on Unix platforms, which comes from the DMI sysfs file and is empty when that file is
 * absent. The single-property helper returns the first value found, and the detail helpers format
 * all properties of the first instance of a WMI class.
 */
using System;
using System.Linq;
using System.Management;

namespace Zalvitec.Common
{
    public static class EnvironmentHelper
    {
        /// <summary>
        /// GetWmiProperty returns an empty string when the query yields no row, and the Guid
        /// constructor then throws FormatException.
        /// </summary>
        public static Guid WmiUuid { get { return new Guid(GetWmiProperty("uuid", WmiComputerSystemProduct)); } }
        // on Mono, WMI is not implemented: the same vendor is the firmware's (DMI), where the machine has it
        public static string WmiVendor { get { return Environment.OSVersion.Platform != PlatformID.Unix ? GetWmiProperty("vendor", WmiComputerSystemProduct) : System.IO.File.Exists(DmiSystemVendor) ? System.IO.File.ReadAllText(DmiSystemVendor) : string.Empty; } }
        private const string DmiSystemVendor = "/sys/class/dmi/id/sys_vendor";
        /// <summary>
        /// Used on the Windows path for both the uuid and the vendor queries.
        /// </summary>
        private const string WmiComputerSystemProduct = "Win32_ComputerSystemProduct ";

        /// <summary>
        /// Upper-casing makes the match case-insensitive. An empty vendor string gives false.
        /// </summary>
        public static bool IsLocalMachineVmwareVirtualMachine()
        {
            return WmiVendor.ToUpper().Contains("VMWARE");
        }

        /// <summary>
        /// The query selects a single property, so the first property of the first result is the
        /// requested value. The method returns as soon as it finds it.
        /// </summary>
        private static string GetWmiProperty(string propertyName, string className)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(string.Format("select {0} from {1}", propertyName, className));
            foreach(ManagementBaseObject wmi in searcher.Get())
                foreach (PropertyData propertyData in wmi.Properties)
                    return propertyData.Value.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Indexing [0] takes only the first processor instance and throws when the query returns
        /// none.
        /// </summary>
        public static string WmiCpuInfo { get { return GetWmiInfo("Win32_Processor")[0].ToStringFormat(); } }

        public static string WmiSystemInfo { get { return GetWmiInfo("Win32_ComputerSystem")[0].ToStringFormat(); } }

        /// <summary>
        /// Runs the query once and copies every returned instance into an array.
        /// </summary>
        private static ManagementObject[] GetWmiInfo(string className)
        {
            var searcher = new ManagementObjectSearcher("select * from " + className);
            return (from ManagementObject obj in searcher.Get() select obj).ToArray();
        }

        /// <summary>
        /// Returns the Name property, or ToString when reading Name throws, followed by the pairs
        /// whose value is not null. Each pair starts with a space and Join adds another, so pairs
        /// end up two spaces apart.
        /// </summary>
        private static string ToStringFormat(this ManagementObject source)
        {
            string friendlyName;
            try
            {
                friendlyName = (string)source["Name"];
            }
            catch (Exception)
            {
                friendlyName = source.ToString();
            }
            return friendlyName + " " +
                   string.Join(" ", (from property in source.Properties.Cast<PropertyData>()
                                     where property.Value != null && !string.IsNullOrEmpty(property.ToString())
                                     select string.Format(" {0}: {1}", property.Name, property.Value)).ToArray());
        }
    }
}
