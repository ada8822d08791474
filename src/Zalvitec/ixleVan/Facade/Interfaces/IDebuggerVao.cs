/*
 * Single void, parameterless TestConnection; failure can only surface as an exception.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces
{
	public interface IDebuggerVao
	{
		void TestConnection();
	}
}
