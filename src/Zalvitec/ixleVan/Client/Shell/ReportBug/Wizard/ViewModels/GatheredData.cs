/*
 * Turns a bit-flag selection into a list of checkable rows, one per single flag, and folds the
 * rows left checked back into one combined flag value. The base constructor builds the rows from
 * the listed values, naming each from a lookup table and marking it requested when all its bits
 * are set in the source. ToEngineGatheredData ORs the requested keys together again. The machine
 * collection supplies the machine information flags and their localized names.
 */
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Localization.Properties;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels
{
    /// <summary>
    /// One selectable row, whose Key holds the flag value boxed as an int.
    /// </summary>
    public class GatheredData
    {
        public Object Key { get; set; }
        public string DisplayName { get; set; }
        public bool Requested { get; set; }
    }

    public abstract class GatheredDataCollection
    {
        protected GatheredDataCollection(int source, string displayName, IEnumerable<int> values, int allValue, int noneValue, Dictionary<int, string> childDisplayNames)
        {
            DisplayName = displayName;
            // This must be assigned before Data is built, because GetDisplayName reads it while
            // ToList runs the query right away.
            ChildDisplayNames = childDisplayNames;
            AllValue = allValue;
            NoneValue = noneValue;
            // For example, with source 5 and values 1, 2 and 4, the rows for 1 and 4 are requested
            // and the row for 2 is not.
            Data = (from each in values
                    select new GatheredData
                    {
                        Key = each,
                        DisplayName = GetDisplayName(each),
                        Requested = IsRequested(source,each)
                    }).ToList();
        }
        public IList<GatheredData> Data { get; protected set; }
        public string DisplayName { get; set; }
        protected Dictionary<int, string> ChildDisplayNames { get; set; }
        private int NoneValue { get; set; }
        private int AllValue { get; set; }
        protected string GetDisplayName(int each)
        {
            string result;
            // A value missing from the table gets an empty display name instead of an exception.
            if(!ChildDisplayNames.TryGetValue(each,out result))
            {
                return string.Empty;
            }
            return result;
        }

        protected static bool IsRequested(int source, int each)
        {
            // This is true only when every bit of each is set in source, so a value of 0 always
            // counts as requested.
            return ((source & each) == each);
        }

        public virtual object ToEngineGatheredData()
        {
            // When there are no rows, the All value is returned instead.
            if (Data == null)
            {
                return AllValue;
            }
            // The fold starts from NoneValue and ORs in each requested key, and Key must still
            // hold a boxed int or the cast throws. With NoneValue 0 and rows 1 and 4 requested,
            // the result is 5.
            return (from each in Data
                    where each.Requested
                    select each)
                    .Aggregate(NoneValue, (acc, each) => acc | (int)each.Key);
        }
    }
    public class MachineGatheredDataCollection :  GatheredDataCollection
    {
        /// <summary>
        /// Lists every MachineGatheredInfo member except All and None, in the order Enum.GetValues
        /// returns them, which is sorted by value. A member without an entry in the table shows
        /// with an empty name.
        /// </summary>
        public MachineGatheredDataCollection(MachineGatheredInfo source)
            :base((int)source,ixleVanCommonStrings.MachineInformation, (from MachineGatheredInfo each in Enum.GetValues(typeof(MachineGatheredInfo))
                    where 
                    each != MachineGatheredInfo.All
                    && each!= MachineGatheredInfo.None
                    select (int)each).ToArray(),(int)MachineGatheredInfo.All,(int)MachineGatheredInfo.None,new Dictionary<int, string>
                                                                                                                           {
                                                                                                                                {(int)MachineGatheredInfo.MachineId, ixleVanCommonStrings.MachineID},
                                                                                                                                {(int)MachineGatheredInfo.TempDirectory, ixleVanCommonStrings.TempDirectory},
                                                                                                                                {(int)MachineGatheredInfo.DeviceDrivers, ixleVanCommonStrings.DeviceDrivers},
                                                                                                                                {(int)MachineGatheredInfo.OsInformation, ixleVanCommonStrings.OSInfo},
                                                                                                                                {(int)MachineGatheredInfo.OsCulture, ixleVanCommonStrings.OSCulture},
                                                                                                                                {(int)MachineGatheredInfo.UiCulture, ixleVanCommonStrings.OSUICulture},
                                                                                                                                {(int)MachineGatheredInfo.NetUseInfo, ixleVanCommonStrings.netUseInfo},
                                                                                                                                {(int)MachineGatheredInfo.MachineName, ixleVanCommonStrings.MachineName},
                                                                                                                                {(int)MachineGatheredInfo.Services, ixleVanCommonStrings.Services},
                                                                                                                                {(int)MachineGatheredInfo.CpuInfo, ixleVanCommonStrings.CPUInfo + " "},
                                                                                                                                {(int)MachineGatheredInfo.SystemInfo, ixleVanCommonStrings.SystemInfo},
                                                                                                                                {(int)MachineGatheredInfo.Processes, ixleVanCommonStrings.Processes},
                                                                                                                                {(int)MachineGatheredInfo.IsLocalMachineVmWareVm, ixleVanCommonStrings.WhetherThisMachineIsPhysical}   

                                                                                                                           })
        {}
    }
}
