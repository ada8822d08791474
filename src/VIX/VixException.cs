using System;

using VIX.Enums;

namespace VIX
{
	/// <summary>
	/// Vix Exception, encapsulates the Vix error code.
	/// </summary>
	public class VixException: Exception
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="code"></param>
		public VixException(string message, VIX_E code)
			: base(message)
		{
			// The setter is private, so the code is fixed once the exception is constructed.
			this.ErrorCode = code;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		/// <param name="code"></param>
		public VixException(string message, Exception innerException, VIX_E code)
			: base(message, innerException)
		{
			// Same as above, with the underlying exception kept as InnerException.
			this.ErrorCode = code;
		}

		#region Public Properties

		/// <summary>
		/// Get Vix Error Code.
		/// </summary>
		public VIX_E ErrorCode { get; private set; }

		#endregion
	}
}
