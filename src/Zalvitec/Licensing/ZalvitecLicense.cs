/*
 * Defines the shared license model: enums for version and product, an abstract base license
 * holding product, version, company name, expiration date and key, and an exception carrying a
 * LicenseExceptionType. Concrete licenses derive from the base and chain both GetObjectData and
 * the serialization constructor, so each layer writes and reads its own named values. The
 * exception records the provider type as its source.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ComponentModel;
using Microsoft.Win32;

namespace Zalvitec.Licensing
{    
    [Serializable()]
    public enum LicensedVersion
    {
        Lite = 1,
        Professional = 2,
        Enterprise = 3       
    }

    [Serializable()]
    public enum LicensedProduct
    {
        esxReplicator = 1,
        esxCharter = 2,
        esxRanger = 3
    }

    [Serializable()]
    public abstract class ZalvitecLicense : License, ISerializable
    {                
        private readonly LicensedProduct _product;
        private readonly LicensedVersion _version;
        private readonly string _licenseKey;
        private readonly string _companyName = String.Empty;
        /// <summary>
        /// MinValue stands for no expiry; when copying from a license object, the provider turns on
        /// its expiration check only for other dates.
        /// </summary>
        private readonly DateTime _expirationDate = DateTime.MinValue;
       
        protected ZalvitecLicense(string licenseKey, LicensedProduct product, LicensedVersion version, string companyName, DateTime expirationDate)
        {            
            _product = product;
			_version = version;                 
            _companyName = companyName;
            _expirationDate = expirationDate;
            _licenseKey = licenseKey;
        }

		/// <summary>
		/// Reads values under the same key names GetObjectData writes; a name that is absent makes
		/// the SerializationInfo getters throw.
		/// </summary>
		protected ZalvitecLicense(SerializationInfo info, StreamingContext context)
        {
            _product = (LicensedProduct)info.GetValue("_product", typeof(LicensedProduct));
			_version = (LicensedVersion)info.GetValue("_version", typeof(LicensedVersion));
			_companyName = info.GetString ("_companyName");
			_expirationDate = info.GetDateTime ("_expirationDate");			
        }

		/// <summary>
		/// Nothing to release: the object holds only plain values.
		/// </summary>
		public override void Dispose()
		{}
		
		public DateTime ExpirationDate
		{
			get { return _expirationDate; }
        }

		public string ProductNameString
		{
			// Enum.GetName returns null for a value with no named member, such as 0.
			get { return Enum.GetName(typeof(LicensedProduct), _product); }
        }

		public string VersionString
		{
			get { return Enum.GetName(typeof(LicensedVersion), _version); }
		}

		public LicensedVersion Version
		{
			get { return _version; }
        }

		public LicensedProduct Product
		{
			get { return _product; }
        }

		public string CompanyName
		{
			get { return _companyName; }
        }

        #region License Members
        public override string LicenseKey
        {
            get { return _licenseKey;  }
        }
        #endregion

        /// <summary>
        /// Returns the uptime of the machine in a sane .NET fashion
        /// </summary>
        /// <returns></returns>
        public static TimeSpan GetUptime()
        {
            PerformanceCounterCategory[] pcc =
                PerformanceCounterCategory.GetCategories();

            //Warning: Listing all the categories can slow this routine down considerably
            foreach (PerformanceCounterCategory pc in pcc)
            {
            }

            // Reads the System Up Time counter. The first NextValue call primes it, because a
            // calculated counter's first sample is 0; the second call gives seconds of uptime.
            PerformanceCounter pc2 = 
                new PerformanceCounter("System", "System Up Time");
            pc2.NextValue();
            return TimeSpan.FromSeconds(pc2.NextValue());
        }

		/// <summary>
		/// Virtual so that subclasses add their own values first and then call this method.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue ("_product", _product);
			info.AddValue ("_version", _version);
			info.AddValue ("_companyName", _companyName);
			info.AddValue ("_expirationDate", _expirationDate);
		}
    }

    [Serializable()]
    public enum LicenseExceptionType
    {
        /// <summary>
        /// Members without explicit values count up from 0, so VMCountExceeded is 5 and the
        /// explicit 6 simply continues the sequence.
        /// </summary>
        None,
        Other,
        InvalidLicense,
        Expiration,
        CPUCountExceeded,
        VMCountExceeded,
        FeatureNotLicensed = 6
    }

    [Serializable()]
    public class ZalvitecLicenseException : LicenseException
    {
        readonly LicenseExceptionType _exType;

        /// <summary>
        /// The base LicenseException records the provider type and the instance whose check failed.
        /// </summary>
        public ZalvitecLicenseException (LicenseExceptionType exType, string message, object instance) : base(typeof(ZalvitecLicenseProvider), instance, message)
        {
            _exType = exType;
        }

        public LicenseExceptionType ExceptionType
        {
            get { return _exType; }
        }
    }
}
