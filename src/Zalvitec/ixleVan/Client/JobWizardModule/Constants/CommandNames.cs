/*
 * Groups the restore command names as string constants; the empty constructor does nothing.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Constants
{
	public class CommandNames
	{
		public CommandNames()
		{

        }

        /// <summary>
        /// Const strings are copied into calling code when it compiles.
        /// </summary>
        public const string Command_RESTORE = "RestoreCommand";
        public const string Command_RESTORE_VIRTUAL_MANIFEST = "RestoreVirtualManifestCommand";
        public const string Command_RESTORE_PHYSICAL_MANIFEST = "RestorePhysicalManifestCommand";
	}
}
