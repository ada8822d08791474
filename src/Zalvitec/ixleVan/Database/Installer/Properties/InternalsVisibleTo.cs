using System.Runtime.CompilerServices;

// The installer's start (build/DatabaseInstaller) sets DatabaseInstallWizardForm.ExeNameToVersionCheck, which is internal.
[assembly: InternalsVisibleTo("DatabaseInstaller")]
