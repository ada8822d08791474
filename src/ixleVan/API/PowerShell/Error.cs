using System;
namespace ixleVan.API.PowerShell
{
	/// <summary>
	/// This class contans constants that each correspond to a fully formed error string that
	/// should be displayed to the user in the case of the given error.
	/// </summary>
	internal static class Error
	{
		#region Reusable Constant Strings
		private const string ERROR_INCOMPATIBLE_PARAMETERS		= "Parameter set cannot be resolved using the specified named parameters";

		private const string ERROR_REQUIRED_PARAMETERS			= "Parameter {0} is required.";
		#endregion //Reusable Constant Strings
 
        /// <summary>
		/// Parameter set cannot be resolved using the specified named parameters
		/// </summary>
		public static string INCOMPATIBLE_PARAMETERS()
		{
			return ERROR_INCOMPATIBLE_PARAMETERS;
		}

        /// <summary>
        /// Parameter set cannot be resolved using the specified named parameters - %s
        /// </summary>
        public static string INCOMPATIBLE_PARAMETERS(String param)
        {
            // Appends param after a colon, e.g. "Host" yields the base message followed by ":
            // Host".
            return ERROR_INCOMPATIBLE_PARAMETERS + ": " + param;
        }

		/// <summary>
		/// Substitutes param into the {0} slot, so "Host" yields "Parameter Host is required."
		/// </summary>
		public static string REQUIRED_PARAMETERS(String param)
		{
			return string.Format(ERROR_REQUIRED_PARAMETERS, param);
		}
    }
}
