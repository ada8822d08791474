 /*
  * Deletes metadata through metadata.exe and treats any output that does not start with "OK" as a
  * failure, thrown as MetadataWriteCommandException.
  */
 using Zalvitec.Common;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.Windows
{
	public class CommandMetadataDelete : CommandMetadata
	{
		/// <summary>
		/// Blackboxed repositories have no delete letter, so that case sends the write letter.
		/// </summary>
		public CommandMetadataDelete(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, GlobalRepository_Delete, BlackBoxedRepository_Write, ExplicitRepository_Delete)
		{
		}

		public override object Parse(string output)
		{
			if(!output.StartsWith("OK"))
			{
				throw new MetadataWriteCommandException(output);
			}
			return output;
		}

	}
}
