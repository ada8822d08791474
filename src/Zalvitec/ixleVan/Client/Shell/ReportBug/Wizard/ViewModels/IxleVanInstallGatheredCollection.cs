/*
 * Builds the report-bug option group for installation details over IxleVanInstallGatheredInfo,
 * with a localized caption for each member.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;
using System.Linq;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels
{
    public class IxleVanInstallGatheredCollection : GatheredDataCollection
    {
        /// <summary>
        /// The source selection is passed as its int value. The item list is every
        /// IxleVanInstallGatheredInfo member except None and a member equal to Int32.MaxValue,
        /// which is passed separately along with 0. Each listed member should have a caption entry
        /// below, because a new enum member joins the list automatically whether or not this
        /// dictionary names it.
        /// </summary>
        public IxleVanInstallGatheredCollection(IxleVanInstallGatheredInfo source) : base((int)source, ixleVanCommonStrings.ixleVanInstallationInfo, Enum.GetValues(typeof(IxleVanInstallGatheredInfo)).Cast<IxleVanInstallGatheredInfo>().Where(each => ((int)each != Int32.MaxValue) && (each != IxleVanInstallGatheredInfo.None)).Cast<int>().ToArray(), Int32.MaxValue, 0, new Dictionary<int, string>() {
            {(int)IxleVanInstallGatheredInfo.RangerVersion, ixleVanCommonStrings.ixleVanVersion},
            {(int)IxleVanInstallGatheredInfo.InstallDirectory, ixleVanCommonStrings.ixleVanInstallationDirectory},
            {(int)IxleVanInstallGatheredInfo.DbLocation, ixleVanCommonStrings.ixleVanDBLocation},
            {(int)IxleVanInstallGatheredInfo.DbName, ixleVanCommonStrings.ixleVanDBName},
            {(int)IxleVanInstallGatheredInfo.DbAuthenticationMode, ixleVanCommonStrings.ixleVanDBAuthenticationMode},
            {(int)IxleVanInstallGatheredInfo.LicenseInfo, ixleVanCommonStrings.ixleVanLicenseInfo},
            {(int)IxleVanInstallGatheredInfo.AssemblyInfo, ixleVanCommonStrings.ixleVanAssemblyInfo},
            {(int)IxleVanInstallGatheredInfo.ConfigOptions, ixleVanCommonStrings.ixleVanConfigOptions},
            {(int)IxleVanInstallGatheredInfo.VaConfiguration, ixleVanCommonStrings.ixleVanVAConfig},
        })
        {
        }
    }
}
