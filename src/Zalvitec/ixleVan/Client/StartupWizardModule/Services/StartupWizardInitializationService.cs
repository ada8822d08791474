/*
 * Holds one flag, ShowWelcomeScreen, shared through the service container by the wizard module and
 * its shell.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Services
{
    public class StartupWizardInitializationService : IStartupWizardInitializationService
    {
        /// <summary>
        /// DefaultValue only informs designers and serializers; the auto-property itself still
        /// starts as false.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowWelcomeScreen { get; set; }
    }
}
