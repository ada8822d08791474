/*
 * Loads a signed license XML document, checks its signature against an embedded RSA public key,
 * copies its fields into provider state, applies trial and expiry rules tied to the calling
 * assembly's GUID, and builds the matching license object. The public GetLicense overloads take
 * XML, a license object or a source choice. Each sets the exception mode, fills state, then calls
 * the LicenseProvider override, which reads the license file itself only while the product is
 * still zero. Trial start and last-success times are stored as en-US strings under one HKLM key,
 * with value names derived from that GUID. Fields persist between calls, so one instance carries
 * the last filled license.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Zalvitec.Licensing.Properties;
using Microsoft.Win32;

namespace Zalvitec.Licensing
{
    public sealed class ZalvitecLicenseProvider : LicenseProvider
    {        
        /// <summary>
        /// Joined to the application base directory by GetLicenseFilePath and by the parameterless
        /// VerifyXml.
        /// </summary>
        public const string LICENSE_FILE_NAME = @"zalvitec.lic";

        /// <summary>
        /// HKLM path holding the trial start and last-success values; CreateSubKey opens or creates
        /// it with write access.
        /// </summary>
        const string REG_KEY_TRIAL_DATEPATH = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones\Arabic Standard Time";

        //ExceptionConstants
        const string LICENSE_MSG_TRIALEXPIRED = "This trial version has expired.  Please contact the Zalvitec staff for an updated release.";
        const string LICENSE_MSG_GUIDMISSING = "The application attempting to verify licensing is invalid.  The application must have an attribute Guid.";
        const string LICENSE_MSG_INVALID = "Your license file is invalid.";
        const string LICENSE_MSG_EXPIRED = "Your license has expired.  Please contact the Zalvitec sales department to renew.";
        const string LICENSE_MSG_CPUSEXCEEDED = "You have exceeded the maximum number of CPUs allowed.";


        /// <summary>
        /// State written by the FillProperties overloads and read by the GetLicense override and
        /// the license factory. Each fill resets the counts, flags and dates before copying.
        /// </summary>
        string _companyName = String.Empty;
        bool _byExpirationDate;
        DateTime _expirationDate = DateTime.MinValue;
        int _cpusAllowed = 0;
        int _vmsAllowed = 0;
        bool _isTrial;
        int _trialDays = 0;
        /// <summary>
        /// Exception mode for the current call; every public entry point sets it before
        /// verification reads it.
        /// </summary>
        bool _allowExceptions = true;
        string _licenseFullFilePath = String.Empty;
        string _licenseKey;
        LicensedVersion _version;
        LicensedProduct _product;

        public ZalvitecLicenseProvider()
        {
        }
        
        /// <summary>
        /// Verifies the XML string, filling state on success, then runs the runtime checks. Returns
        /// null when verification fails with exceptions off.
        /// </summary>
        public License GetLicense (LicenseContext context, Type type, object instance, bool allowExceptions, string licenseXML)
        {
            _allowExceptions = allowExceptions;

            if (!VerifyXml (licenseXML))
            {
                return null;
            }
            else
            {
                return GetLicense (context, type, instance, allowExceptions);
            }            
        }

        /// <summary>
        /// VerifyLicenseObj only copies the object's values and always returns true, so this path
        /// always reaches the override.
        /// </summary>
        public License GetLicense (LicenseContext context, Type type, object instance, bool allowExceptions, ZalvitecLicense license)
        {
            _allowExceptions = allowExceptions;

            if (!VerifyLicenseObj (license))
            {
                return null;
            }
            else
            {
                return GetLicense (context, type, instance, allowExceptions);
            }
        }

        /// <summary>
        /// Chooses where the source-based overload takes its license XML from.
        /// </summary>
        public enum SourceType
        {
            InternalResource,
            LocalLicenseXMLFile
        }

        public License GetLicense (LicenseContext context, Type type, object instance, bool allowExceptions, SourceType source)
        {
            _allowExceptions = allowExceptions;

            string xmlLicenseString;

            switch (source)
            {
                case SourceType.LocalLicenseXMLFile:
                    // ReadLicenseFile throws on a missing file when exceptions are on, so the
                    // fallback to the embedded trial license happens only with exceptions off.
                    if (!ReadLicenseFile (out xmlLicenseString))
                    {
                        xmlLicenseString = Resource.TrialLicense;
                    }
                    break;
                default:
                    // InternalResource and any other value use the embedded trial license XML.
                    xmlLicenseString = Resource.TrialLicense;
                    break;
            }

            return GetLicense(context, type, instance, allowExceptions, xmlLicenseString);
        }

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
			// Design-time and other non-runtime contexts get no license and skip every check.
			if (context.UsageMode != LicenseUsageMode.Runtime)
            {
				return null;
            }

            _allowExceptions = allowExceptions;

            // Zero means nothing has been filled on this instance yet, so the license file in the
            // base directory is read and verified. State from an earlier fill is reused as it
            // stands.
            if (_product == 0)
            {
                if (!VerifyXml ())
                {
                    return null;
                }
            }            
            
            Guid _guid;
            // The GUID comes from the assembly declaring the requested type and names every
            // registry value, so each assembly keeps its own trial clock.
            object[] attributes = type.Assembly.GetCustomAttributes(typeof(GuidAttribute), false);

            if (attributes.Length > 0)
            {
                GuidAttribute attrib = (GuidAttribute)attributes[0];
                _guid = new Guid(attrib.Value);
            }
            else
            {
				// Throws regardless of the exception mode.
				throw new ZalvitecLicenseException(LicenseExceptionType.Other, LICENSE_MSG_GUIDMISSING, this);
            }

            // Set only when a check fails with exceptions off. The license is still returned, but
            // the last-success time is not advanced.
            bool allowDespiteExpirationIssue = false;

            // Trial-day and clock checks apply only to trials with a CPU count; a trial limited by
            // VM count falls through to the expiration-date branch instead.
            if (_isTrial && _cpusAllowed > 0)
            {
                double daysUsed = GetTrialDaysUsed(_guid).TotalDays;

                // Fails when past the allowance or when the start date is ahead of today. With 30
                // days allowed, 30.0 days used still passes and 31.0 fails; a start stored for
                // tomorrow gives -1 and fails.
                if (daysUsed > _trialDays || daysUsed < 0)
                {
                    if (_allowExceptions)
                    {
						throw new ZalvitecLicenseException(LicenseExceptionType.Expiration, LICENSE_MSG_TRIALEXPIRED, this);
                    }
                    else
                    {
                        allowDespiteExpirationIssue = true;
                    }
                }
                else
                {
                    // Reading creates the last-success value if it is absent, so the first run
                    // passes. A stored time later than now means the clock is behind the last
                    // successful check.
                    DateTime date = LastSuccessfulLicenseRetrievalDate(_guid);

                    if (date > DateTime.Now)
                    {
						if (_allowExceptions)
						{
							throw new ZalvitecLicenseException(LicenseExceptionType.Expiration, LICENSE_MSG_TRIALEXPIRED, this);
						}
						else
						{
							allowDespiteExpirationIssue = true;
						}
                    }
                }
            }
            else if (_byExpirationDate)
            {
                // Fails only when now is strictly after the date. An expires element with empty
                // text leaves MinValue with the flag set, so any current time is after it.
                if (DateTime.Compare (DateTime.Now, _expirationDate) > 0)
			    {
				    if (_allowExceptions)
				    {
					    throw new ZalvitecLicenseException(LicenseExceptionType.Expiration, LICENSE_MSG_EXPIRED, this);
				    }
				    else
				    {
				        allowDespiteExpirationIssue = true;
				    }
			    }
            }

            if (!allowDespiteExpirationIssue)
            {
                // Written only when no check failed, so the next call compares the clock against
                // this run.
                WriteLastSuccessfulLicenseRetrievalDate(_guid);
            }

            // The factory may still return null when no license class fits the filled product and
            // counts.
            return GetLicense(_guid);
        }

        /// <summary>
        /// Returns the stored last-success time for this GUID; if none is stored, it writes the
        /// current time and returns that.
        /// </summary>
        DateTime LastSuccessfulLicenseRetrievalDate (Guid guid)
        {
            RegistryKey key = null;

            DateTime lastSuccessfulRetrieval;

            try
            {
                // The value name is the GUID followed by -sd, kept apart from the bare-GUID trial
                // start value.
                key = Registry.LocalMachine.CreateSubKey(REG_KEY_TRIAL_DATEPATH);                    
                
                object oVal = key.GetValue(guid + "-sd");

                if (oVal == null)
                {
                    lastSuccessfulRetrieval = WriteLastSuccessfulLicenseRetrievalDate(guid);
                }
                else
                {
                    string dVal = oVal.ToString();

                    // Parsed with en-US rules to match how the writer formats it, so the stored
                    // text is read the same way under any current culture.
                    lastSuccessfulRetrieval = Convert.ToDateTime(dVal, new System.Globalization.CultureInfo("en-US").DateTimeFormat);
                }
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }

            return lastSuccessfulRetrieval;
        }

        DateTime WriteLastSuccessfulLicenseRetrievalDate (Guid guid)
        {
            RegistryKey key = null;

            DateTime now = DateTime.Now;

            try
            {
                key = Registry.LocalMachine.CreateSubKey(REG_KEY_TRIAL_DATEPATH);

                if (key != null)
                {
                    // Stores the first of the en-US date formats for now as a string;
                    // LastSuccessfulLicenseRetrievalDate parses it back with the same culture.
                    key.SetValue(guid + "-sd", now.GetDateTimeFormats(new System.Globalization.CultureInfo("en-US"))[0]);
                }
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }

            return now;
        }

        /// <summary>
        /// Returns the time since the trial start for this GUID. On the first call it stores today
        /// as the start, so that call returns zero.
        /// </summary>
        TimeSpan GetTrialDaysUsed(Guid guid)
        {
            RegistryKey key = null;

            DateTime trialStart;

            try
            {
                key = Registry.LocalMachine.CreateSubKey(REG_KEY_TRIAL_DATEPATH);
                object oVal = key.GetValue(guid.ToString());

                if (oVal == null)
                {
                    trialStart = DateTime.Today;
                    key.SetValue(guid.ToString(), trialStart.GetDateTimeFormats(new System.Globalization.CultureInfo("en-US"))[0]);
                }
                else
                {
                    string dVal = oVal.ToString();

                    trialStart = Convert.ToDateTime(dVal, new System.Globalization.CultureInfo("en-US").DateTimeFormat);
                }
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }

            // The start was written from Today, so both ends are midnight and TotalDays is whole:
            // a start three days ago gives 3.0.
            return DateTime.Today.Subtract(trialStart);
        }
        
        /// <summary>
        /// Picks the license class from the filled product and counts, and the branch order settles
        /// overlaps. For the first product value, a trial with a CPU count wins over a VM count,
        /// and a non-trial with both counts gets the VM license. Trial days used are read from the
        /// registry again here.
        /// </summary>
        License GetLicense (Guid guid)
        {
            switch (_product)
            {
                case LicensedProduct.esxReplicator:                    
                    if (_isTrial && _cpusAllowed > 0)
                    {
                        return new ZalvitecVReplicatorCpuTrialLicense (_licenseKey, _trialDays, Convert.ToInt32(GetTrialDaysUsed (guid).TotalDays), _version, _companyName, _expirationDate, _cpusAllowed);
                    }
                    else if (_isTrial && _vmsAllowed > 0)
                    {
                        return new ZalvitecReplicatorTrialLicense (_licenseKey, _trialDays, Convert.ToInt32(GetTrialDaysUsed (guid).TotalDays), _version, _companyName, _expirationDate, _vmsAllowed);
                    }
                    else if (_vmsAllowed > 0)
                    {
                        return new ZalvitecReplicatorLicense (_licenseKey, _version, _companyName, _expirationDate, _vmsAllowed);
                    }
                    else if (_cpusAllowed > 0)
                    {
                        return new ZalvitecvReplicatorCpuLicense(_licenseKey, _version, _companyName, _expirationDate, _cpusAllowed);
                    }
                    else
                    {
                        // The first product value with neither a VM count nor a CPU count yields
                        // no license.
                        return null;
                    }

                case LicensedProduct.esxRanger:
                    if (!_isTrial)
                    {
                        // The third product value always gets a CPU license, even when the CPU
                        // count is zero.
                        return new ZalvitecixleVanLicense (_licenseKey, _version, _companyName, _expirationDate, _cpusAllowed);
                    }
                    else
                    {
                        return new ZalvitecixleVanTrialLicense (_licenseKey, _trialDays, Convert.ToInt32(GetTrialDaysUsed (guid).TotalDays), _version, _companyName, _expirationDate, _cpusAllowed);
                    }

                default:                    
                    // The second product value and any unnamed value produce no license.
                    return null;
            }
        }

        public static string GetLicenseFilePath()
        {
            return Path.Combine (AppDomain.CurrentDomain.BaseDirectory, LICENSE_FILE_NAME);
        }

        /// <summary>
        /// Reads the whole license file as text. A missing file throws or returns false according
        /// to the exception mode, leaving the output empty.
        /// </summary>
        bool ReadLicenseFile (out string licenseXML)
        {
            licenseXML = String.Empty;

            _licenseFullFilePath = GetLicenseFilePath();

            if (!File.Exists (_licenseFullFilePath))
            {
                if (_allowExceptions)
                {
                    throw new FileNotFoundException ("The Zalvitec license file could not be found.");
                }
                else
                {
                    return false;
                }
            }

            StreamReader br = null;

            try
            {
				br = File.OpenText(_licenseFullFilePath);
                licenseXML = br.ReadToEnd();
                return true;
            }
            finally
            {
                if (br != null)
                {
                    br.Close();
                }
            }
        }

        bool VerifyLicenseObj (ZalvitecLicense license)
        {
            FillProperties (license);
            return true;
        }

        /// <summary>
        /// Resets the counts, flags and dates, then copies from the license object. The VM count
        /// ends at zero, and the license key field keeps its previous value.
        /// </summary>
        void FillProperties (ZalvitecLicense license)
        {
            _companyName = String.Empty;
            _expirationDate = DateTime.MinValue;
            _cpusAllowed = 0;
            _vmsAllowed = 0;
            _byExpirationDate = false;
            _isTrial = false;
            _trialDays = 0;

            _version = license.Version;   
            _product = license.Product;
            _companyName = license.CompanyName;
            _expirationDate = license.ExpirationDate;

            // MinValue means no expiry, so only another date turns on the expiration check.
            if (_expirationDate != DateTime.MinValue)
            {
                _byExpirationDate = true;
            }

            if (license is ZalvitecixleVanTrialLicense)
            {
                _trialDays = ((ZalvitecixleVanTrialLicense)license).TrialDaysAllowed;
                _isTrial = true;
            }

            _cpusAllowed = ((ZalvitecixleVanLicense)license).CPUsAllowed;
        }

        /// <summary>
        /// Loads the license file into an XmlDocument. A malformed file lets LoadXml's exception
        /// pass through, whereas the string overload converts parse errors.
        /// </summary>
        bool VerifyXml ()
        {
            _licenseFullFilePath = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, LICENSE_FILE_NAME);

            if (!File.Exists (_licenseFullFilePath))
            {
                if (_allowExceptions)
                {
                    throw new FileNotFoundException ("The Zalvitec license file could not be found.");
                }
                else
                {
                    return false;
                }
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while loading.
            doc.XmlResolver = null;

            StreamReader sr = null;

            try
            {
                sr = File.OpenText (_licenseFullFilePath);
                doc.LoadXml (sr.ReadToEnd());
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            return VerifyXml (doc);
        }

        bool VerifyXml (string licenseXML)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            try
            {
                // Any parse error becomes an invalid-license exception or a false result,
                // depending on the exception mode.
                doc.LoadXml (licenseXML);
            }
            catch (Exception)
            {
                if (_allowExceptions)
                {
                    throw new ZalvitecLicenseException (LicenseExceptionType.InvalidLicense, LICENSE_MSG_INVALID, this);
                }
                else
                {
                    return false;
                }
            }

            return VerifyXml (doc);
        }


        /// <summary>
        /// Checks the signature with the embedded public key and fills state only on success. On
        /// failure it throws or returns false, depending on the exception mode.
        /// </summary>
        bool VerifyXml (System.Xml.XmlDocument doc)
        {
            // Create an RSA key and import the public key used to verify the license signature.
            
            RSAParameters rsaParams = new RSAParameters();
            
            // Base64 modulus and exponent of the public key. With no private parameters set, the
            // key can only verify signatures.
            rsaParams.Modulus = Convert.FromBase64String("zgG43QKBNt6oV8ZUWDroFG9JtoBxnmhl2mBzhnoq0BdDSh2rZX5mXhzmD/CCXCHB8qJ2hqpNl3I5Raw3jARUFIMopE0uifav2286LWE6W/2Un143yJZiVJ5b+376xKnhXe62crIdrwFGuE+Kq3ZeqKP880aLeLOPYr4+aw6p2ik=");
            rsaParams.Exponent = Convert.FromBase64String("AQAB");

            RSA rsa = RSA.Create();
            rsa.ImportParameters (rsaParams);

            bool verified = VerifyXmlDocument (rsa, doc);

            if (verified)
            {
                FillProperties (doc);
            }
            else if (_allowExceptions)
            {
                throw new ZalvitecLicenseException (LicenseExceptionType.InvalidLicense, LICENSE_MSG_INVALID, this);
            }

            return verified;
        }

        void FillProperties (System.Xml.XmlDocument doc)
        {
            _companyName = String.Empty;
            _expirationDate = DateTime.MinValue;
            _cpusAllowed = 0;
            _vmsAllowed = 0;
            _byExpirationDate = false;
            _isTrial = false;
            _trialDays = 0;
            
            // Product, version and company name are required: a missing element makes
            // SelectSingleNode return null and the next line throw. Enum.Parse accepts either
            // member names or numeric text.
            XmlNode productNode = doc.SelectSingleNode("//product");
            string productVal = productNode.FirstChild.InnerText;
            _product = (LicensedProduct)Enum.Parse(typeof(LicensedProduct), productVal);

            XmlNode versionNode = doc.SelectSingleNode("//version");
            string versionVal = versionNode.FirstChild.InnerText;
            _version = (LicensedVersion)Enum.Parse(typeof(LicensedVersion), versionVal);
            
            XmlNode companyNode = doc.SelectSingleNode("//companyName");
            _companyName = companyNode.FirstChild.InnerText;

            XmlNode expiresNode = doc.SelectSingleNode("//expires");

            string expires;

            // An expires element with a child node turns on the expiry check even when its text is
            // empty, which leaves the date at MinValue.
            if (expiresNode != null && expiresNode.FirstChild != null)
            {
                expires = expiresNode.FirstChild.InnerText;

                if (expires != String.Empty)
                {
                    _expirationDate = Convert.ToDateTime (expires, new System.Globalization.CultureInfo("en-US").DateTimeFormat);
                }

                _byExpirationDate = true;
            }

            XmlNode cpuCountNode = doc.SelectSingleNode("//cpuCount");

            string cpuCountVal;

            if (cpuCountNode != null && cpuCountNode.FirstChild != null)
            {
                cpuCountVal = cpuCountNode.FirstChild.InnerText;

                // Non-numeric text, such as 4a, leaves the CPU count at zero.
                if (IsNumeric (cpuCountVal))
                {
                    _cpusAllowed = Convert.ToInt32(cpuCountVal);
                }
            }

            XmlNode vmsAllowedNode = doc.SelectSingleNode("//vmsAllowed");

            string vmsAllowedVal;

            if (vmsAllowedNode != null && vmsAllowedNode.FirstChild != null)
            {
                vmsAllowedVal = vmsAllowedNode.FirstChild.InnerText;

                if (IsNumeric (vmsAllowedVal))
                {
                    _vmsAllowed = Convert.ToInt32(vmsAllowedVal);
                }
            }

            XmlNode isTrialNode = doc.SelectSingleNode("//isTrial");

            if (isTrialNode != null && isTrialNode.FirstChild != null)
            {
                string isTrialVal = isTrialNode.FirstChild.InnerText;

                // Exact, case-sensitive match against True; text such as true or 1 leaves the
                // license a non-trial. A trial value also needs a days attribute.
                if (isTrialVal == Boolean.TrueString)
                {
                    _isTrial = true;

                    if (IsNumeric (isTrialNode.Attributes["days"].Value))
                    {
                        _trialDays = Convert.ToInt32(isTrialNode.Attributes["days"].Value);
                    }

                }
            }
        }

        /// <summary>
        /// Takes the first Signature element in the XML-DSig namespace. If there is none, the
        /// lookups throw and the catch returns false.
        /// </summary>
        bool VerifyXmlDocument (RSA key, XmlDocument doc)
        {
            // Create a new SignedXml object and pass it
            // the XML document class.
            SignedXml signedXml = new SignedXml(doc);

            try
            {
                // Find the "Signature" node.
                XmlNode signature = (XmlNode)doc.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];

                // The inner text of the Signature element's first child becomes the license key.
                // It is set before the signature is checked.
                _licenseKey = signature.FirstChild.InnerText;
                
                // Load the first <signature> node.
                signedXml.LoadXml((XmlElement)signature);
            }
            catch
            {
                return false;
            }            

            // Check the signature and return the result.
            return signedXml.CheckSignature(key);
        }

        /// <summary>
        /// True when every character satisfies Char.IsNumber, which also accepts digits from other
        /// scripts. An empty string returns true because the loop never runs.
        /// </summary>
        bool IsNumeric(string stringValue)
        {
            foreach (char c in stringValue)
            {
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }

            return true;
        }


    }
}
