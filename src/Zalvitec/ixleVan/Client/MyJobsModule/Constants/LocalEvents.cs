namespace Zalvitec.ixleVan.Client.MyJobsModule.Constants
{
    /// <summary>
    /// Class that is used to store module local event names.
    /// </summary>
    public class LocalEvents
    {
        public const string ChangeViewEvent = "local://ChangeView";
        public const string ErrorRaisedEvent = "local://ErrorRaised";        
    }
}
