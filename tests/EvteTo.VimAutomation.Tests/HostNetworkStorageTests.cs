/*
 * Tests for host switches, port groups, NIC teaming, VMkernel adapters, DNS and routes, iSCSI
 * adapters and targets, LUN paths, disks and partitions. Each test starts from TwoHosts, which
 * connects to a server, creates datacenter DC1 with hosts esx-a and esx-b, and leaves them in $a
 * and $b. Later Run calls on the same ModuleHost share that session, so variables set in one
 * script are used in the next. Every test connects to its own server name. Assertions read object
 * properties through interpolated strings, or read the error records gathered by the Run overload
 * with an out argument.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Host networking and storage against the in-process Vim stand-in.</summary>
    public class HostNetworkStorageTests
    {
        /// <summary>
        /// Returns a ModuleHost the caller owns and disposes (every test uses it in a using
        /// declaration); the $a and $b it sets stay defined for the rest of the session.
        /// </summary>
        private static ModuleHost TwoHosts(string server)
        {
            var host = new ModuleHost();
            host.Run($"Connect-VIServer {server} -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("Add-VMHost esx-a -Location $dc -User root -Password x -Force | Out-Null; Add-VMHost esx-b -Location $dc -User root -Password x -Force | Out-Null");
            host.Run("$a = Get-VMHost esx-a; $b = Get-VMHost esx-b");
            return host;
        }

        /// <summary>
        /// Runs one script and returns each output object's ToString result in output order.
        /// </summary>
        private static string[] Strings(ModuleHost host, string script) => host.Run(script).Select(o => o.ToString()).ToArray();

        [Fact]
        public void SwitchesPortGroupsAndTeamingPoliciesAreMadeChangedAndRemoved()
        {
            using var host = TwoHosts("vc-hns-1");
            // The switch on $a is given vmnic1 and 32 ports; the one on $b gets neither, yet both
            // share the name used by the next lines.
            host.Run("New-VirtualSwitch -VMHost $a -Name vSwitch1 -Nic vmnic1 -NumPorts 32 | Out-Null; New-VirtualSwitch -VMHost $b -Name vSwitch1 | Out-Null");
            // With no host given, the name matches the vSwitch1 of both hosts, so both get MTU
            // 9000, as the next assertion's two values show.
            host.Run("Get-VirtualSwitch -Name vSwitch1 | Set-VirtualSwitch -Mtu 9000 -Confirm:$false | Out-Null");
            Assert.Equal(new[] { "9000", "9000" }, Strings(host, "Get-VirtualSwitch -Name vSwitch1 | ForEach-Object Mtu"));
            Assert.Equal(new[] { "vmnic1" }, Strings(host, "(Get-VirtualSwitch -VMHost $a -Name vSwitch1).Nic"));
            // A switch change refused for an unknown NIC changes nothing.
            Assert.Equal(new[] { "vmnic1" }, host.Run("Get-VirtualSwitch -VMHost $a -Name vSwitch1 | Set-VirtualSwitch -Nic vmnic9 -Confirm:$false; (Get-VirtualSwitch -VMHost $a -Name vSwitch1 | Get-NicTeamingPolicy).ActiveNic", out var badNic).Select(o => o.ToString()).ToArray());
            Assert.Contains("vmnic9 was not found", badNic.Single().ToString());

            // ForEach-Object makes PG1 with VLAN 10 on each host's vSwitch1.
            host.Run("Get-VirtualSwitch -Name vSwitch1 | ForEach-Object { New-VirtualPortGroup -VirtualSwitch $_ -Name PG1 -VLanId 10 } | Out-Null");
            // Rename and VLAN change in one call, on $a only; $b keeps PG1, which is removed
            // further down.
            host.Run("Get-VirtualPortGroup -VMHost $a -Name PG1 | Set-VirtualPortGroup -Name PG2 -VLanId 20 | Out-Null");
            Assert.Equal(new[] { "PG2:20" }, Strings(host, "Get-VirtualPortGroup -VirtualSwitch (Get-VirtualSwitch -VMHost $a -Name vSwitch1) | ForEach-Object { \"$($_.Name):$($_.VLanId)\" }"));

            // vSwitch0 starts with vmnic0 and vmnic1 active; making vmnic1 standby leaves vmnic0
            // as the only active NIC, which gives "LoadBalanceIP vmnic0 vmnic1".
            host.Run("Get-VirtualSwitch -VMHost $a -Name vSwitch0 | Get-NicTeamingPolicy | Set-NicTeamingPolicy -LoadBalancingPolicy LoadBalanceIP -MakeNicStandby vmnic1 | Out-Null");
            Assert.Equal("LoadBalanceIP vmnic0 vmnic1", host.Run("$p = Get-VirtualSwitch -VMHost $a -Name vSwitch0 | Get-NicTeamingPolicy; \"$($p.LoadBalancingPolicy) $($p.ActiveNic) $($p.StandbyNic)\"").Single().ToString());
            // A port group inherits its switch's policy until it sets its own.
            Assert.Equal("LoadBalanceIP True", host.Run("$p = Get-VirtualPortGroup -VMHost $a -Name 'VM Network' | Get-NicTeamingPolicy; \"$($p.LoadBalancingPolicy) $($p.IsLoadBalancingInherited)\"").Single().ToString());
            host.Run("Get-VirtualPortGroup -VMHost $a -Name 'VM Network' | Get-NicTeamingPolicy | Set-NicTeamingPolicy -LoadBalancingPolicy LoadBalanceSrcMac | Out-Null");
            Assert.Equal("LoadBalanceSrcMac False", host.Run("$p = Get-VirtualPortGroup -VMHost $a -Name 'VM Network' | Get-NicTeamingPolicy; \"$($p.LoadBalancingPolicy) $($p.IsLoadBalancingInherited)\"").Single().ToString());
            // A port group's own order starts from the one it inherited: the NICs not named keep their places.
            Assert.Equal("vmnic0 |  | vmnic1", host.Run("$p = Get-VirtualPortGroup -VMHost $a -Name 'VM Network' | Get-NicTeamingPolicy | Set-NicTeamingPolicy -MakeNicUnused vmnic1; \"$($p.ActiveNic) | $($p.StandbyNic) | $($p.UnusedNic)\"").Single().ToString());

            // A VM's port groups and switches are those its network adapters connect to.
            host.Run("New-VM -VMHost $a -Name vm1 -NetworkName PG2 -DiskMB 10 | Out-Null");
            // vm1's only adapter is on PG2, which is renamed from PG1 on $a's vSwitch1, so each
            // lookup returns one name.
            Assert.Equal("PG2 vSwitch1", host.Run("\"$((Get-VirtualPortGroup -VM vm1).Name) $((Get-VirtualSwitch -VM vm1).Name)\"").Single().ToString());

            // The port group is removed before its switch; $a's copies stay.
            host.Run("Get-VirtualPortGroup -VMHost $b -Name PG1 | Remove-VirtualPortGroup -Confirm:$false; Get-VirtualSwitch -VMHost $b -Name vSwitch1 | Remove-VirtualSwitch -Confirm:$false");
            Assert.Equal(new[] { "vSwitch0" }, Strings(host, "Get-VirtualSwitch -VMHost $b | ForEach-Object Name"));
            // No PG1 is left anywhere: $a's was renamed to PG2 and $b's was just removed.
            Assert.DoesNotContain("PG1", Strings(host, "Get-VirtualPortGroup | ForEach-Object Name"));

            // A switch name already used on the same host is refused.
            host.Run("New-VirtualSwitch -VMHost $a -Name vSwitch1", out var exists);
            Assert.Contains("vSwitch1 already exists", exists.Single().ToString());
            // The VLAN ID is checked when the port group is made; the error quotes the value.
            host.Run("New-VirtualPortGroup -VirtualSwitch (Get-VirtualSwitch -VMHost $a -Name vSwitch1) -Name PG9 -VLanId 5000", out var badVlan);
            Assert.Contains("The VLAN ID 5000 is not valid", badVlan.Single().ToString());
            // A name that matches nothing writes a not-found error naming the parameter and value.
            host.Run("Get-VirtualPortGroup -Name nosuch", out var notFound);
            Assert.Contains("VirtualPortGroup with Name 'nosuch' was not found", notFound.Single().ToString());
            // Renaming into a name taken on the same host fails, and the list below shows the
            // three port groups unchanged.
            host.Run("Get-VirtualPortGroup -VMHost $a -Name PG2 | Set-VirtualPortGroup -Name 'VM Network'", out var taken);
            Assert.Contains("VM Network already exists", taken.Single().ToString());
            Assert.Equal(new[] { "Management Network", "PG2", "VM Network" }, Strings(host, "Get-VirtualPortGroup -VMHost $a | ForEach-Object Name | Sort-Object"));

            // With a second server connected, a NIC name is looked up on its host's server alone.
            host.Run("Connect-VIServer esx-hns-1 -User root -Password p | Out-Null; $e = Get-VMHost -Server esx-hns-1; New-VirtualSwitch -VMHost $a -Name vSwitch2 -Nic vmnic1 | Out-Null; New-VirtualSwitch -VMHost $e -Name vSwitch2 -Nic vmnic1 | Out-Null");
            // Both hosts get vmnic1 because each NIC name is resolved on its own host's server,
            // not on the first connection.
            Assert.Equal(new[] { "vmnic1", "vmnic1" }, Strings(host, "Get-VirtualSwitch -VMHost $a, $e -Name vSwitch2 | ForEach-Object Nic"));
            // The teaming change on the directly connected host takes effect there and returns its
            // policy.
            Assert.Equal(new[] { "vmnic1" }, Strings(host, "Get-VirtualSwitch -VMHost $e -Name vSwitch2 | Get-NicTeamingPolicy | Set-NicTeamingPolicy -MakeNicStandby vmnic1 | ForEach-Object StandbyNic"));
            // The same-named NICs of several hosts, each for its own switch, are given for one role only.
            Assert.Equal(new[] { "vmnic1", "vmnic1" }, Strings(host, "Get-VirtualSwitch -VMHost $a, $e -Name vSwitch2 | Get-NicTeamingPolicy | Set-NicTeamingPolicy -MakeNicActive (Get-VMHostNetworkAdapter -VMHost $a, $e -Name vmnic1) | ForEach-Object ActiveNic"));
            // With no host given, the switches and port groups of both servers' hosts.
            Assert.Equal(new[] { "esx-a", "esx-b", "esx-hns-1" }, Strings(host, "Get-VirtualSwitch -Name vSwitch0 | ForEach-Object { $_.VMHost.Name } | Sort-Object"));
            Assert.Equal(new[] { "esx-a", "esx-b", "esx-hns-1" }, Strings(host, "Get-VirtualPortGroup -Name 'VM Network' | ForEach-Object { $_.VirtualSwitch.VMHost.Name } | Sort-Object"));
            // A switch name beside hosts of both servers is looked up on each server beside its own host.
            Assert.Equal(new[] { "Management Network", "Management Network", "PG2", "VM Network", "VM Network" }, host.Run("Get-VirtualPortGroup -VMHost $a, $e -VirtualSwitch vSwitch0 | ForEach-Object Name | Sort-Object", out var bothServers).Select(o => o.ToString()).ToArray());
            // No errors are written, so each server resolved vSwitch0 for its own host.
            Assert.Empty(bothServers);
            // With no host given, a switch name is looked up on every server, and a direct host's server gives its host.
            Assert.Equal(new[] { "Management Network", "Management Network", "Management Network", "VM Network", "VM Network", "VM Network" }, host.Run("Get-VirtualPortGroup -VirtualSwitch vSwitch0 | ForEach-Object Name | Sort-Object", out var noHost).Select(o => o.ToString()).ToArray());
            // Each of the three hosts gives its Management Network and VM Network, with no errors.
            Assert.Empty(noHost);
            // With no -VMHost, -Server of a directly connected host puts the new switch on that
            // host.
            Assert.Equal(new[] { "esx-hns-1 vmnic0" }, Strings(host, "New-VirtualSwitch -Name vSwitch3 -Nic vmnic0 -Server esx-hns-1 | ForEach-Object { \"$($_.VMHost.Name) $($_.Nic)\" }"));
        }

        [Fact]
        public void HostNicsDnsGatewayAndRoutesAreMadeChangedAndRemoved()
        {
            using var host = TwoHosts("vc-hns-2");
            // The new VMkernel adapter gets the next free name, vmk1, as the lookups below show;
            // it is static and has vMotion turned on.
            host.Run("New-VMHostNetworkAdapter -VMHost $a -PortGroup VMotion -VirtualSwitch (Get-VirtualSwitch -VMHost $a -Name vSwitch0) -IP 10.0.0.5 -SubnetMask 255.255.255.0 -VMotionEnabled $true | Out-Null");
            host.Run("New-VMHostNetworkAdapter -VMHost $b -PortGroup VMK2 -VirtualSwitch (Get-VirtualSwitch -VMHost $b -Name vSwitch0) | Out-Null");
            Assert.Equal(new[] { "10.0.0.5 True" }, Strings(host, "Get-VMHostNetworkAdapter -VMHost $a -Name vmk1 | ForEach-Object { \"$($_.IP) $($_.VMotionEnabled)\" }"));
            host.Run("Get-VMHostNetworkAdapter -VMHost $a -Name vmk1 | Set-VMHostNetworkAdapter -IP 10.0.1.6 -SubnetMask 255.255.0.0 -Mtu 9000 -Confirm:$false | Out-Null");
            host.Run("Get-VMHostNetworkAdapter -VMHost $a -Physical -Name vmnic1 | Set-VMHostNetworkAdapter -BitRatePerSecMb 100 -Duplex Half -Confirm:$false | Out-Null");
            // A Set call that changes nothing is an error rather than a silent success.
            host.Run("Get-VMHostNetworkAdapter -VMHost $a -Physical -Name vmnic1 | Set-VMHostNetworkAdapter -Confirm:$false", out var nothingToSet);
            Assert.Contains("Specify at least one parameter to change", nothingToSet.Single().ToString());
            Assert.Equal(new[] { "10.0.1.6 9000" }, Strings(host, "Get-VMHostNetworkAdapter -VMHost $a -Name vmk1 | ForEach-Object { \"$($_.IP) $($_.Mtu)\" }"));
            // Setting Duplex to Half reads back as FullDuplex False, with the speed given in Mb.
            Assert.Equal(new[] { "100 False" }, Strings(host, "Get-VMHostNetworkAdapter -VMHost $a -Name vmnic1 | ForEach-Object { \"$($_.BitRatePerSec) $($_.FullDuplex)\" }"));
            // Four VMkernel adapters (vmk0 and vmk1 on each host) all have different MAC
            // addresses.
            Assert.Equal(4, Strings(host, "Get-VMHostNetworkAdapter -VMKernel | ForEach-Object Mac").Distinct().Count());
            host.Run("Get-VMHostNetworkAdapter -VMHost $b -Name vmk1 | Remove-VMHostNetworkAdapter -Confirm:$false");
            Assert.Equal(new[] { "vmk0" }, Strings(host, "Get-VMHostNetworkAdapter -VMHost $b -VMKernel | ForEach-Object Name"));

            // Defaults before any change: DNS taken from DHCP through vmk0, and IPv6 off.
            Assert.Equal("True vmk0 False", host.Run("$n = Get-VMHostNetwork -VMHost $a; \"$($n.DnsFromDhcp) $($n.DnsDhcpDevice) $($n.IPv6Enabled)\"").Single().ToString());
            host.Run("Get-VMHost | Get-VMHostNetwork | Set-VMHostNetwork -DnsAddress 10.0.0.1,10.0.0.2 -DomainName lab.local -VMKernelGateway 10.0.0.254 -DnsFromDhcp $false | Out-Null");
            // Only the host name of $b changes; the domain, DNS and gateway set for both hosts
            // stay.
            host.Run("Get-VMHostNetwork -VMHost $b | Set-VMHostNetwork -HostName esxb2 | Out-Null");
            Assert.Equal(new[] { "esx-a.lab.local 10.0.0.1 10.0.0.2 10.0.0.254", "esxb2.lab.local 10.0.0.1 10.0.0.2 10.0.0.254" },
                Strings(host, "Get-VMHost | Get-VMHostNetwork | ForEach-Object { \"$($_.HostName).$($_.DomainName) $($_.DnsAddress) $($_.VMKernelGateway)\" }"));

            host.Run("New-VMHostRoute -VMHost $a -Destination 192.168.10.0 -PrefixLength 24 -Gateway 10.0.0.254 -Confirm:$false | Out-Null; New-VMHostRoute -VMHost $b -Destination 192.168.20.0 -PrefixLength 24 -Gateway 10.0.0.254 -Confirm:$false | Out-Null");
            host.Run("Get-VMHostRoute -VMHost $a | Where-Object Destination -eq '192.168.10.0' | Set-VMHostRoute -Gateway 10.0.1.253 -Confirm:$false | Out-Null");
            host.Run("Get-VMHostRoute -VMHost $b | Where-Object Destination -eq '192.168.20.0' | Remove-VMHostRoute -Confirm:$false");
            // Besides the static routes, a host routes by its default gateway and to the networks of its static addresses.
            Assert.Equal(new[] { "0.0.0.0/0 10.0.0.254", "10.0.0.0/16 0.0.0.0", "192.168.10.0/24 10.0.1.253", "0.0.0.0/0 10.0.0.254" },
                Strings(host, "Get-VMHost | Get-VMHostRoute | ForEach-Object { \"$($_.Destination)/$($_.PrefixLength) $($_.Gateway)\" }"));

            // A route is a duplicate when its destination and prefix length match, whatever the
            // gateway.
            host.Run("New-VMHostRoute -VMHost $a -Destination 192.168.10.0 -PrefixLength 24 -Gateway 10.0.0.254 -Confirm:$false", out var exists);
            Assert.Contains("The route to 192.168.10.0/24 already exists", exists.Single().ToString());
            host.Run("Get-VMHostNetworkAdapter -VMHost $a -Name nosuch", out var notFound);
            Assert.Contains("VMHostNetworkAdapter with Name 'nosuch' was not found", notFound.Single().ToString());
            // Asking for DHCP DNS and giving a fixed DNS address in one call is refused.
            host.Run("Get-VMHostNetwork -VMHost $a | Set-VMHostNetwork -DnsFromDhcp $true -DnsAddress 10.0.0.9", out var conflict);
            Assert.Contains("The DHCP parameters conflict", conflict.Single().ToString());
        }

        [Fact]
        public void HbasIScsiTargetsLunsPathsAndStorageAreChanged()
        {
            using var host = TwoHosts("vc-hns-3");
            // Applied to the iSCSI adapter of both hosts; the next line shows the name and CHAP
            // type read back.
            host.Run("Get-VMHost | Get-VMHostHba -Type IScsi | Set-VMHostHba -IScsiName iqn.2000-01.lab:x -ChapType Required -ChapName u -ChapPassword p | Out-Null");
            Assert.Equal(new[] { "iqn.2000-01.lab:x Chap:Required", "iqn.2000-01.lab:x Chap:Required" }, Strings(host, "Get-VMHost | Get-VMHostHba -Type IScsi | ForEach-Object { \"$($_.IScsiName) $($_.AuthenticationProperties)\" }"));
            // The adapter reports two LUN UIDs, one for each of the host's disks.
            Assert.Equal(2, host.Run("(Get-VMHostHba -VMHost $a -Device vmhba1).ScsiLunUids").Count);
            // Only the LUN behind the local datastore is returned for that datastore.
            Assert.Equal(new[] { "mpx.vmhba1:C0:T0:L0" }, Strings(host, "Get-ScsiLun -Datastore (Get-Datastore -VMHost $a) | ForEach-Object CanonicalName"));

            host.Run("Get-VMHost | Get-VMHostStorage | Set-VMHostStorage -SoftwareIScsiEnabled $false | Out-Null");
            // With software iSCSI disabled, the adapter's status reads offline; the rescan
            // switches are accepted along the way.
            Assert.Equal(new[] { "False offline", "False offline" }, Strings(host, "Get-VMHost | ForEach-Object { \"$((Get-VMHostStorage -VMHost $_ -RescanAllHba -RescanVmfs).SoftwareIScsiEnabled) $((Get-VMHostHba -VMHost $_ -Type IScsi).Status)\" }"));

            host.Run("New-IScsiHbaTarget -IScsiHba (Get-VMHostHba -VMHost $a -Type IScsi) -Address 10.0.0.50 -Type Send -Confirm:$false | Out-Null");
            host.Run("New-IScsiHbaTarget -IScsiHba (Get-VMHostHba -VMHost $b -Type IScsi) -Address 10.0.0.51 -Port 3261 -Type Static -IScsiName iqn.x:t1 -Confirm:$false | Out-Null");
            host.Run("Get-IScsiHbaTarget -Address 10.0.0.50:3260 | Set-IScsiHbaTarget -ChapType Preferred -ChapName cu -ChapPassword cp | Out-Null");
            host.Run("Get-IScsiHbaTarget -Address 10.0.0.51:3261 | Remove-IScsiHbaTarget -Confirm:$false");
            Assert.Equal(new[] { "10.0.0.50:3260 Send Chap:Preferred" }, Strings(host, "Get-IScsiHbaTarget | ForEach-Object { \"$($_.Name) $($_.Type) $($_.AuthenticationProperties)\" }"));
            // A target inheriting CHAP (a new one does) shows the adapter's.
            host.Run("Get-IScsiHbaTarget -Address 10.0.0.50:3260 | Set-IScsiHbaTarget -InheritChap:$true | Out-Null; New-IScsiHbaTarget -IScsiHba (Get-VMHostHba -VMHost $b -Type IScsi) -Address 10.0.0.52 -Type Send -Confirm:$false | Out-Null");
            // Both targets show the adapter's CHAP type Required and name u; the one on $b was
            // created with no CHAP settings.
            Assert.Equal(new[] { "10.0.0.50:3260 Required u True", "10.0.0.52:3260 Required u True" }, Strings(host, "Get-IScsiHbaTarget | Sort-Object Name | ForEach-Object { $p = $_.AuthenticationProperties; \"$($_.Name) $($p.ChapType) $($p.ChapName) $($p.ChapInherited)\" }"));

            host.Run("Get-VMHost | Get-ScsiLun -CanonicalName mpx.vmhba1:C0:T0:L0 | Set-ScsiLun -MultipathPolicy RoundRobin | Out-Null");
            // Under round robin the single path is not marked preferred.
            Assert.Equal(new[] { "RoundRobin False", "RoundRobin False" }, Strings(host, "Get-VMHost | Get-ScsiLun -CanonicalName mpx.vmhba1:C0:T0:L0 | ForEach-Object { \"$($_.MultipathPolicy) $((Get-ScsiLunPath -ScsiLun $_).Preferred)\" }"));
            // Both switching thresholds are accepted because the LUN now uses round robin, and
            // Set-ScsiLun returns the changed objects.
            Assert.Equal(new[] { "5 100", "5 100" }, Strings(host, "Get-VMHost | Get-ScsiLun -CanonicalName mpx.vmhba1:C0:T0:L0 | Set-ScsiLun -CommandsToSwitchPath 5 -BlocksToSwitchPath 100 | ForEach-Object { \"$($_.CommandsToSwitchPath) $($_.BlocksToSwitchPath)\" }"));
            // T1:L0 was never switched to round robin, so the thresholds are refused.
            host.Run("Get-ScsiLun -VMHost $a -CanonicalName mpx.vmhba1:C0:T1:L0 | Set-ScsiLun -CommandsToSwitchPath 5", out var notRoundRobin);
            Assert.Equal("The device mpx.vmhba1:C0:T1:L0 does not use the round robin path selection policy.", notRoundRobin.Single().ToString());
            host.Run("Get-ScsiLun -VMHost $a -CanonicalName mpx.vmhba1:C0:T0:L0 | Get-ScsiLunPath | Set-ScsiLunPath -Preferred | Out-Null");
            // Making $a's path preferred changes that LUN's policy to Fixed; $b's LUN keeps
            // RoundRobin, and $a's line comes first.
            Assert.Equal(new[] { "Fixed Active True", "RoundRobin Active False" }, Strings(host, "Get-VMHost | Get-ScsiLun -CanonicalName mpx.vmhba1:C0:T0:L0 | ForEach-Object { $p = Get-ScsiLunPath -ScsiLun $_; \"$($_.MultipathPolicy) $($p.State) $($p.Preferred)\" }"));

            // Deactivating the only active path of a LUN is refused.
            host.Run("Get-ScsiLun -VMHost $a -CanonicalName mpx.vmhba1:C0:T0:L0 | Get-ScsiLunPath | Set-ScsiLunPath -Active $false", out var lastPath);
            Assert.Contains("No other active path to the LUN exists", lastPath.Single().ToString());
            // The duplicate is found by its full address, with the default port 3260 filled in.
            host.Run("New-IScsiHbaTarget -IScsiHba (Get-VMHostHba -VMHost $a -Type IScsi) -Address 10.0.0.50 -Type Send -Confirm:$false", out var exists);
            Assert.Contains("'10.0.0.50:3260' already exists", exists.Single().ToString());
        }

        [Fact]
        public void DisksAndPartitionsAreListedAndFormatted()
        {
            using var host = TwoHosts("vc-hns-4");
            // Each stand-in host has the disk of its local datastore and a spare disk with one partition of another file system.
            Assert.Equal(new[] { "T0:L0 Vmfs", "T1:L0 LinuxNative", "T0:L0 Vmfs", "T1:L0 LinuxNative" },
                Strings(host, "Get-VMHost | Get-VMHostDisk | Get-VMHostDiskPartition | ForEach-Object { \"$($_.VMHostDisk.DeviceName.Substring(34)) $($_.Type)\" }"));
            // The spare disk of each host reports the same geometry: cylinders, heads, sectors.
            Assert.Equal(new[] { "2088 255 63", "2088 255 63" }, Strings(host, "Get-VMHost | Get-VMHostDisk | Where-Object DeviceName -like '*T1*' | ForEach-Object { \"$($_.Cylinders) $($_.Heads) $($_.Sectors)\" }"));

            // $i counts the partitions in pipeline order, so the two new volumes are named vol1
            // and vol2.
            host.Run("$i = 0; Get-VMHost | Get-VMHostDisk | Where-Object DeviceName -like '*T1*' | Get-VMHostDiskPartition | ForEach-Object { $i++; Format-VMHostDiskPartition -VMHostDiskPartition $_ -VolumeName \"vol$i\" -Confirm:$false } | Out-Null");
            Assert.Equal(new[] { "Vmfs", "Vmfs" }, Strings(host, "Get-VMHost | Get-VMHostDisk | Where-Object DeviceName -like '*T1*' | Get-VMHostDiskPartition | ForEach-Object Type"));
            // Each formatted spare partition becomes a 16 GB datastore named after its volume.
            Assert.Equal(new[] { "vol1 16", "vol2 16" }, Strings(host, "Get-Datastore vol* | ForEach-Object { \"$($_.Name) $($_.CapacityGB)\" }"));

            // The T0 disk already holds the local datastore, so formatting it again is refused.
            host.Run("Get-VMHostDisk -VMHost $a | Where-Object DeviceName -like '*T0*' | Get-VMHostDiskPartition | Format-VMHostDiskPartition -VolumeName x -Confirm:$false", out var inUse);
            Assert.Contains("already holds a VMFS volume", inUse.Single().ToString());
            // An unknown Id writes a not-found error naming the parameter and value.
            host.Run("Get-VMHostDiskPartition -Id nosuch", out var notFound);
            Assert.Contains("VMHostDiskPartition with Id 'nosuch' was not found", notFound.Single().ToString());
        }

        [Fact]
        public void UnsetMandatoryObjectsAreReportedAndObsoleteMembersReadInPipelines()
        {
            // The five tests connect to five different server names.
            using var host = TwoHosts("vc-hns-5");
            // A mandatory object parameter that is neither given nor found at the location stops the command.
            host.Run("Get-ScsiLun", out var missing);
            // Get-ScsiLun has no -VmHost and none can be found, so it stops with the
            // mandatory-parameter error instead of listing LUNs.
            Assert.Contains("Value cannot be found for the mandatory parameter VmHost", missing.Single().ToString());
            // An obsolete member read by a later command of the pipeline (while the cmdlet writes) still has its value.
            Assert.Equal(new[] { "2" }, Strings(host, "Get-VMHostStorage -VMHost $a | ForEach-Object { $_.ScsiLun.Count }"));
        }
    }
}
