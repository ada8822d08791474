using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;
using System.Linq;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels
{
    public class IxleVanInstallGatheredCollection : GatheredDataCollection
    {
        public IxleVanInstallGatheredCollection(IxleVanInstallGatheredInfo source) : base((int)source, ixleVanCommonStrings.ixleVanInstallationInfo, Enum.GetValues(typeof(IxleVanInstallGatheredInfo)).Cast<IxleVanInstallGatheredInfo>().Where(each => ((int)each != Int32.MaxValue) && (each != IxleVanInstallGatheredInfo.None)).Cast<int>().ToArray(), Int32.MaxValue, 0, new Dictionary<int, string>() {
            {(int)IxleVanInstallGatheredInfo.IxleVanVersion, ixleVanCommonStrings.ixleVanVersion},
            {(int)IxleVanInstallGatheredInfo.IxleVanInstallationDirectory, ixleVanCommonStrings.ixleVanInstallationDirectory},
            {(int)(int)IxleVanInstallGatheredInfo.IxleVanDBLocation, ixleVanCommonStrings.ixleVanDBLocation},
            {(int)IxleVanInstallGatheredInfo.IxleVanDBName, ixleVanCommonStrings.ixleVanDBName},
            {(int)IxleVanInstallGatheredInfo.IxleVanDBAuthenticationMode, ixleVanCommonStrings.ixleVanDBAuthenticationMode},
            {(int)IxleVanInstallGatheredInfo.IxleVanLicenseInfo, ixleVanCommonStrings.ixleVanLicenseInfo},
            {(int)IxleVanInstallGatheredInfo.IxleVanAssemblyInfo, ixleVanCommonStrings.ixleVanAssemblyInfo},
            {(int)IxleVanInstallGatheredInfo.IxleVanConfigOptions, ixleVanCommonStrings.ixleVanConfigOptions},
            {(int)IxleVanInstallGatheredInfo.IxleVanVAConfig, ixleVanCommonStrings.ixleVanVAConfig},
        })
        {
        }
    }
}
