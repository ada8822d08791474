/*
 * Runs a caller-supplied operation on a VimConnector at most twice: first with the connector's
 * cached-key flag set, then, only if that attempt throws, once more on a fresh connector with the
 * flag cleared. ConnectionInfo, Timeout and Version must be set before calling Retry, because each
 * connector is built from them.
 */
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public class RetryMechanism<T>
    {
        #region Properties

        public WebServiceConnectionDTO ConnectionInfo { get; set; }
        public int Timeout { get; set; }
        public string Version { get; set; }
        #endregion

        #region Delegates

        public delegate T DelegateMethod(VimConnector connector);

        #endregion

        #region Methods

        public T Retry(DelegateMethod myMethod)
        {
            var tryNum = 0;
            var methodFlag = false;
            T rslt = default(T);

            do
            {
                try
                {
                    if (methodFlag)
                    {
                        using (var connector = new VimConnector(ConnectionInfo, Timeout, false, Version)) // do not use cached key
                            rslt = myMethod(connector);

                    }
                    else
                    {
                        using (var connector = new VimConnector(ConnectionInfo, Timeout, true, Version)) // first time ... try with key
                            rslt = myMethod(connector);
                    }
                }
                catch
                {
                    // Only a second-attempt failure reaches the caller; the first failure is
                    // swallowed and just switches modes.
                    if (methodFlag)
                        throw;
                    methodFlag = true;
                }
                // A first success leaves methodFlag false and ends the loop. A first failure
                // leaves tryNum at 1, so exactly one more pass runs.
                tryNum++;
            } while (tryNum < 2 && methodFlag != false);
            // try 1x method with binding key, 1x method without binding key.
            return rslt;
        }

        #endregion
    }
}
