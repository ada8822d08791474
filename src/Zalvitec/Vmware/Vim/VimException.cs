/*
 * Serializable exception with a message and optional inner exception, plus the protected
 * constructor used for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Vmware.Vim
{
	[Serializable]
	public class VimException : Exception
	{
		protected VimException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public VimException(string message) : base(message) {}

		public VimException(string message, Exception inner) : base(message, inner) {}
	}
}
