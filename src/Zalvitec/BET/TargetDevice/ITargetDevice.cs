namespace Zalvitec.BET.TargetDevice
{
    /// <summary>
    /// Interface created for creating indirect access to the Backup 
    /// execution invocation sequence.
    /// </summary>
    public interface ITargetDevice
    {
        /// <summary>
        /// Both credentials are SecureString, so convert them to plain text only where a command
        /// needs them.
        /// </summary>
        System.Security.SecureString UserName { set; get; }
        System.Security.SecureString Password { set; get; }

        string BuildCommandParameter ();

        //
        // This is the target string that needs to be refered to in the 
        // call to the backup utility.
        //
        string TargetDevicePath ();
        string CreateTempFolder ();

        Zalvitec.Shell.ShellEnvironmentVariables GetEnvironmentVariables();

    }
}
