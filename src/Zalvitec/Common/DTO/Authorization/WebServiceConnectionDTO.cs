/*
 * Base for connections that sign in with a web service credential, stored both in the inherited
 * sorted credentials list and in a cached field. When the field is empty, reads fall back to the
 * first WebServiceCredentialsDTO in the list. Writes replace any equal entry in the list before
 * adding the new one.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.Common.DTO.Authorization
{
    [Serializable]
    public abstract class WebServiceConnectionDTO : ConnectionDTO, IEquatable<WebServiceConnectionDTO>
    {
        private WebServiceCredentialsDTO _webServiceCredentials;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceConnectionDTO"/> class.
        /// </summary>
        /// <param name="host">Host.</param>
        /// <param name="webServiceCredentials">Web service credentials.</param>
        protected WebServiceConnectionDTO(string host, WebServiceCredentialsDTO webServiceCredentials)
            : base(host)
        {
            // Going through the setter puts the credential in the list as well as the field, and
            // throws on null.
            WebServiceCredentials = webServiceCredentials;
        }

        /// <summary>
        /// No credential is set here; the getter returns null until one is added.
        /// </summary>
        protected WebServiceConnectionDTO(string host) : base(host)
        { }

        /// <summary>
        /// Sets and retrieves the <see cref="WebServiceCredentialsDTO"/> for the connection.
        /// </summary>
        public virtual WebServiceCredentialsDTO WebServiceCredentials
        {
            get
            {
                if (_webServiceCredentials == null)
                {
                    IList<WebServiceCredentialsDTO> webServiceCreditials = this.Get<WebServiceCredentialsDTO>();

                    if (webServiceCreditials.Count > 0)
                    {
                        _webServiceCredentials = webServiceCreditials[0];
                    }
                }
                return _webServiceCredentials;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("WebServiceCredentials");
                }

                // Remove comes before Add because Add skips an entry that is equal by type, port
                // and user, which would leave the old object in the list.
                Remove(value);
                Add(value);
                _webServiceCredentials = value;
            }
        }

        public override string ToString()
        {
            return string.Format("[WebServiceConnection: User:{0}, Port:{1}, Protocol:{2}]", _webServiceCredentials.User, _webServiceCredentials.Port, _webServiceCredentials.Protocol);
        }

        #region IEquatable<WebServiceConnectionDTO> Members

        /// <summary>
        /// Host is compared ordinally and case-sensitively here, while the object overload of
        /// Equals compares a plain host string ignoring case. The base check then requires both
        /// credential lists to contain each other's entries.
        /// </summary>
        public bool Equals(WebServiceConnectionDTO other)
        {
            if (other != null)
            {
                return (IsHostMatch(other) && base.Equals(other));
            }
            return false;
        }

        private bool IsHostMatch(WebServiceConnectionDTO other)
        {
            if (Host == other.Host)
            {
                return true;
            }
            return false;
        }

        #endregion

    }
}
