/*
 * A credential for the https protocol, with port 443 as the default and priority 1 in the
 * two-argument form.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Common.DTO.Authorization
{
    [Serializable]
    public class WebServiceCredentialsDTO : CredentialsDTO
    {
		/// <summary>
		/// Adds no serialized values of its own, so the base keys are all it needs.
		/// </summary>
		protected WebServiceCredentialsDTO(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}

        public WebServiceCredentialsDTO(string user, string password, int priority, int port) : base(user, password, priority, port)
        { }

        public WebServiceCredentialsDTO(string user, string password, int priority) : base(user, password, priority, 443 )
        { }

        /// <summary>
        /// Chains to the 443 constructor, so new WebServiceCredentialsDTO(user, pw) gets port 443
        /// and priority 1.
        /// </summary>
        public WebServiceCredentialsDTO(string user, string password) : this(user, password, 1)
        { }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="WebServiceCredentialsDTO"/> class.
        /// </summary>
        /// <param name="user">User.</param>
        /// <param name="password">Password.</param>
        /// <param name="port">Port.</param>
        /// <param name="priority">Priority.</param>
        public WebServiceCredentialsDTO(string user, byte[] password, int priority, int port) : base(user, password, priority, port)
        { }

        public override string ToString()
        {
            return string.Format("[WebServiceCredentials: User:{0}, Port:{1}, Protocol:{2}]", User, Port, Protocol);
        }

        public override string Protocol
        {
            get { return "https"; }
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the same EncryptedPassword array.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
