using System;
using System.Runtime.Serialization;

namespace Zalvitec.Threading
{
	/// <summary>  Exception thrown when a lock request times out.  Used by
	/// TimedLock class, but useful generally. </summary>
	
	[Serializable]
	public class LockTimeoutException : ApplicationException
	{
		// constructors simply call base constructor
		
        public LockTimeoutException() : base("Timeout waiting for lock") {}
		public LockTimeoutException(string message) : base(message) {}

        public LockTimeoutException(string message, Exception innerException)
            : base(message, innerException) {}


        protected LockTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
		
		public override string ToString()
		{
			return base.ToString();
		}
	}
}
