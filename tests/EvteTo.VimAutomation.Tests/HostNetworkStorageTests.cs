using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Jobs 18-21: host networking and storage against the in-process Vim stand-in.</summary>
    public class HostNetworkStorageTests
    {
        private static ModuleHost TwoHosts(string server)
        {
            var host = new ModuleHost();
            host.Run($"Connect-VIServer {server} -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("Add-VMHost esx-a -Location $dc -User root -Password x -Force | Out-Null; Add-VMHost esx-b -Location $dc -User root -Password x -Force | Out-Null");
            host.Run("$a = Get-VMHost esx-a; $b = Get-VMHost esx-b");
            return host;
        }

        private static string[] Strings(ModuleHost host, string script) => host.Run(script).Select(o => o.ToString()).ToArray();

        [Fact]
        public void SwitchesPortGroupsAndTeamingPoliciesAreMadeChangedAndRemoved()
        {
            using var host = TwoHosts("vc-hns-1");
            host.Run("New-VirtualSwitch -VMHost $a -Name vSwitch1 -Nic vmnic1 -NumPorts 32 | Out-Null; New-VirtualSwitch -VMHost $b -Name vSwitch1 | Out-Null");
            host.Run("Get-VirtualSwitch -Name vSwitch1 | Set-VirtualSwitch -Mtu 9000 -Confirm:$false | Out-Null");
            Assert.Equal(new[] { "9000", "9000" }, Strings(host, "Get-VirtualSwitch -Name vSwitch1 | ForEach-Object Mtu"));
            Assert.Equal(new[] { "vmnic1" }, Strings(host, "(Get-VirtualSwitch -VMHost $a -Name vSwitch1).Nic"));

            host.Run("Get-VirtualSwitch -Name vSwitch1 | ForEach-Object { New-VirtualPortGroup -VirtualSwitch $_ -Name PG1 -VLanId 10 } | Out-Null");
            host.Run("Get-VirtualPortGroup -VMHost $a -Name PG1 | Set-VirtualPortGroup -Name PG2 -VLanId 20 | Out-Null");
            Assert.Equal(new[] { "PG2:20" }, Strings(host, "Get-VirtualPortGroup -VirtualSwitch (Get-VirtualSwitch -VMHost $a -Name vSwitch1) | ForEach-Object { \"$($_.Name):$($_.VLanId)\" }"));

            host.Run("Get-VirtualSwitch -VMHost $a -Name vSwitch0 | Get-NicTeamingPolicy | Set-NicTeamingPolicy -LoadBalancingPolicy LoadBalanceIP -MakeNicStandby vmnic1 | Out-Null");
            Assert.Equal("LoadBalanceIP vmnic0 vmnic1", host.Run("$p = Get-VirtualSwitch -VMHost $a -Name vSwitch0 | Get-NicTeamingPolicy; \"$($p.LoadBalancingPolicy) $($p.ActiveNic) $($p.StandbyNic)\"").Single().ToString());
            // A port group inherits its switch's policy until it sets its own.
            Assert.Equal("LoadBalanceIP True", host.Run("$p = Get-VirtualPortGroup -VMHost $a -Name 'VM Network' | Get-NicTeamingPolicy; \"$($p.LoadBalancingPolicy) $($p.IsLoadBalancingInherited)\"").Single().ToString());
            host.Run("Get-VirtualPortGroup -VMHost $a -Name 'VM Network' | Get-NicTeamingPolicy | Set-NicTeamingPolicy -LoadBalancingPolicy LoadBalanceSrcMac | Out-Null");
            Assert.Equal("LoadBalanceSrcMac False", host.Run("$p = Get-VirtualPortGroup -VMHost $a -Name 'VM Network' | Get-NicTeamingPolicy; \"$($p.LoadBalancingPolicy) $($p.IsLoadBalancingInherited)\"").Single().ToString());

            host.Run("Get-VirtualPortGroup -VMHost $b -Name PG1 | Remove-VirtualPortGroup -Confirm:$false; Get-VirtualSwitch -VMHost $b -Name vSwitch1 | Remove-VirtualSwitch -Confirm:$false");
            Assert.Equal(new[] { "vSwitch0" }, Strings(host, "Get-VirtualSwitch -VMHost $b | ForEach-Object Name"));
            Assert.DoesNotContain("PG1", Strings(host, "Get-VirtualPortGroup | ForEach-Object Name"));

            host.Run("New-VirtualSwitch -VMHost $a -Name vSwitch1", out var exists);
            Assert.Contains("vSwitch1 already exists", exists.Single().ToString());
            host.Run("Get-VirtualPortGroup -Name nosuch", out var notFound);
            Assert.Contains("VirtualPortGroup with Name 'nosuch' was not found", notFound.Single().ToString());
        }
    }
}
