/*
 * Creates capturers for disk or save-point sources and looks up a stored capturer by key.
 */
using Zalvitec.CatalogManager.Consumable.Capture;

namespace Zalvitec.CatalogManager.Consumable
{
    public interface ICatalogCapturerFactory
    {
        ICatalogCapturer CreateCatalogCapturer(VDDKDiskMountInfo diskInfo);
        ICatalogCapturer CreateCatalogCapturer(SavePointInfo spInfo);
        ICatalogCapturer GetCatalogCapture(string targetPath);
    }
}
