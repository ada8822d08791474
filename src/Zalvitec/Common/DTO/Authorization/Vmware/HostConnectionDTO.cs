/*
 * A host connection that holds one SSH credential and one web service credential in the shared
 * sorted credentials list, and also caches each one in its own field. The base constructor stores
 * the web service credential first and the SSH one is added after it; each setter re-sorts the
 * list.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.Common.DTO.Authorization.Vmware
{
    [Serializable]
    public class HostConnectionDTO : WebServiceConnectionDTO, IHostSshCredentials, IConnection
    {
        private SshCredentialsDTO _SshCredentials;

        /// <summary>
        /// Initializes a new instance of the <see cref="HostConnectionDTO"/> class.
        /// </summary>
        /// <param name="host">Host.</param>
        /// <param name="sshCredentials">Ssh credentials.</param>
        /// <param name="wsCredentials">Web Service credentials</param>
        public HostConnectionDTO(string host, SshCredentialsDTO sshCredentials, WebServiceCredentialsDTO wsCredentials) : base(host, wsCredentials)
        {
            SshCredentials = sshCredentials;
        }

        /// <summary>
        /// Sets and retrieves the <see cref="SshCredentialsDTO"/> for the connection.
        /// </summary>
        public SshCredentialsDTO SshCredentials
        {
            get
            {
                if (_SshCredentials == null)
                {
                    // Get<T> matches the exact runtime type, so a subclass of SshCredentialsDTO is
                    // not picked up. The first match is the one that sorted earliest.
                    IList<SshCredentialsDTO> sshCreds = this.Get<SshCredentialsDTO>();

                    if (sshCreds.Count > 0)
                    {
                        _SshCredentials = sshCreds[0];
                    }
                }
                return _SshCredentials;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("SshCredentials");
                }

                // Remove drops any entry with the same type, port and user before Add inserts the
                // new object and re-sorts. A credential with a changed password therefore replaces
                // the old entry instead of being skipped as a duplicate.
                Remove(value);
                Add(value);
                _SshCredentials = value;
            }
        }

		public override void UpdateCredentials( CredentialsDTO[] credentials )
		{
			// After clearing, only SSH and web service credentials are added back, through their
			// setters; all other types are dropped.
			InternalCredentials.Clear();
			foreach( var cred in credentials )
			{
				if (cred is SshCredentialsDTO)
				{
					SshCredentials = (SshCredentialsDTO)cred;
				}
				else if (cred is WebServiceCredentialsDTO)
				{
					WebServiceCredentials = (WebServiceCredentialsDTO)cred;
				}
			}
		}

    	public override string ToString()
        {
            return string.Format("[HostConnection: Host:{0} {1} [SSH: User:{2}, Port:{3}, Protocol:{4}]]", Host, base.ToString(), SshCredentials.User, SshCredentials.Port, SshCredentials.Protocol);
        }

		public override ConnectionDTO CreateInstance()
		{
			return new HostConnectionDTO(Host, SshCredentials, WebServiceCredentials);
		}
	}
}
