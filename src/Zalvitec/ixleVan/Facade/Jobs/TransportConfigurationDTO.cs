/*
 * Serializable set of five transport flags: run locally, SSL over LAN, automatic transport
 * selection, advanced transport and LAN transport.
 */
using System;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
	[Serializable]
	public class TransportConfigurationDTO : DTOBase 
	{
         /// <summary>
         /// Gets a fresh Guid. Auto-select, advanced and LAN transport start on, while local run
         /// and SSL start off.
         /// </summary>
         public TransportConfigurationDTO() : base(Guid.NewGuid())
	    {
            RunLocal = false;
            UseSSLforLAN = false;
            AutoSelectTransport = true;
            UseAdvancedTransport = true;
            UseLANTransport = true;
        }

        /// <summary>
        /// Takes all five flags exactly as given, and passes no id to the base.
        /// </summary>
        public TransportConfigurationDTO(bool runLocal, bool useSSLforLAN, bool autoSelectTransport, bool useAdvancedTransport, bool useLANTransport)
	    {
	        RunLocal = runLocal;
	        UseSSLforLAN = useSSLforLAN;
	        AutoSelectTransport = autoSelectTransport;
	        UseAdvancedTransport = useAdvancedTransport;
	        UseLANTransport = useLANTransport;
	    }

		public bool RunLocal { get; set; }

		public bool UseSSLforLAN { get; set; }

		public bool AutoSelectTransport { get; set; }

		public bool UseAdvancedTransport { get; set; }

	    public bool UseLANTransport { get; set; }

        public override string ToString()
        {
            // Prints advanced transport before auto-select, unlike the constructor's parameter
            // order.
            return string.Format(" Run Local: {0}, Use SSL for LAN: {1}, Use Advanced Transport: {2}, Auto Select Transport: {3} Use LAN Transport: {4}", RunLocal, UseSSLforLAN, UseAdvancedTransport, AutoSelectTransport, UseLANTransport);
        }
	}
}
