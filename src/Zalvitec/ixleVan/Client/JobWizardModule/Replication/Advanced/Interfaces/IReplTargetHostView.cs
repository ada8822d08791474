#region using

using System;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.DTO;

#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces
{
    /// <summary>
    /// Interface for the Repl Target Host View.
    /// </summary>
    public interface IReplTargetHostView
    {
        /// <summary>
        /// Current name of the replicated virtual machine.
        /// </summary>
        String TemplateName { get; }

        /// <summary>
        /// Gets the selected host ListItem
        /// </summary>
        ReplSelectTargetHostListItem SelectedHostItem { get; }

        /// <summary>
        /// Sets the value in the TEMPLATE-NAME-TEXTBOX.
        /// </summary>
        /// <param name="value">The value for the template value.</param>
        void SetPreseedValue(String value);

        /// <summary>
        /// Sets the name of the target virtual machine in the text box.
        /// </summary>
        /// <param name="name">Name of the virtual machine.</param>
        void SetTargetVmName(String name);

        /// <summary>
        /// Restores the default value of the Target VM Name in the text box.
        /// </summary>
        void SetDefaultTargetVmName();

        /// <summary>
        /// Disables all of the controls on the screen.
        /// </summary>
        void DisableControls();

        /// <summary>
        /// Enables all of the controls that were disabled on the screen.
        /// </summary>
        void EnableControls();

        /// <summary>
        /// Marks the view as invalid so the user cannot proceed.
        /// </summary>
        void InvalidSettings();

        /// <summary>
        /// Marks the view as valid so the user can continue.
        /// </summary>
        void ValidSettings();

        /// <summary>
        /// Hides controls that should not be visible in express mode.
        /// </summary>
        void HideControls();

        /// <summary>
        /// Shows controls that should not be visible in express mode.
        /// </summary>
        void ShowControls();
    }
}
