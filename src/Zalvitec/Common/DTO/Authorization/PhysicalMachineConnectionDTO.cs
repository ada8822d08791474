/*
 * A web-service connection to a physical machine that keeps only web service credentials and
 * carries agent install settings and a status string with them.
 */
using System;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.Common.DTO.Authorization
{
   
    [Serializable]
    public class PhysicalMachineConnectionDTO : WebServiceConnectionDTO, IConnection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalMachineConnectionDTO"/> class.
        /// </summary>
        /// <param name="address">Address.</param>
        /// <param name="wsCredentials">Web Service credentials</param>
        public PhysicalMachineConnectionDTO(string address, WebServiceCredentialsDTO wsCredentials)
            : base(address, wsCredentials)
        {}

		#region Overrides of ConnectionDTO

		/// <summary>
		/// Empties the list, then sends each WebServiceCredentialsDTO through the setter, which
		/// adds it and re-sorts; every other credential type is dropped. If several web service
		/// entries are given, the last one becomes the cached WebServiceCredentials.
		/// </summary>
		public override void UpdateCredentials( CredentialsDTO[] credentials )
		{
			InternalCredentials.Clear();
			foreach (var cred in credentials)
			{
				if (cred is WebServiceCredentialsDTO)
				{
					WebServiceCredentials = (WebServiceCredentialsDTO) cred;
				}
			}
		}

		#endregion

		/// <summary>
		/// The new instance carries only the host and the current web service credential, not
		/// Status or the agent settings.
		/// </summary>
		public override ConnectionDTO CreateInstance()
		{
			return new PhysicalMachineConnectionDTO(Host, WebServiceCredentials);
		}

		public override string ToString()
        {
            return string.Format("[PhysicalMachineConnection: Address:{0} {1}]", this.Host, this.WebServiceCredentials);
        }
    	public string Status { get; set; }
    	public bool InstallAgent { get; set; }
    	public string AgentInstallDir { get; set; }
    }
}
