/*
 * Shared base for host connections that holds the host name and id, resolves and caches DNS
 * entries, raises progress events around resolution, and wraps password encryption with fixed
 * class-level key material. ApiConnection adds port, credentials and an API-version check. Its
 * Validate runs the steps in order: port correction, DNS resolution when Host is not an IP
 * address, then API version resolution, stopping at the first failure. Each step reports through a
 * Running event and then a Success or Failure event, and Validate turns failures into a false
 * result rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Zalvitec.Common;
using Zalvitec.Cryptography;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware
{
    public abstract class Connection
    {
        private static readonly string PASS_PHRASE = "<pass-phrase>";
        private static readonly string INIT_VECTOR = "<init-vector>";
        private static readonly byte[] ENTROPY = System.Text.Encoding.UTF8.GetBytes("<entropy>");

        /// <summary>
        /// Uses the same three class-level values as DecryptPassword, so the bytes produced here
        /// are meant to be read back through that method.
        /// </summary>
        public static byte[] EncryptPassword(string password)
        {
            return EncrypterDecrypter.Encrypt(password, PASS_PHRASE, INIT_VECTOR, ENTROPY);
        }

        public static string DecryptPassword(byte[] encryptedPassword)
        {
            return EncrypterDecrypter.Decrypt(encryptedPassword, PASS_PHRASE, INIT_VECTOR, ENTROPY);
        }

        /// <summary>
        /// Static, so one cache keyed by host name is shared by every connection instance; access
        /// goes through the lock in HostEntry.
        /// </summary>
        private static readonly Dictionary<string, IPHostEntry> _hostEntries = new Dictionary<string, IPHostEntry>();

        /// <summary>
        /// Delegate that gets called when a Connection (VirtualCenterServer or 
        /// EsxServer) is attempting to resolve the DNS entry given the hostname
        /// </summary>
        /// <param name="hostname">Hostname of the host whose DNS entry is being resolved</param>
        public delegate void StringDelegate(string hostname);

        /// <summary>
        /// Delegate that gets called when a Connection (VirtualCenterServer or 
        /// EsxServer) has failed to resolve the DNS entry given the hostname
        /// </summary>
        /// <param name="hostname">Hostname of the host whose DNS entry is being resolved</param>
        /// <param name="reasonForFailure">String containing the error message for the resolution failure</param>
        public delegate void String2Delegate(string hostname, string reasonForFailure);

        #region Events

        public event StringDelegate ResolvingDns_Running;
        public event String2Delegate ResolvingDns_Failure;
        public event StringDelegate ResolvingDns_Success;

        /// <summary>
        /// Each of these event helpers passes the current Host and does nothing when no handler is
        /// subscribed.
        /// </summary>
        protected void OnResolvingDns_Running()
        {
            if (ResolvingDns_Running != null)
            {
                ResolvingDns_Running(Host);
            }
        }

        protected void OnResolvingDns_Success()
        {
            if (ResolvingDns_Success != null)
            {
                ResolvingDns_Success(Host);
            }
        }

        protected void OnResolvingDns_Failure(string reasonForFailure)
        {
            if (ResolvingDns_Failure != null)
            {
                ResolvingDns_Failure(Host, reasonForFailure);
            }
        }

        #endregion Events

        #region Properties
        /// <summary>
        /// Gets or sets the host for the connection
        /// </summary>
        /// <value>The host.</value>
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the id for the Connection
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }
        #endregion Properties

        protected void ResolveDns()
        {
            // Rejects host strings that fail the fully qualified check before any lookup; Validate
            // catches this and reports it through the DNS failure event.
            if (!HostString.IsFQDNMatch(Host))
            {
                throw new ArgumentException(ixleVanCommonStrings.Mustsupplyafullyqualified);
            }

            // The return value is not kept; Validate counts this step as passed when the call
            // returns without throwing.
            HostResolver.RetrieveIpAddresses(Host);
        }

        public virtual IPHostEntry HostEntry
        {
            get
            {
                // Locking the shared dictionary keeps the lookup and the add together across
                // threads, so two callers for the same host cannot both try to add it.
                lock (_hostEntries)
                {
                    IPHostEntry entry;

                    _hostEntries.TryGetValue(Host, out entry);

                    // The first read for a host resolves it and stores the entry; later reads for
                    // that host return the stored entry without a new lookup.
                    if(entry == null)
                    {
                        entry = HostResolver.GetHostEntry(Host);
                        _hostEntries.Add(Host, entry);
                    }

                    return entry;
                }
            }
        }
        

        public abstract bool Validate();
        protected abstract void ValidatePorts();
    }


    public abstract class ApiConnection : Connection
    {        
        private int _port;
        #region Events
        public event StringDelegate ResolvingApi_Running;
        public event String2Delegate ResolvingApi_Failure;
        public event StringDelegate ResolvingApi_Success;

        protected void OnResolvingApi_Running()
        {
            if (ResolvingApi_Running != null)
            {
                ResolvingApi_Running(Host);
            }
        }

        protected void OnResolvingApi_Success()
        {
            if (ResolvingApi_Success != null)
            {
                ResolvingApi_Success(Host);
            }
        }

        protected void OnResolvingApi_Failure(string reasonForFailure)
        {
            if (ResolvingApi_Failure != null)
            {
                ResolvingApi_Failure(Host, reasonForFailure);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every assignment runs ValidatePorts, so the stored port is corrected at once.
        /// </summary>
        public int ApiPort
        {
            get { return _port; }
            set {
                _port = value;
                ValidatePorts();
            }
        }

        public string ApiPassword { get; set; }

        public string ApiUser { get; set; }
        #endregion Properties

        #region Utility
        internal abstract string ResolveApiVersion();
        #endregion Utility
        
       

        protected override void ValidatePorts()
        {
            // Ports such as 0, negative values or 70000 are replaced by 443; that assignment goes
            // through the setter again, which re-checks 443 and leaves it.
            if (ApiPort > 65536 || ApiPort <=0 )
            {
                ApiPort = 443;
            }
        }

        public string UnicodeHost()
        {
            return UnicodeHost(Host);
        }

        private string UnicodeHost(string host)
        {
            return HostResolver.ConvertToUnicode(host);
        }

        public override bool Validate()
        {
            // The port is corrected first and silently; no event is raised for this step.
            ValidatePorts();
            // Make sure that the host is not an IP address
            if (!HostString.IsIpMatch(Host))
            {
                OnResolvingDns_Running();
                try
                {
                    ResolveDns();
                    OnResolvingDns_Success();

                }
                catch (Exception ex)
                {
                    OnResolvingDns_Failure(String.Format(ixleVanCommonStrings.CouldNotResolveHostAddress, ex.Message));
                    return false;
                }
            }

            OnResolvingApi_Running();
            try
            {
                // Derived classes supply the version lookup; its return value is ignored, and only
                // an exception marks failure.
                ResolveApiVersion();
                
                OnResolvingApi_Success();
            }
            catch (Exception ex)
            {
                Exception fex = ex;

                // Walks to the innermost exception so the failure event carries the root message
                // rather than the message of a wrapper.
                while (fex.InnerException != null )
                    fex = fex.InnerException;

                OnResolvingApi_Failure(fex.Message);
                return false;
            }
            return true;
        }
    }
}
