/*
 * Exception for connection failures; each constructor passes straight to Exception.
 * RemotedConnectionServiceProxy.SaveAsync throws it when a save fails.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.ConnectionService
{
	public class ConnectionException : Exception 
	{
		public ConnectionException( string message ) : base( message ) {}

        public ConnectionException( string message, Exception inner )
            : base( message, inner )
        { }

		public ConnectionException( SerializationInfo info, StreamingContext context) : base( info, context ) {}
	}
}
