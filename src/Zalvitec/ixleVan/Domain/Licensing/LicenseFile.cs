using System;
using System.Xml;
using Zalvitec.Logging;
using Zalvitec.Licensing.CoreLibrary.WCF;

namespace Zalvitec.ixleVan.Domain.Licensing
{
    /// <summary>
    /// Helpers for checking and parsing license xml.
    /// </summary>
    public static class LicenseFile
    {
        /// <summary>
        /// Verifies that the license xml is properly formatted. 
        /// </summary>
        /// <param name="licenseXml">string containing the license</param>
        /// <param name="throwException">throw an exception if the xml cannot be loaded</param>
        /// <returns>true if valid, false if not</returns>
        public static bool VerifyXmlValid(string licenseXml, bool throwException)
        {
            XmlDocument license = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the xml are not fetched
            // during loading.
            license.XmlResolver = null;
            try
            {
                license.LoadXml(licenseXml);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("LF verify xml exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);

                // The thrown exception carries no inner exception, so the cause is kept only in
                // the log above.
                if (throwException)
                    throw new Exception("The license xml was unable to be properly loaded.");
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// retrieves the LicenseDescriptor given the license xml
        /// </summary>
        /// <param name="licenseXml">string containing the valid license xml</param>
        /// <returns>LicenseDescriptor if successful, throws on failure</returns>
        public static LicenseDescriptor ParseLicenseXml(string licenseXml)
        {
            // The result is ignored because invalid xml throws here, so LicenseDescriptor only
            // receives xml that loaded.
            VerifyXmlValid(licenseXml, true);

            return new LicenseDescriptor(licenseXml);
        }
    }
}
