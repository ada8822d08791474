using System;
using System.Text.RegularExpressions;
using QuestSoftware.Licensing;
using System.IO;

namespace Zalvitec.ixleVan.Service.Services {
  /// <summary>
  /// Stateless static helpers over QuestSoftware.Licensing. Every method builds its own manager or
  /// builder objects and keeps nothing between calls.
  /// </summary>
  internal static class QLLWrapper {
    /// <summary>
    /// load product info into license file
    /// </summary>
    /// <param name="licenseFileName"></param>
    /// <returns></returns>
    public static AeLicenseInfo2 InstallLicenseFromFile(AeProductInfo2 productInfo, String licenseFileName) {
      var prodManager = new AeProductManagerClass();
      return prodManager.CreateLicenseInfoFromFile(licenseFileName, productInfo, AeCreateLicenseInfoFlags.AE_CLI_DEFAULT);
    }
    /// <summary>
    /// load product info into license file
    /// </summary>
    /// <param name="licenseContent"></param>
    /// <returns></returns>
    public static AeLicenseInfo2 InstallLicenseFromContent(AeProductInfo2 productInfo, String licenseContent) {
      var prodManager = new AeProductManagerClass();
      return prodManager.CreateLicenseInfoFromText(licenseContent, productInfo, AeCreateLicenseInfoFlags.AE_CLI_DEFAULT);
    }

    /// <summary>
    /// Returns product information based on product name and version.
    /// </summary>
    /// <param name="productName"></param>
    /// <param name="version"></param>
    /// <returns></returns>
    public static AeProductInfo2 CreateProductInfo(String productName, String version) {
      var createProduct = new AeCreateProductInfo2Class();
      createProduct.SetProductName(productName);
      createProduct.SetVersionNumber(version);
      return createProduct.CreateProductInfo();  // obtain AeProductInfo2
    }

    public static AeProductInfo2 GetProductInfoFromFile(String licenseFileName) {
      // Exceptions from File.ReadAllText, such as a missing file or denied access, reach the
      // caller unchanged.
      String licenseString = File.ReadAllText(licenseFileName);
      return GetProductInfoFromLicenseString(licenseString);
    }

    public static AeProductInfo2 GetProductInfoFromLicenseString(String licenseString) {
      String productName = String.Empty;
      String version = String.Empty;

      // A value runs to the end of its line and is trimmed, so "Product name= Foo \r\n" yields
      // "Foo". Only the first match counts, and matching is case-sensitive.
      var productRx = new Regex(@"(Product\sname=)(?<name>[^\r\n]*)"); // license product name pattern
      var versionRx = new Regex(@"(?:Version=)(?<name>[^\r\n]*)"); // license version pattern
      var productMatch = productRx.Match(licenseString);
      if (productMatch.Success) {
        // Groups[2] is the named "name" group. The capturing "(Product\sname=)" takes number 1,
        // and .NET numbers named groups after the unnamed ones.
        productName = productMatch.Groups[2].Value.Trim(); // product name
      }
      var versionMatch = versionRx.Match(licenseString);
      if (versionMatch.Success) {
        // This prefix is non-capturing, so "name" is group 1. Making either prefix capturing or
        // non-capturing shifts these indexes.
        version = versionMatch.Groups[1].Value.Trim(); // version
      }
      // A key that is not found leaves an empty string, which is still passed on rather than
      // rejected.
      return CreateProductInfo(productName, version);
    }

    public static AeLicenseInfo2 GetLicenseInfoFromFile(String fileName) {
      String licenseString = File.ReadAllText(fileName);  // the license file full name
      return GetLicenseInfoFromLicenseString(licenseString);
    }

    public static AeLicenseInfo2 GetLicenseInfoFromLicenseString(String licenseContentString) {
      // retrieves AeLicenseInfo information from license file.
      AeProductInfo2 productInfo = GetProductInfoFromLicenseString(licenseContentString);
      IAeProductManager productManager = new AeProductManagerClass();
      // The product is taken from the same text, so the license's own name and version decide what
      // it is checked against. This passes the expand-namespace flag, while the install methods
      // pass AE_CLI_DEFAULT.
      AeLicenseInfo2 licenseInfo = productManager.CreateLicenseInfoFromText(licenseContentString, productInfo, AeCreateLicenseInfoFlags.AE_CLI_EXPAND_NAMESPACE_FLAG);
      return licenseInfo;
    }

    public static AeLicenseInfo2 GetLicenseInfo(AeProductInfo2 productInfo) {
      // get license info from license file
      IAeProductManager productManager = new AeProductManagerClass();
      // Unlike the content overload, AE_CPSF_NO_FILES_DIRS is not passed here. The cast throws
      // InvalidCastException if the returned object is not an AeProductServices.
      AeProductServices productService = (AeProductServices)productManager.CreateProductServices(
        productInfo,
        AeCreateProductServicesFlags.AE_CPSF_NO_REFRESH_NEEDED_ON_OVERDRAFT | AeCreateProductServicesFlags.AE_CPSF_ACTIVATION_DATE_IS_VOLATILE,
        0);
      return productService.LicenseInfo;
    }

    public static AeLicenseInfo2 GetLicenseInfo(AeProductInfo2 productInfo, String licenseContentString) {
      // get license info from license contents string
      var productManager = new AeProductManager2Class();
      // use CPSF_NO_FILES_DIRS so validation won't create files
      // use CPSF_NO_REFRESH_NEEDED_ON_OVERDRAFT to tell QLL not to notify about refreshment expired
      // use CPSF_ACTIVATION_DATE_IS_VOLATILE so last acccess time of license file won't be updated
      var productService = (AeProductServices2)productManager.CreateProductServices(productInfo,
        licenseContentString,
        AeCreateProductServicesFlags.AE_CPSF_NO_FILES_DIRS | AeCreateProductServicesFlags.AE_CPSF_NO_REFRESH_NEEDED_ON_OVERDRAFT | AeCreateProductServicesFlags.AE_CPSF_ACTIVATION_DATE_IS_VOLATILE,
        0);
      return productService.LicenseInfo;
    }

    /// <summary>
    /// helper function to retrieve value based on specific param name.
    /// </summary>
    /// <param name="paramName"></param>
    /// <returns></returns>
    public static String GetStringLicenseParameterValueByName(IAeLicenseInfo2 licenseInfo, String paramName) {
      try {
        return licenseInfo.GetStringParameter(paramName);
      } catch {
        // Any failure, including a null licenseInfo or an unknown name, returns an empty string.
        // Callers cannot tell a missing parameter from an empty value.
        return String.Empty;
      }
    }

    public static QllErrorCode GetQllErrorCode(int errorCode) {
      // Casting an int to an enum never throws. Values without a member reach the default case in
      // GetErrorMessage.
      return (QllErrorCode)errorCode;
    }

    public static String GetErrorMessage(int errorCode) {
      QllErrorCode code = GetQllErrorCode(errorCode);
      String error;
      switch (code) {
        case QllErrorCode.Expired:
          error = "Date specified in License Expires parameter has passed."; //AE_E_LICENSE_EXPIRED
          break;
        case QllErrorCode.DemoPeriodExpired:
          error = "Trial Period has expired."; //AE_E_DEMO_PERIOD_EXPIRED
          break;
        case QllErrorCode.ProductLicenseNotFound:
          error = "License for the specified product is not found.";
          break;
        case QllErrorCode.CanNotWriteIntoEventLog:
          error = "Impossible to add Event ID to the Application Event Log.";
          break;
        case QllErrorCode.EventSourceNotFound:
          error = "Event source to be added to the Application Event Log is not found.";
          break;
        case QllErrorCode.ResourceLibraryNotFound:
          error = "Resources library (QuestLicenseResource.dll) is not found.";
          break;
        case QllErrorCode.ResourceNotFound:
          error = "Required resource from the QuestLicenseResource.dll is not found.";
          break;
        case QllErrorCode.ChildLicenseIsInvalid:
          error = "At least one of the child licenses is not valid.";
          break;
        case QllErrorCode.Fail:
          error = "License verification has failed; the system clock may have been tampered with.";
          break;
        default:
          // The code is printed in signed decimal, so an unmapped value such as 0x80004006 appears
          // as "Unknown error code: -2147467258".
          error = String.Format("Unknown error code: {0}", errorCode);
          break;
      }
      return error;
    }

    /// <summary>
    /// The hex constants exceed int.MaxValue, so each needs unchecked((int)...) to compile, and
    /// every member is negative.
    /// </summary>
    internal enum QllErrorCode {
      /// <summary>
      ///Date specified in License Expires parameter has passed. 
      /// </summary>
      Expired = unchecked((int)0x839C0001), //AE_E_LICENSE_EXPIRED 

      /// <summary>
      /// Trial Period has expired. 
      /// </summary>
      DemoPeriodExpired = unchecked((int)0x839C0002), //AE_E_DEMO_PERIOD_EXPIRED 

      /// <summary>
      ///License for the specified product is not found. 
      /// </summary>
      ProductLicenseNotFound = unchecked((int)0x839C0003), //AE_E_PRODUCT_LICENSE_NOT_FOUND 

      /// <summary>
      ///Impossible to add Event ID to the Application Event Log. 
      /// </summary>
      CanNotWriteIntoEventLog = unchecked((int)0x80040200), //AE_E_EVENT_CAN_NOT_BE_WRITTEN 

      /// <summary>
      ///Event source to be added to the Application Event Log is not found.
      /// </summary>
      EventSourceNotFound = unchecked((int)0x80040202), //AE_E_EVENT_LOG_SOURCE_NOT_FOUND 

      /// <summary>
      ///Resources library (QuestLicenseResource.dll) is not found. 
      /// </summary>
      ResourceLibraryNotFound = unchecked((int)0x80040203), //AE_E_NO_RESOURCE_LIBRARY 

      /// <summary>
      ///Required resource from the QuestLicenseResource.dll is not found. 
      /// </summary>
      ResourceNotFound = unchecked((int)0x80040204), //AE_E_RESOURCE_NOT_FOUND 

      /// <summary>
      ///At least one of the child licenses is not valid.
      /// </summary>
      ChildLicenseIsInvalid = unchecked((int)0x80040205), //AE_E_CHILD_LICENSE_IS_INVALID 

      Fail = unchecked((int)0x80004005), //AE_FAIL 
    }
  }
}
