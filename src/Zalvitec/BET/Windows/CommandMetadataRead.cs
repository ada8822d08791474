 using Zalvitec.Common;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.FileSystem;

namespace Zalvitec.BET.Windows
{
	public class CommandMetadataRead : CommandMetadata
	{
		public CommandMetadataRead(bool isRepositoryBlackboxed)
			: base(isRepositoryBlackboxed, GlobalRepository_Read, BlackBoxedRepository_Read, ExplicitRepository_Read)
		{
		}

		/// <summary>
		/// The tool writes the metadata to its standard output; an error line fails the read.
		/// </summary>
		public override object Parse(string output)
		{
			if(ErrorHandlerBase.IsFatal(output))
			{
				throw new MetadataReadCommandException(output);
			}
			return output;
		}

	}
}
