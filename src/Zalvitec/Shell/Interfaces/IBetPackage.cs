namespace Zalvitec.Shell.Interfaces
{
    /// <summary>
    /// Discribes a command that needs to select the correct Common_*.out BET based on the DAL hostId or target
    /// </summary>
    public interface IBetPackage
    {
        /// <summary>
        /// Only a getter is exposed, so implementers decide the path themselves.
        /// </summary>
        string BetPath { get;  }
    }
}
