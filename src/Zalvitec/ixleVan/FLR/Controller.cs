using System;
using System.Diagnostics;
using System.Collections.Generic;
namespace Zalvitec.ixleVan.FLR
{
    /// <summary>
    ///  A controller for Guest VMs, for performing
    /// individual file level restores (FLR).
    /// </summary>
    public partial class Controller : IDisposable
    {
        private Process process;
        DiskImageContainer container;

        /// <summary>
        /// Constructor to allow callers to get data about FLR status codes.
        /// 
        /// </summary>
        public Controller()
        {
            populateRmstatusMapping();
        }

        private void dispose()
        {
            if (container != null)
            {
                container.UnmountAll(false);
            }
            try
            {
                if (null != process)
                {
                    process.WaitForExit(10000);
                    if (true != process.HasExited)
                    {
                        process.Kill();
                    }
                    process.Close();
                }
            }
            catch (System.InvalidOperationException exc)
            {
                // guess it is okay that there's nothing to kill
                // or otherwise clean up.
            }
        }



        /// <summary>
        /// Event forwarder to caller for fatal errors.
        /// Callers may subscribe to this to receive this event, to receive
        /// messages about errors that have occurred that implicate potential
        /// corruption or integrity problems associated with the data bearing
        /// these DiskImage objects.
        /// </summary>
        /// <param name="fatalMessage">Message describing the fatal error.</param>
        public delegate void vznwinioFatalEventHandler(string fatalMessage);

        public event vznwinioFatalEventHandler vznwinioFatalEvent;

        private static Dictionary<uint, string> RmstatusMap = new Dictionary<uint, string>();

        private static void populateRmstatusMapping()
        {
            if (false == RmstatusMap.ContainsKey(0))
            {
                RmstatusMap.Add(0, "Success.");
                RmstatusMap.Add(0xc0b00100, "Failure.");
                RmstatusMap.Add(0xc0b00101, "Unrecognized image type.");
                RmstatusMap.Add(0xc0b00102, "USDI service appears unavailable.");
                RmstatusMap.Add(0xc0b00103, "Invalid Parameter.");
                RmstatusMap.Add(0xc0b00200, "Insufficient user permissions.");
            }
        }

        private static string
        getRmstatusString(uint   res)
        {
            string returnValue = null;
            if (true == RmstatusMap.ContainsKey(res))
            {
                returnValue = RmstatusMap[res];
            }
            else
            {
                returnValue = "FLR Unknown Error";
            }
            return returnValue;
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.

        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                dispose();
            }
        }

    }


}
