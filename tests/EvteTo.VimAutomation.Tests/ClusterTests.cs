using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Jobs 7-9: clusters, DRS rules and recommendations, resource pools against the in-process Vim stand-in.</summary>
    public class ClusterTests
    {
        [Fact]
        public void ClustersKeepTheirHaAndDrsSettingsAndAreMovedAndRemoved()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-cl-1 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("New-Cluster CL1 -Location $dc | Out-Null; New-Cluster CL2 -Location $dc -DrsEnabled -DrsAutomationLevel Manual | Out-Null; New-Folder F1 -Location (Get-Folder host) | Out-Null");
            host.Run("Add-VMHost esx1 -Location CL1 -User root -Password x -Force | Out-Null; Add-VMHost esx2 -Location CL1 -User root -Password x -Force | Out-Null");

            host.Run("Get-Cluster CL1,CL2 | Set-Cluster -HAEnabled $true -HAFailoverLevel 2 -HAIsolationResponse PowerOff -Confirm:$false | Out-Null");
            host.Run("Set-Cluster CL2 -Name CL3 -Confirm:$false | Out-Null; Move-Cluster CL3 -Destination F1 | Out-Null");

            Assert.Equal("True 2 PowerOff False", host.Run("$c = Get-Cluster CL1; \"$($c.HAEnabled) $($c.HAFailoverLevel) $($c.HAIsolationResponse) $($c.DrsEnabled)\"").Single().ToString());
            Assert.Equal("True Manual F1", host.Run("$c = Get-Cluster CL3; \"$($c.DrsEnabled) $($c.DrsAutomationLevel) $($c.ParentFolder.Name)\"").Single().ToString());
            Assert.Equal(new[] { "esx1", "esx2" }, host.Run("Get-HAPrimaryVMHost -Cluster CL1 | ForEach-Object Name").Select(o => o.ToString()).OrderBy(n => n).ToArray());
            host.Run("Remove-Cluster CL3 -Confirm:$false");
            Assert.Equal(new[] { "CL1" }, host.Run("Get-Cluster | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            host.Run("Set-Cluster CL1 -HAEnabled $false -HAFailoverLevel 1 -Confirm:$false", out var mistake);
            Assert.Contains("cannot be set when HA is being disabled", mistake.First().ToString());
            host.Run("Get-Cluster nosuch", out var notFound);
            Assert.Contains("Cluster with Name 'nosuch' was not found", notFound.First().ToString());
        }
    }
}
