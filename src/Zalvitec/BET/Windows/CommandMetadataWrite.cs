 using Zalvitec.Common;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.Windows
{
	public class CommandMetadataWrite : CommandMetadata
	{
		public CommandMetadataWrite(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, GlobalRepository_Write, BlackBoxedRepository_Write, ExplicitRepository_Write)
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
