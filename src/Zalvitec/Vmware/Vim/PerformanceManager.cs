/*
 * Reads performance counter values for one managed object over the VIM web service, opening one
 * connector for each request.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim21;
using Zalvitec.Logging;

namespace Zalvitec.Vmware.Vim
{
    public class PerformanceManager
    {
        private WebServiceConnectionDTO _ConnectionInfo;

        public PerformanceManager(WebServiceConnectionDTO connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        protected WebServiceConnectionDTO ConnectionInfo
        {
            get { return _ConnectionInfo; }
            set { _ConnectionInfo = value; }
        }

        /// <summary>
        /// Opens a connector, asks the facade for the named counters and returns its dictionary of
        /// counter names to values. The connector is disposed before the dictionary is returned.
        /// </summary>
        public IDictionary<string, long> GetPerformanceCounterInfo(ManagedObjectReference objRef, params string[] perfCounters)
        {
            IDictionary<string, long> results;
            using (new Tracer())
            using (VimConnector connector = new VimConnector(ConnectionInfo))
            {
                results = VimServiceFacade.GetPerformanceCounterInfo(connector, objRef, perfCounters);
            }
            return results;
        }
    }
}
