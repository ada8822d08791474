namespace Zalvitec.ixleVan.Facade.Constants
{
    public static class VaDeployment
    {
        // Update version and URL for every release!
        public const string VaDeploymentDownloadAddress = "http://downloads.vendor.example/Repository/latest_versions/ixleVan-Virtual-Appliance_180.ova";
        /// <summary>
        /// Keep this in step with the version in the download file name.
        /// </summary>
        public const string vaDeploymentVersion = "1.8.0";
        
    }
}
