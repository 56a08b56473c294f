/*
 * Builds a datacenter with one added host and two new VMs through PowerShell commands run on a
 * ModuleHost. It then starts every VM through the pipeline and checks each name and power state
 * read back. Last, it checks that an unknown name gives exactly one not-found error.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>VMs on an added host against the in-process Vim stand-in; each test connects to a server name of its own.</summary>
    public class VimTests
    {
        [Fact]
        public void NewVMsOnAnAddedHostStartAndAreListedPoweredOn()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-start -User u -Password p | Out-Null");
            host.Run("$dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force");
            host.Run("New-VM -Name vm1 -VMHost $h | Out-Null; New-VM -Name vm2 -VMHost $h | Out-Null");

            host.Run("Get-VM | Start-VM | Out-Null");

            // Sorting by name fixes the output order, so the array comparison does not depend on
            // the order the inventory lists VMs in.
            var states = host.Run("Get-VM | Sort-Object Name | ForEach-Object { $_.Name + '=' + $_.PowerState }");
            Assert.Equal(new[] { "vm1=PoweredOn", "vm2=PoweredOn" }, states.Select(o => o.ToString()).ToArray());
            host.Run("Get-VM nosuch", out var notFound);
            Assert.Contains("VM with Name 'nosuch' was not found", notFound.Single().ToString());
        }
    }
}
