/*
 * A web-service connection type whose credential list holds only web service credentials.
 */
using System;

namespace Zalvitec.Common.DTO.Authorization.Vmware
{
	[Serializable]
	public class VcConnectionDTO : WebServiceConnectionDTO
    {

		/// <summary>
		/// Initializes a new instance of the <see cref="VcConnectionDTO"/> class.
		/// </summary>
		/// <param name="host">Host.</param>
		/// <param name="wsCredentials">Web Service credentials</param>
        public VcConnectionDTO(string host, WebServiceCredentialsDTO wsCredentials)
			: base(host, wsCredentials)
        { }

		#region Overrides of WebServiceConnectionDTO

		public override void UpdateCredentials( CredentialsDTO[] credentials )
		{
			// Clearing first makes each call replace the list. Each WebServiceCredentialsDTO goes
			// through the setter, so the last one given becomes the cached value.
			InternalCredentials.Clear();
			foreach (var cred in credentials)
			{
				if (cred is WebServiceCredentialsDTO)
				{
					WebServiceCredentials = (WebServiceCredentialsDTO)cred;
				}
			}
		}

		#endregion

		/// <summary>
		/// Builds a new instance from the host and the current web service credential only.
		/// </summary>
		public override ConnectionDTO CreateInstance()
		{
			return new VcConnectionDTO( Host, WebServiceCredentials );
		}

		public override string ToString()
        {
            return string.Format("[VCConnection: Host:{0} {1}]", Host, WebServiceCredentials);
        }
    }
}
