/*
 * Describes one record that ties a feature name to a host, with an integer key and the CPUs used
 * held as a byte array.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Licensing
{
    public interface ILicenseFeatureHost
    {
        int LicenseFeatureHostId { get; set; }
        string FeatureName { get; set; }
        string Host { get; set; }
        byte[] CpusUsed { get; set; }

    }
}
