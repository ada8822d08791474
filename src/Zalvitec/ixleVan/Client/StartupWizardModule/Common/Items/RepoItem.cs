/*
 * Wraps one RepositoryTypes value for display in a list. It keeps a readable name and a help text,
 * both taken from the enum value through ReadableDescriptionAttribute.
 */
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Items
{
    public class RepoItem
    {
        private string _repoDisplay;
        public const string columnRepoType = "Repository Type";
        public RepositoryTypes RepoType { get; set; }
        public string RepoHelp { get; set; }

        public RepoItem(RepositoryTypes repoType)
        {
            // Both texts come from the enum value, so a new repository type shows whatever those
            // helpers return for it.
            RepoDisplay = ReadableDescriptionAttribute.GetFriendlyName(repoType);
            RepoHelp = ReadableDescriptionAttribute.GetDescription(repoType);
            RepoType = repoType;
        }

        /// <summary>
        /// The column title is taken from columnRepoType.
        /// </summary>
        [ColumnHeader(columnRepoType, 1, 180)]
        public string RepoDisplay
        {
            get { return _repoDisplay; }
            set { _repoDisplay = value; }
        }
    }
}
