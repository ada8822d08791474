/*
 * Keeps one process-wide WindowsFLRService behind a lazily created singleton; the first read of
 * Instance runs the private constructor, which fills the static _service that Service returns.
 */
using System.Management.Automation;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Services;

namespace ixleVan.API.PowerShell
{
    class FLRService
    {
        private static FLRService _instance = null;
        /// <summary>
        /// This field is static but set only by the constructor, so it stays null until Instance
        /// has been read once.
        /// </summary>
        private static WindowsFLRService _service;

        private FLRService()
        {
            _service = new WindowsFLRService();
        }

        public static FLRService Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new FLRService();
                }
                return _instance;
            }
        }

        public WindowsFLRService Service
        {
            get { return _service; }
        }
    }
}
