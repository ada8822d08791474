namespace Zalvitec.ixleVan.Client.RepositoryModule.Constants
{
    public class CommandNames
    {
        public const string VIEW_REPOSITORY = "local://ViewRepository";
        public const string MANAGE_REPOSITORY = "local://ManageRepositoryCommand";
        public const string REMOVE_SAVEPOINT = "local://RemoveSavePoint";
        public const string RESTORE_COMMAND = "RestoreCommand";
    }
}
