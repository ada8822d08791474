/*
 * Carries one flag per missing connection detail, so a single throw can report several gaps at
 * once.
 */
using System;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public class InformationIncompleteException : Exception
    {
        public bool ServerMissing { get; set; }
        public bool UsernameMissing { get; set; }
        public bool PasswordMissing { get; set; }
        public bool DatabaseMissing { get; set; }
    }
}
