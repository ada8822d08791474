/*
 * Creates a catalog capturer from mounted disk info or from a save point, or returns one for a
 * target path.
 */
namespace Zalvitec.CatalogManager.Consumable.Capture
{
	public interface ICatalogCapturerFactory
	{
		ICatalogCapturer CreateCatalogCapturer(VDDKDiskMountInfo diskInfo);

		ICatalogCapturer CreateCatalogCapturer(SavePointInfo spInfo);

		ICatalogCapturer GetCatalogCapture(string targetPath);
	}
}
