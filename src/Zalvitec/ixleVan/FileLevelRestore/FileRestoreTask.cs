/*
 * Task-framework task labelled with the localized file-restore string, which makes the base
 * Aborted call public.
 */
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.FileLevelRestore
{
	public class FileRestoreTask : Task
	{
		public FileRestoreTask(IProgressable parent)
			: base(parent, ixleVanCommonStrings.FileRestore)
		{
		}

		public new void Aborted()
		{
			base.Aborted();
		}
	}
}
