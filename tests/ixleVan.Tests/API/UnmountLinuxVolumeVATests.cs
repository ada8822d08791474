using Xunit;

namespace ixleVan.Tests.API
{
    /// <summary>
    /// Dismount-LinuxVolume as a user types it in the PowerShell console (stubs/System.Management.Automation).
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class UnmountLinuxVolumeVATests
    {
        /// <summary>
        /// With no vAPI service running the unmount fails: the cmdlet shows its error and does not say the volume was unmounted.
        /// </summary>
        [Fact]
        public void Dismount_VApiServiceNotRunning_ShowsTheErrorOnly()
        {
            string output = ConsoleTests.Session("Dismount-LinuxVolume");

            Assert.Contains("Dismount-LinuxVolume : ", output);
            Assert.DoesNotContain("Volume unmounted.", output);
        }
    }
}
