/*
 * Creates a Windows event log for the service at install time and removes it at uninstall. The
 * installer framework finds the class through RunInstaller(true) and calls Install or Uninstall.
 * Both use one name, built in the constructor from a localized short name, which serves as both
 * the event source and the log name. Install creates the source only when it is missing, then sets
 * the log to overwrite old entries as needed.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Service.Installers
{
    [RunInstaller(true)]
    public class EventLogInstaller : Installer
    {
        private readonly string _eventLogName;

        public EventLogInstaller()
        {
            InitializeComponent();
            // For example, a short name of X gives "X Service", and that same string becomes both
            // the source and the custom log name.
            _eventLogName = string.Format("{0} Service", ixleVanCommonStrings.ixleVanShortName);
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            if (!EventLog.SourceExists(_eventLogName))
                EventLog.CreateEventSource(_eventLogName, _eventLogName);

            // Checked again, so the overflow policy is set whenever the source exists, including
            // when it existed before this install.
            if (EventLog.SourceExists(_eventLogName))
            {
                // Let's create the MaximumKilobytes in OverwriteAsNeeded mode, so we don't fill up the disk.
                using (EventLog el = new EventLog(_eventLogName))
                {
                    el.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 1);
                }
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            if (EventLog.SourceExists(_eventLogName))
            {
                // Deletes the whole log, not just the source, so any events written there are gone
                // after uninstall.
                EventLog.Delete(_eventLogName);
            }
        }

        #region Properties
        private IContainer components = null;
        #endregion

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Methods

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
