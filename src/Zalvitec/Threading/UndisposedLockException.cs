using System;
using System.Runtime.Serialization;

namespace Zalvitec.Threading
{
	/// <summary>
	/// Thrown when we expect a construct or type to not hold a lock but there was a failure
	/// which caused the lock to not be disposed of.
	/// </summary>
	[Serializable()]
	public class UndisposedLockException : System.Exception, System.Runtime.Serialization.ISerializable
	{
		public UndisposedLockException(string message) : base(message) { }

		/// <summary>
		/// Lets the exception be rebuilt when deserialized; the base restores its message and
		/// state.
		/// </summary>
		protected UndisposedLockException(SerializationInfo info,
		   StreamingContext context) : base(info, context) { }
		
		/// <summary>
		/// No fields are added, so only base data is written. The demand limits callers to those
		/// allowed serialization formatters.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
