using System;
using Zalvitec.Licensing;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    /// <summary>
    /// Event args used when license has been saved
    /// </summary>
    [Serializable]
    public class LicenseSaveEventArgs : EventArgs
    {
        /// <summary>
        /// Not readonly, but only the constructor assigns it, so the license stays fixed after
        /// construction.
        /// </summary>
        private ZalvitecixleVanLicense _License;

        /// <summary>
        /// Gets the license.
        /// </summary>
        /// <value>The license.</value>
        public ZalvitecixleVanLicense License
        {
            get { return _License; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseSaveEventArgs"/> class.
        /// </summary>
        /// <param name="license">The license.</param>
        public LicenseSaveEventArgs(ZalvitecixleVanLicense license)
        {
            // A null license is stored as given; License then returns null.
            _License = license;
        }
    }
}
