/*
 * Declares a configuration options service that adds, on top of its provider and service
 * contracts, a separate change event for resources, timeouts, general, license, database, email
 * and address book settings.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using System;

    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Arguments;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    public interface IConfigurationOptionsService : IConfigurationOptionsProvider, IService
    {
        event EventHandler<ConfigOptionsArgs> ConfigOptionsResourcesChanged;
        event EventHandler<ConfigOptionsArgs> ConfigOptionsTimeoutChanged;
        event EventHandler<ConfigOptionsArgs> ConfigOptionsGeneralChanged;
        event EventHandler<ConfigOptionsArgs> ConfigOptionsLicenseChanged;
        event EventHandler<ConfigOptionsArgs> ConfigOptionsDatabaseChanged;
        event EventHandler<ConfigOptionsArgs> ConfigOptionsEmailChanged;
        /// <summary>
        /// Unlike the other six events, this one carries plain EventArgs rather than
        /// ConfigOptionsArgs.
        /// </summary>
        event EventHandler<EventArgs> ConfigOptionsAddressBookChanged;
    }
}
