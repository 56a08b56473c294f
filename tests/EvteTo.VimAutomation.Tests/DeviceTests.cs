using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Jobs 34-38: VM devices, snapshots and templates against the in-process Vim stand-in.</summary>
    public class DeviceTests
    {
        /// <summary>A datacenter with one host and two VMs (vm1 with a 1 GB disk, vm2 with a 2 GB disk).</summary>
        private static ModuleHost Inventory(string server)
        {
            var host = new ModuleHost();
            host.Run("Connect-VIServer " + server + " -User u -Password p | Out-Null; $dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force; $ds = $h | Get-Datastore");
            host.Run("New-VM -Name vm1 -VMHost $h -DiskMB 1024 | Out-Null; New-VM -Name vm2 -VMHost $h -DiskMB 2048 | Out-Null");
            return host;
        }

        private static string[] Lines(System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> output)
        {
            return output.Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void HardDisksAndScsiControllersAreAddedChangedCopiedMovedAndRemoved()
        {
            using var host = Inventory("vc-dev-1");
            host.Run("New-Datastore -VMHost host1 -Name ds2 -Nfs -NfsHost nfs1 -Path /exports/a | Out-Null");

            host.Run("New-HardDisk -VM vm1,vm2 -CapacityGB 2 -StorageFormat Thin | New-ScsiController -Type ParaVirtual | Out-Null");
            host.Run("Get-HardDisk -VM vm1 -Name 'Hard disk 2' | Set-HardDisk -CapacityGB 3 -Confirm:$false | Out-Null");
            host.Run("Get-ScsiController -VM vm1,vm2 -Name 'SCSI controller 1' | Set-ScsiController -BusSharingMode Virtual | Out-Null");
            Assert.Equal(new[] { "ParaVirtual:Virtual", "ParaVirtual:Virtual" }, Lines(host.Run("Get-HardDisk -VM vm1,vm2 -Name 'Hard disk 2' | Get-ScsiController | ForEach-Object { \"$($_.Type):$($_.BusSharingMode)\" }")));
            host.Run("Get-HardDisk -VM vm1,vm2 -Name 'Hard disk 1' | Move-HardDisk -Datastore ds2 -Confirm:$false | Out-Null");
            host.Run("Get-HardDisk -VM vm1,vm2 -Name 'Hard disk 2' | Copy-HardDisk -DestinationPath \"[$($ds.Name)] copies/\" | Out-Null");
            // A controller whose last disk goes goes too.
            host.Run("Get-HardDisk -VM vm2 -Name 'Hard disk 2' | Remove-HardDisk -DeletePermanently -Confirm:$false");

            Assert.Equal(new[] { "vm1 Hard disk 1 [ds2] vm1/vm1.vmdk 1048576", "vm1 Hard disk 2 Thin 3145728", "vm2 Hard disk 1 [ds2] vm2/vm2.vmdk 2097152" },
                Lines(host.Run("Get-HardDisk -VM vm1,vm2 | ForEach-Object { $_.Parent.Name + ' ' + $_.Name + ' ' + $(if ($_.Name -eq 'Hard disk 1') { $_.Filename } else { $_.StorageFormat }) + ' ' + $_.CapacityKB }")));
            Assert.Equal(new[] { "SCSI controller 0" }, Lines(host.Run("Get-ScsiController -VM vm2 | ForEach-Object Name")));
            Assert.Equal(new[] { "vm1_1.vmdk:3145728", "vm2_1.vmdk:2097152" }, Lines(host.Run("Get-HardDisk -Datastore $ds -DatastorePath \"[$($ds.Name)] copies\" | Sort-Object Filename | ForEach-Object { (Split-Path $_.Filename -Leaf) + ':' + $_.CapacityKB }")));
            Assert.Empty(host.Run("Get-HardDisk -Datastore $ds -DatastorePath \"[$($ds.Name)] vm2\""));
            host.Run("Get-HardDisk -VM vm1 -Name 'Hard disk 2' | Set-HardDisk -CapacityGB 1 -Confirm:$false", out var smaller);
            Assert.Contains("The new size 1048576 KB must be larger than the current size 3145728 KB", smaller.Single().ToString());
        }

        [Fact]
        public void NetworkAdaptersAreAddedChangedAndRemoved()
        {
            using var host = Inventory("vc-dev-2");
            host.Run("New-VirtualPortGroup -VirtualSwitch (Get-VirtualSwitch -VMHost host1) -Name PG2 | Out-Null");

            host.Run("New-NetworkAdapter -VM vm1,vm2 -NetworkName PG2 -Type e1000 -StartConnected | Out-Null");
            Assert.Equal(new[] { "VM Network", "PG2" }, Lines(host.Run("(Get-VM vm1).ExtensionData.Network | ForEach-Object { (Get-View $_).Name }")));
            host.Run("Get-NetworkAdapter -VM vm1,vm2 -Name 'Network adapter 2' | Set-NetworkAdapter -NetworkName 'VM Network' -WakeOnLan:$true -Confirm:$false | Out-Null");
            host.Run("Get-NetworkAdapter -VM vm1 -Name 'Network adapter 1' | Set-NetworkAdapter -Type Vmxnet3 -Confirm:$false | Out-Null");
            host.Run("Get-NetworkAdapter -VM vm2 -Name 'Network adapter 1' | Remove-NetworkAdapter -Confirm:$false");

            Assert.Equal(new[] { "vm1 Network adapter 1 Vmxnet3 VM Network False", "vm1 Network adapter 2 e1000 VM Network True", "vm2 Network adapter 2 e1000 VM Network True" },
                Lines(host.Run("Get-NetworkAdapter -VM vm1,vm2 | ForEach-Object { \"$($_.Parent.Name) $($_.Name) $($_.Type) $($_.NetworkName) $($_.WakeOnLanEnabled)\" }")));
            // A VM leaves the networks none of its adapters is on.
            Assert.Equal(new[] { "VM Network" }, Lines(host.Run("(Get-VM vm1).ExtensionData.Network | ForEach-Object { (Get-View $_).Name }")));
            host.Run("Get-NetworkAdapter -VM vm1 | Set-NetworkAdapter -NetworkName nosuch -Confirm:$false", out var unknown);
            Assert.Contains("Network 'nosuch' does not exist", unknown.First().ToString());
        }
    }
}
