/*
 * Lists compression kinds as int values, None through Zip numbered zero to four.
 */
namespace Zalvitec.Shell.Commands.Unix.Native
{
	public enum CompressionTypes
		: int
	{
		None,
		Gzip,
		Compress,
		Bzip,
		Zip
	}
}
