using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Clusters, DRS rules and recommendations, resource pools against the in-process Vim stand-in.</summary>
    public class ClusterTests
    {
        [Fact]
        public void ClustersKeepTheirHaAndDrsSettingsAndAreMovedAndRemoved()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-cl-1 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            // CL1 is created with DRS off and CL2 with DRS in Manual mode; F1 is a folder under
            // the host folder and serves as the Move-Cluster destination.
            host.Run("New-Cluster CL1 -Location $dc | Out-Null; New-Cluster CL2 -Location $dc -DrsEnabled -DrsAutomationLevel Manual | Out-Null; New-Folder F1 -Location (Get-Folder host) | Out-Null");
            host.Run("Add-VMHost esx1 -Location CL1 -User root -Password x -Force | Out-Null; Add-VMHost esx2 -Location CL1 -User root -Password x -Force | Out-Null");

            // Both clusters get the same HA settings through the pipeline, so CL2 keeps them
            // through its rename to CL3 and its move into F1.
            host.Run("Get-Cluster CL1,CL2 | Set-Cluster -HAEnabled $true -HAFailoverLevel 2 -HAIsolationResponse PowerOff -VMSwapfilePolicy InHostDatastore -Confirm:$false | Out-Null");
            host.Run("Set-Cluster CL2 -Name CL3 -Confirm:$false | Out-Null; Move-Cluster CL3 -Destination F1 | Out-Null");

            // The expected string is HAEnabled, failover level, isolation response, swapfile
            // policy and DrsEnabled; the last stays False because CL1 was created without
            // -DrsEnabled.
            Assert.Equal("True 2 PowerOff InHostDatastore False", host.Run("$c = Get-Cluster CL1; \"$($c.HAEnabled) $($c.HAFailoverLevel) $($c.HAIsolationResponse) $($c.VMSwapfilePolicy) $($c.DrsEnabled)\"").Single().ToString());
            // CL3 shows the DRS settings CL2 was created with, and its parent folder is now F1.
            Assert.Equal("True Manual F1", host.Run("$c = Get-Cluster CL3; \"$($c.DrsEnabled) $($c.DrsAutomationLevel) $($c.ParentFolder.Name)\"").Single().ToString());
            // Both connected hosts of an HA cluster are primaries; the names are sorted before
            // comparing because the order is not fixed.
            Assert.Equal(new[] { "esx1", "esx2" }, host.Run("Get-HAPrimaryVMHost -Cluster CL1 | ForEach-Object Name").Select(o => o.ToString()).OrderBy(n => n).ToArray());
            // Two hosts of one cluster give it once.
            Assert.Equal(new[] { "CL1" }, host.Run("Get-Cluster -VMHost esx1,esx2 | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // With -Server too, the hosts still pick the cluster.
            Assert.Equal(new[] { "CL1" }, host.Run("Get-Cluster -VMHost esx1 -Server vc-cl-1 | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // A host in maintenance mode gives the cluster no capacity, no HA slots and is no primary.
            host.Run("Set-VMHost esx2 -State Maintenance | Out-Null");
            // After esx2 enters maintenance only esx1 is primary, and the slot count and effective
            // CPU are expected as 300 and 9600.
            Assert.Equal("esx1 300 9600", host.Run("$c = Get-Cluster CL1; \"$((Get-HAPrimaryVMHost -Cluster CL1).Name) $($c.HATotalSlots) $($c.ExtensionData.Summary.EffectiveCpu)\"").Single().ToString());
            // CL3 already sits in F1, so a second CL3 made in the datacenter cannot be moved
            // there: the move writes no output and one error naming the clash.
            Assert.Empty(host.Run("New-Cluster CL3 -Location $dc | Move-Cluster -Destination F1", out var taken));
            Assert.Contains("The name 'CL3' already exists", taken.Single().ToString());
            // Removing by name takes both clusters called CL3, which leaves only CL1 in the
            // listing.
            host.Run("Remove-Cluster CL3 -Confirm:$false");
            Assert.Equal(new[] { "CL1" }, host.Run("Get-Cluster | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // Giving a failover level while switching HA off is rejected.
            host.Run("Set-Cluster CL1 -HAEnabled $false -HAFailoverLevel 1 -Confirm:$false", out var mistake);
            Assert.Contains("cannot be set when HA is being disabled", mistake.First().ToString());
            host.Run("Get-Cluster nosuch", out var notFound);
            Assert.Contains("Cluster with Name 'nosuch' was not found", notFound.First().ToString());
            // A host reached directly makes no clusters.
            host.Run("Connect-VIServer esx-cl-1 -User root -Password p | Out-Null; New-Cluster CL4 -Location (Get-Datacenter -Server esx-cl-1) -Server esx-cl-1", out var direct);
            // esx-cl-1 is a host connection, so creating a cluster in its datacenter fails with
            // the direct-host message.
            Assert.Contains("no folders or clusters", direct.Single().ToString());
            // A folder of another server (with the same id) is no destination.
            host.Run("$other = Connect-VIServer vc-cl-1b -User u -Password p; $h = Get-Folder host -Server $other -Location (New-Datacenter DC1 -Location (Get-Folder -NoRecursion -Server $other) -Server $other)");
            host.Run("Move-Cluster (Get-Cluster CL1 -Server vc-cl-1) -Destination $h", out var otherServer);
            Assert.Contains("different datacenters", otherServer.Single().ToString());
            // Nor is that server's datacenter (it is not swapped for the host folder of the cluster's own server).
            host.Run("Move-Cluster (Get-Cluster CL1 -Server vc-cl-1) -Destination F1 | Out-Null; Move-Cluster (Get-Cluster CL1 -Server vc-cl-1) -Destination (Get-Datacenter DC1 -Server $other)", out var otherDatacenter);
            Assert.Contains("different datacenters", otherDatacenter.Single().ToString());
            Assert.Equal("F1", host.Run("(Get-Cluster CL1 -Server vc-cl-1).ParentFolder.Name").Single().ToString());
            // -Server alone gives the servers worked on: the other server has no HA primary hosts.
            Assert.Empty(host.Run("Get-HAPrimaryVMHost -Server $other"));
        }

        [Fact]
        public void DrsRulesAreKeptAndTheirViolationsGiveRecommendationsThatMoveVms()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-cl-2 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            // DRS runs in Manual mode, so broken rules turn into recommendations instead of moves.
            host.Run("New-Cluster CL1 -Location $dc -DrsEnabled -DrsAutomationLevel Manual | Out-Null; 'esx1', 'esx2' | ForEach-Object { Add-VMHost $_ -Location CL1 -User root -Password x -Force | Out-Null }");
            // vm1, vm3 and vm4 start on esx1 and vm2 on esx2, so the affinity rule on vm1,vm2 and
            // the anti-affinity rule on vm3,vm4 are both broken once they are made.
            host.Run("'vm1', 'vm3', 'vm4' | ForEach-Object { New-VM -Name $_ -VMHost esx1 | Out-Null }; New-VM -Name vm2 -VMHost esx2 | Out-Null; Get-VM | Start-VM | Out-Null");

            host.Run("New-DrsRule -Cluster CL1 -Name keep -KeepTogether $true -VM vm1,vm2 -WarningAction SilentlyContinue | Out-Null; New-DrsRule -Cluster CL1 -Name apart -KeepTogether $false -VM vm3,vm4 -WarningAction SilentlyContinue | Out-Null");
            // keep is renamed to together and disabled, then every rule of CL1 is enabled again,
            // so the listing shows both rules enabled.
            host.Run("Get-DrsRule -Cluster CL1 -Name keep | Set-DrsRule -Name together -Enabled $false | Out-Null; Get-DrsRule -Cluster CL1 | Set-DrsRule -Enabled $true | Out-Null");

            Assert.Equal(new[] { "apart VMAntiAffinity True", "together VMAffinity True" }, host.Run("Get-DrsRule -Cluster CL1 | ForEach-Object { \"$($_.Name) $($_.Type) $($_.Enabled)\" }").Select(o => o.ToString()).OrderBy(n => n).ToArray());
            // There is one recommendation per broken rule: vm2 joins vm1 on esx1, and vm4 leaves
            // vm3 for esx2.
            Assert.Equal(new[] { "Migrate VM 'vm2' from host 'esx2' to host 'esx1'.", "Migrate VM 'vm4' from host 'esx1' to host 'esx2'." },
                host.Run("Get-DrsRecommendation -Cluster CL1 -Refresh | ForEach-Object Recommendation").Select(o => o.ToString()).OrderBy(n => n).ToArray());
            // The recommendations listed above are piped to Apply-DrsRecommendation, which
            // performs the migrations.
            host.Run("Get-DrsRecommendation -Cluster CL1 | Apply-DrsRecommendation -Confirm:$false");
            Assert.Equal("vm1=esx1 vm2=esx1 vm3=esx1 vm4=esx2", string.Join(" ", host.Run("Get-VM | Sort-Object Name | ForEach-Object { \"$($_.Name)=$($_.VMHost.Name)\" }")));
            // With both rules now kept, a fresh computation yields nothing.
            Assert.Empty(host.Run("Get-DrsRecommendation -Cluster CL1 -Refresh"));
            host.Run("Get-DrsRule -Cluster CL1 -Name apart | Remove-DrsRule -Confirm:$false");
            Assert.Equal(new[] { "together" }, host.Run("Get-DrsRule -Cluster CL1 | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // An anti-affinity rule of three VMs conflicts with the affinity rule holding two of them, whatever their places.
            host.Run("New-DrsRule -Cluster CL1 -Name apart3 -KeepTogether $false -VM vm3,vm1,vm2 | Out-Null", out var conflict);
            Assert.Contains("conflicts with existing rule(s): together", conflict.Single().ToString());
            host.Run("New-DrsRule -Cluster CL1 -Name keep2 -KeepTogether $true -VM vm1,vm2 | Out-Null", out var conflict2);
            Assert.Contains("apart3", conflict2.Single().ToString());
            // Deleting vm2 takes it out of the rules that name it, so together keeps only the id
            // of vm1.
            host.Run("Stop-VM vm2 -Confirm:$false | Out-Null; Remove-VM vm2 -DeletePermanently -Confirm:$false");
            Assert.Equal("1", host.Run("Get-DrsRule -Cluster CL1 -Name together | ForEach-Object { $_.VMIds.Count }").Single().ToString());
            // A new rule with one VM is refused, even though together now holds only one VM id.
            host.Run("New-DrsRule -Cluster CL1 -Name one -KeepTogether $true -VM vm1 -WarningAction SilentlyContinue", out var mistake);
            Assert.Contains("A DRS rule must name at least two virtual machines", mistake.First().ToString());
            host.Run("Get-DrsRule -Cluster CL1 -Name nosuch", out var notFound);
            Assert.Contains("DrsRule with Name 'nosuch' was not found", notFound.First().ToString());
        }

        [Fact]
        public void ResourcePoolsKeepTheirAllocationAndAreMovedAndRemoved()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-cl-3 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("New-Cluster CL1 -Location $dc -DrsEnabled | Out-Null; Add-VMHost esx1 -Location CL1 -User root -Password x -Force | Out-Null");
            // RP1 gets High CPU shares and a 2000 MHz limit; RP2 gets Custom memory shares of
            // 1000, which the rename and move below must keep.
            host.Run("New-ResourcePool -Location CL1 -Name RP1 -CpuSharesLevel High -CpuLimitMhz 2000 | Out-Null; New-ResourcePool -Location CL1 -Name RP2 -MemSharesLevel Custom -NumMemShares 1000 | Out-Null");

            // Setting a reservation leaves the share settings alone: RP1 reports 8000 CPU shares
            // at High and RP2 reports 4000 at Normal.
            Assert.Equal(new[] { "RP1 100 False High 8000", "RP2 100 False Normal 4000" },
                host.Run("Get-ResourcePool RP1,RP2 | Set-ResourcePool -CpuReservationMhz 100 -MemExpandableReservation $false | ForEach-Object { \"$($_.Name) $($_.CpuReservationMHz) $($_.MemExpandableReservation) $($_.CpuSharesLevel) $($_.NumCpuShares)\" }").Select(o => o.ToString()).ToArray());
            // RP2 is renamed RP3 and nested under RP1, and vm1 is placed in it.
            host.Run("Set-ResourcePool RP2 -Name RP3 | Out-Null; Move-ResourcePool RP3 -Destination RP1 | Out-Null; New-VM -Name vm1 -VMHost esx1 -ResourcePool RP3 | Out-Null");

            Assert.Equal("RP1 Custom 1000 2000", host.Run("$p = Get-ResourcePool RP3; \"$($p.Parent.Name) $($p.MemSharesLevel) $($p.NumMemShares) $((Get-ResourcePool RP1).CpuLimitMHz)\"").Single().ToString());
            host.Run("Remove-ResourcePool RP3 -Confirm:$false");
            // Removing RP3 hands its VM to the parent pool RP1.
            Assert.Equal("RP1", host.Run("(Get-VM vm1).ResourcePool.Name").Single().ToString());
            // Resources is listed beside RP1, and RP3 is gone.
            Assert.Equal(new[] { "Resources", "RP1" }, host.Run("Get-ResourcePool | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // A Custom share level with no count is rejected, and so is a count given with a level
            // other than Custom; the final listing shows that neither RP4 was created.
            host.Run("New-ResourcePool -Location CL1 -Name RP4 -CpuSharesLevel Custom", out var noCount);
            Assert.Contains("Specify NumCpuShares", noCount.Single().ToString());
            host.Run("New-ResourcePool -Location CL1 -Name RP4 -MemSharesLevel High -NumMemShares 10", out var memCount);
            Assert.Contains("NumMemShares can be used only", memCount.Single().ToString());
            host.Run("Move-ResourcePool RP1 -Destination RP1", out var mistake);
            Assert.Contains("A resource pool cannot be moved into itself", mistake.First().ToString());
            host.Run("Get-ResourcePool nosuch", out var notFound);
            Assert.Contains("ResourcePool with Name 'nosuch' was not found", notFound.First().ToString());
            // Renaming RP5 to a name already in use fails, and RP5 keeps its name, as the final
            // listing shows.
            host.Run("New-ResourcePool -Location CL1 -Name RP5 | Out-Null; Set-ResourcePool RP5 -Name RP1", out var taken);
            Assert.Contains("The name 'RP1' already exists", taken.Single().ToString());
            Assert.Equal(new[] { "Resources", "RP1", "RP5" }, host.Run("Get-ResourcePool | ForEach-Object Name").Select(o => o.ToString()).ToArray());
        }

        [Fact]
        public void FullyAutomatedDrsMovesVmsItselfAndHaPrimaryHostsNeedHa()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-cl-4 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            // CL1 lets DRS act on its own; CL2 is created without HA for the last check.
            host.Run("New-Cluster CL1 -Location $dc -DrsEnabled -DrsAutomationLevel FullyAutomated | Out-Null; New-Cluster CL2 -Location $dc | Out-Null; 'esx1', 'esx2' | ForEach-Object { Add-VMHost $_ -Location CL1 -User root -Password x -Force | Out-Null }");
            host.Run("'vm1', 'vm2' | ForEach-Object { New-VM -Name $_ -VMHost esx1 | Start-VM | Out-Null }");

            // Both VMs were started on esx1, so the anti-affinity rule is broken as soon as it
            // exists.
            host.Run("New-DrsRule -Cluster CL1 -Name apart -KeepTogether $false -VM vm1,vm2 -WarningAction SilentlyContinue | Out-Null");

            // Fully automated DRS moves one VM at once, so the two VMs end on different hosts and
            // no recommendation is left.
            Assert.Equal(new[] { "esx1", "esx2" }, host.Run("Get-VM vm1,vm2 | ForEach-Object { $_.VMHost.Name }").Select(o => o.ToString()).OrderBy(n => n).ToArray());
            Assert.Empty(host.Run("Get-DrsRecommendation -Cluster CL1 -Refresh"));
            host.Run("Get-HAPrimaryVMHost -Cluster CL2", out var noHa);
            Assert.Contains("HA is not enabled on cluster 'CL2'", noHa.First().ToString());
        }

        [Fact]
        public void InventoryDriveIsBrowsedWithRelativePaths()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-cl-5 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("New-Cluster CL1 -Location $dc -DrsEnabled | Out-Null; Add-VMHost esx1 -Location CL1 -User root -Password x -Force | Out-Null; New-ResourcePool -Location CL1 -Name RP1 | Out-Null");
            // Mounts a VimInventory drive rooted at the top folder; the later Set-Location calls
            // use paths relative to it.
            host.Run("New-PSDrive -Name vccl5 -PSProvider VimInventory -Root '\\' -Location (Get-Folder -NoRecursion) | Out-Null");

            host.Run("Set-Location vccl5:\\DC1; Set-Location host\\CL1");

            // A cluster lists its pool Resources and its host; the ordinal sort puts uppercase R
            // (82) before lowercase e (101).
            Assert.Equal(new[] { "Resources", "esx1" }, host.Run("Get-ChildItem | ForEach-Object Name").Select(o => o.ToString()).OrderBy(n => n, System.StringComparer.Ordinal).ToArray());
            Assert.Equal(new[] { "RP1" }, host.Run("Set-Location Resources; Get-ChildItem | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // Two levels up from Resources is the host folder, which holds CL1.
            Assert.Equal(new[] { "CL1" }, host.Run("Set-Location ..\\..; Get-ChildItem | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // An unknown relative name gives a path-not-found error.
            host.Run("Set-Location nosuch", out var notFound);
            Assert.Contains("Cannot find path", notFound.First().ToString());
        }
    }
}
