/*
 * Builds the report-bug option group for ixleVan data. Each IxleVanDataGatheredInfo value is
 * offered as a selectable item with a localized caption.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;
using System.Linq;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels
{
    public class IxleVanDataRequestInfoCollection : GatheredDataCollection
    {
        /// <summary>
        /// The source selection is passed as its int value. The item list is read from the enum
        /// itself, dropping None and any member equal to Int32.MaxValue, so a new enum member is
        /// listed automatically but needs its own dictionary entry below for a caption.
        /// </summary>
        public IxleVanDataRequestInfoCollection(IxleVanDataGatheredInfo source) : base((int)source, ixleVanCommonStrings.ixleVanData, Enum.GetValues(typeof(IxleVanDataGatheredInfo)).Cast<IxleVanDataGatheredInfo>().Where(each => ((int)each != Int32.MaxValue) && (each != IxleVanDataGatheredInfo.None)).Cast<int>().ToArray(), Int32.MaxValue, 0, new Dictionary<int, string>() {
            {(int)IxleVanDataGatheredInfo.VirtualCenter, ixleVanCommonStrings.VirtualCenterInfo},
            {(int)IxleVanDataGatheredInfo.Host, ixleVanCommonStrings.HostInfo},
            {(int)IxleVanDataGatheredInfo.BackupGroup, ixleVanCommonStrings.BackupGroupInfo},
            {(int)IxleVanDataGatheredInfo.Repository, ixleVanCommonStrings.RepoInfo},
            {(int)IxleVanDataGatheredInfo.JobTemplate, ixleVanCommonStrings.JobInfo},
            {(int)IxleVanDataGatheredInfo.InventoryTree, ixleVanCommonStrings.InventoryInfo}
        })
        {
        }
    }
}
