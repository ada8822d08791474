/*
 * Windows service host that forwards the service control manager's start and stop requests to the
 * shared ManagerController; ManagerModule creates it and Startup runs it through ServiceBase.Run.
 */
using System.ComponentModel;
using System.ServiceProcess;
using Zalvitec.ixleVan.Service.Managers;

namespace Zalvitec.ixleVan.Service
{     
    public class ixleVanService : ServiceBase
    {
        private Container components = null;
        private readonly ManagerController _managers;

        public ixleVanService(ManagerController managers)
        {
            InitializeComponent();
            _managers = managers;
        }

        #region Overridden Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_managers != null)
                {
                    // Disposing also stops the managers, so they are stopped even when disposal
                    // happens without OnStop.
                    _managers.Stop();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            components = new Container();
            ServiceName = "ixleVan Pro Service";
        }

        protected override void OnStart(string[] args)
        {          
            _managers.Start();
        }

        protected override void OnStop()
        {
            // Asks the service control manager for another 60,000 ms before it treats the stop as
            // hung.
            RequestAdditionalTime(60*1000);
            _managers.Stop();
        }
        #endregion
    }
}
