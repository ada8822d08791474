// Stand-in for the Quest licensing library (QuestSoftware.Licensing COM interop, "QLL"): a licence server that always
// refuses. Product information can be built, but no licence is ever found, installed or validated: every request for
// licence information or product services fails with the COM error "licence for the specified product is not found".
using System;
using System.Runtime.InteropServices;

namespace QuestSoftware.Licensing
{
    [Flags]
    public enum AeCreateLicenseInfoFlags
    {
        AE_CLI_DEFAULT = 0,
        AE_CLI_EXPAND_NAMESPACE_FLAG = 1
    }

    [Flags]
    public enum AeCreateProductServicesFlags
    {
        AE_CPSF_NO_REFRESH_NEEDED_ON_OVERDRAFT = 0x1,
        AE_CPSF_ACTIVATION_DATE_IS_VOLATILE = 0x2,
        AE_CPSF_NO_FILES_DIRS = 0x4
    }

    public enum LicenseType
    {
        LicenseType_Perpetual,
        LicenseType_Term
    }

    public interface IAeLicenseInfo2
    {
        string GetStringParameter(string name);
    }

    public interface AeLicenseInfo2 : IAeLicenseInfo2
    {
        object InstallationDate { get; }
        bool IsDemo { get; }
        LicenseType LicenseType { get; }
        string LicenseText { get; }
    }

    public interface AeProductInfo2
    {
        string ProductName { get; }
        string VersionNumber { get; }
    }

    public interface AeProductServices
    {
        AeLicenseInfo2 LicenseInfo { get; }
    }

    public interface AeProductServices2 : AeProductServices
    {
    }

    public class AeCreateProductInfo2Class
    {
        private string _productName = string.Empty;
        private string _versionNumber = string.Empty;

        public void SetProductName(string productName)
        {
            _productName = productName ?? string.Empty;
        }

        public void SetVersionNumber(string versionNumber)
        {
            _versionNumber = versionNumber ?? string.Empty;
        }

        public AeProductInfo2 CreateProductInfo()
        {
            return new ProductInfo(_productName, _versionNumber);
        }

        private sealed class ProductInfo : AeProductInfo2
        {
            public ProductInfo(string productName, string versionNumber)
            {
                ProductName = productName;
                VersionNumber = versionNumber;
            }

            public string ProductName { get; private set; }
            public string VersionNumber { get; private set; }
        }
    }

    public interface IAeProductManager
    {
        AeLicenseInfo2 CreateLicenseInfoFromFile(string licenseFileName, AeProductInfo2 productInfo, AeCreateLicenseInfoFlags flags);
        AeLicenseInfo2 CreateLicenseInfoFromText(string licenseText, AeProductInfo2 productInfo, AeCreateLicenseInfoFlags flags);
        object CreateProductServices(AeProductInfo2 productInfo, AeCreateProductServicesFlags flags, int reserved);
    }

    /// <summary>Refuses every licence: no licence is found for any product.</summary>
    public class AeProductManagerClass : IAeProductManager
    {
        /// <summary>AE_E_PRODUCT_LICENSE_NOT_FOUND</summary>
        internal const int AE_E_PRODUCT_LICENSE_NOT_FOUND = unchecked((int)0x839C0003);

        internal static COMException Refusal(AeProductInfo2 productInfo)
        {
            return new COMException("License for the specified product is not found: " +
                (productInfo == null ? string.Empty : productInfo.ProductName + " " + productInfo.VersionNumber), AE_E_PRODUCT_LICENSE_NOT_FOUND);
        }

        public AeLicenseInfo2 CreateLicenseInfoFromFile(string licenseFileName, AeProductInfo2 productInfo, AeCreateLicenseInfoFlags flags)
        {
            throw Refusal(productInfo);
        }

        public AeLicenseInfo2 CreateLicenseInfoFromText(string licenseText, AeProductInfo2 productInfo, AeCreateLicenseInfoFlags flags)
        {
            throw Refusal(productInfo);
        }

        public object CreateProductServices(AeProductInfo2 productInfo, AeCreateProductServicesFlags flags, int reserved)
        {
            throw Refusal(productInfo);
        }
    }

    /// <summary>Refuses every licence given as text.</summary>
    public class AeProductManager2Class : AeProductManagerClass
    {
        public object CreateProductServices(AeProductInfo2 productInfo, string licenseText, AeCreateProductServicesFlags flags, int reserved)
        {
            throw Refusal(productInfo);
        }
    }
}
