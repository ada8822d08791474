using System;

namespace Zalvitec.ixleVan.Database.Installer
{
    /// <summary>The database exists but the application's credentials cannot open it.</summary>
    public class ApplicationCredentialsInvalidException : Exception
    {
        public ApplicationCredentialsInvalidException(string message)
            : base(message)
        {
        }
    }
}
