using System;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Interfaces
{
    /// <summary>
    /// Interface for the Repl Type Selection Wizard View. In this view we are ensuring
    /// that there is only one option being selected and we are sequencing the user to
    /// advanced or express.
    /// </summary>
    public interface IReplTypeSelectView
    {
        /// <summary>
        /// Disables all of the controls on the screen.
        /// </summary>
        void DisableControls();

        /// <summary>
        /// Enables all of the controls that were disabled on the screen.
        /// </summary>
        void EnableControls();
    }
}
