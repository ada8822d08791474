using System;
using System.Configuration;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Utilities;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    internal static class QueryHelper
    {
        #region Fields

        private static int _timeout = -1;
        public const int VIRT_API_REQUEST_TIMEOUT = 20000;
        public const int TIMEOUT_NOT_INITIALIZED = -1;

        #endregion

        #region Properties

        public static int Timeout
        {
            get
            {
                // -1 marks "not loaded yet". Configuration is read on first use and cached for the
                // process.
                if(_timeout == TIMEOUT_NOT_INITIALIZED)
                {
                    _timeout = GetTimeout();
                }
                return _timeout;
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Public callers re-read configuration on every call and overwrite the cached value.
        /// </summary>
        public static int GetTimeout()
        {
            // First try to get the timeout from the corresponding AppSetting.
            // If there is no such AppSetting or its value is empty,
            // or the value is non-numeric, use the default timeout.
            // Save the result in _timeout for all subsequent calls.

            _timeout = VIRT_API_REQUEST_TIMEOUT;

            var timeout = ConfigurationManager.AppSettings.Get("VirtApiQueryRequestTimeout");
            if (!string.IsNullOrEmpty(timeout) && RegexLibrary.Number.IsMatch(timeout))
            {
                _timeout = Convert.ToInt32(timeout);
            }

            return _timeout;
        }


        /// <summary>
        /// Constructs a Query object that is version specific.
        /// </summary>
        /// <param name = "queryName">The name of the query DataRetriever it will be used by.</param>
        /// <param name = "connectionInfo">Connectioninfo for query</param>
        /// <param name = "version">The overloaded versions are: "5.0", "4.0" and "2.5".</param>
        /// <returns>A version specific query.</returns>
        public static IQuerySelectAdd GetVersionedQuery( string queryName, WebServiceConnectionDTO connectionInfo, string version)
        {
            IQuerySelectAdd rslt;
            // Match is exact on the string. Any other value, including "2.5" and null, gives
            // Query20.
            switch (version)
            {
                case "5.0":
                    rslt = new Query50(queryName, connectionInfo);
                    break;
                case "4.0":
                    rslt = new Query40(queryName, connectionInfo);
                    break;
                default:
                    // Default is for 2.5, 2.0, etc.
                    rslt = new Query20(queryName, connectionInfo);
                    break;
            }

            return rslt;
        }

        public static IQuerySelectAdd GetVersionedQuery( string queryName, WebServiceConnectionDTO connectionInfo, VimVersion version )
        {
            IQuerySelectAdd rslt;
            switch( version )
            {
                case VimVersion.Vim50:
                    rslt = new Query50(queryName, connectionInfo);
                    break;
                case VimVersion.Vim40:
                    rslt = new Query40(queryName, connectionInfo);
                    break;
                // Only this overload maps to Query25; unknown enum values fall back to Query20.
                case VimVersion.Vim25:
                    rslt = new Query25(queryName, connectionInfo);
                    break;
                default:
                    // Default is for 2.0, etc.
                    rslt = new Query20(queryName, connectionInfo);
                    break;
            }

            return rslt;
        }

        #endregion
    }
}
