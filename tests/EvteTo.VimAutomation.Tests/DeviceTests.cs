/*
 * Drives device, snapshot and template commands by passing PowerShell text to a ModuleHost and
 * asserting on the output turned into strings by Lines. Each test builds its own inventory through
 * Inventory on a server name no other test uses. The script variables set there ($dc, $h, $ds) are
 * read by later Run calls on the same host, so each host keeps one session across calls. Within a
 * test every assertion depends on the state left by the steps before it, so the order of the Run
 * calls matters. The overload of Run with an out argument collects error records that the test
 * checks by message text.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>VM devices, snapshots and templates against the in-process Vim stand-in.</summary>
    public class DeviceTests
    {
        /// <summary>A datacenter with one host and two VMs (vm1 with a 1 GB disk, vm2 with a 2 GB disk).</summary>
        private static ModuleHost Inventory(string server)
        {
            // The caller owns the returned host and disposes it through its using declaration.
            var host = new ModuleHost();
            // The datacenter goes under the root folder; $dc is kept only so the next call can
            // place the host in it.
            host.Run("Connect-VIServer " + server + " -User u -Password p | Out-Null; $dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            // $ds holds host1's datastore, which later steps use to build paths such as
            // "[$($ds.Name)] copies/".
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force; $ds = $h | Get-Datastore");
            // DiskMB 1024 gives vm1 a 'Hard disk 1' of 1024 × 1024 = 1048576 KB, and 2048 gives
            // vm2 one of 2097152 KB, as the listing in the disk test expects.
            host.Run("New-VM -Name vm1 -VMHost $h -DiskMB 1024 | Out-Null; New-VM -Name vm2 -VMHost $h -DiskMB 2048 | Out-Null");
            return host;
        }

        /// <summary>
        /// Each output object becomes its ToString text, in output order, so expected arrays
        /// compare element by element; empty output gives an empty array.
        /// </summary>
        private static string[] Lines(System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> output)
        {
            return output.Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// One chain of disk and controller edits across vm1 and vm2, then a direct host; each
        /// check reads state left by earlier lines.
        /// </summary>
        [Fact]
        public void HardDisksAndScsiControllersAreAddedChangedCopiedMovedAndRemoved()
        {
            using var host = Inventory("vc-dev-1");
            // ds2 is the target of the Move-HardDisk step below, and later the member of the
            // datastore cluster dsc1.
            host.Run("New-Datastore -VMHost host1 -Name ds2 -Nfs -NfsHost nfs1 -Path /exports/a | Out-Null");

            // Each VM gets a 'Hard disk 2', and each new disk is piped into New-ScsiController, so
            // it sits alone on a ParaVirtual 'SCSI controller 1'.
            host.Run("New-HardDisk -VM vm1,vm2 -CapacityGB 2 -StorageFormat Thin | New-ScsiController -Type ParaVirtual | Out-Null");
            // 3 GB becomes 3 × 1024 × 1024 = 3145728 KB, the size the later listing and the shrink
            // message show.
            host.Run("Get-HardDisk -VM vm1 -Name 'Hard disk 2' | Set-HardDisk -CapacityGB 3 -Confirm:$false | Out-Null");
            host.Run("Get-ScsiController -VM vm1,vm2 -Name 'SCSI controller 1' | Set-ScsiController -BusSharingMode Virtual | Out-Null");
            // Reading each disk's controller confirms that both the type set at creation and the
            // bus sharing mode just set have held.
            Assert.Equal(new[] { "ParaVirtual:Virtual", "ParaVirtual:Virtual" }, Lines(host.Run("Get-HardDisk -VM vm1,vm2 -Name 'Hard disk 2' | Get-ScsiController | ForEach-Object { \"$($_.Type):$($_.BusSharingMode)\" }")));
            // The expected name "[ds2] vm1/vm1.vmdk" shows that a moved disk keeps its folder and
            // file name on the new datastore.
            host.Run("Get-HardDisk -VM vm1,vm2 -Name 'Hard disk 1' | Move-HardDisk -Datastore ds2 -Confirm:$false | Out-Null");
            // The copies land in the copies folder as vm1_1.vmdk and vm2_1.vmdk, the names the
            // later datastore listing expects.
            host.Run("Get-HardDisk -VM vm1,vm2 -Name 'Hard disk 2' | Copy-HardDisk -DestinationPath \"[$($ds.Name)] copies/\" | Out-Null");
            // A controller whose last disk goes goes too.
            host.Run("Get-HardDisk -VM vm2 -Name 'Hard disk 2' | Remove-HardDisk -DeletePermanently -Confirm:$false");
            // vm1's copy is attached to vm2 as its new 'Hard disk 2'; the listing below expects it
            // as Thick at 3145728 KB, though its source was Thin.
            host.Run("New-HardDisk -VM vm2 -DiskPath \"[$($ds.Name)] copies/vm1_1.vmdk\" | Out-Null");

            // Disk 1 prints its file name and disk 2 its storage format, so one line checks both
            // the move and the resize or copy.
            Assert.Equal(new[] { "vm1 Hard disk 1 [ds2] vm1/vm1.vmdk 1048576", "vm1 Hard disk 2 Thin 3145728", "vm2 Hard disk 1 [ds2] vm2/vm2.vmdk 2097152", "vm2 Hard disk 2 Thick 3145728" },
                Lines(host.Run("Get-HardDisk -VM vm1,vm2 | ForEach-Object { $_.Parent.Name + ' ' + $_.Name + ' ' + $(if ($_.Name -eq 'Hard disk 1') { $_.Filename } else { $_.StorageFormat }) + ' ' + $_.CapacityKB }")));
            // vm2 keeps only controller 0: controller 1 went with its last disk, and the disk
            // attached above went onto bus 0.
            Assert.Equal(new[] { "SCSI controller 0" }, Lines(host.Run("Get-ScsiController -VM vm2 | ForEach-Object Name")));
            // A VM's first controller, replaced by one of another type, is written back.
            Assert.Equal(new[] { "VirtualLsiLogic" }, Lines(host.Run("Get-ScsiController -VM vm2 | Set-ScsiController -Type VirtualLsiLogic | ForEach-Object Type")));
            // A storage format refused on a management server leaves an existing copy in place, even with -Force.
            host.Run("Get-HardDisk -VM vm1 -Name 'Hard disk 2' | Copy-HardDisk -DestinationPath \"[$($ds.Name)] copies/\" -DestinationStorageFormat Thin -Force", out var noFormat);
            // Single() also asserts that the refused copy raised exactly one error.
            Assert.Contains("The storage format is not supported for a copy", noFormat.Single().ToString());
            // vm1_1.vmdk still has 3145728 KB, so the refused Thin copy did not replace the
            // earlier one.
            Assert.Equal(new[] { "vm1_1.vmdk:3145728", "vm2_1.vmdk:2097152" }, Lines(host.Run("Get-HardDisk -Datastore $ds -DatastorePath \"[$($ds.Name)] copies\" | Sort-Object Filename | ForEach-Object { (Split-Path $_.Filename -Leaf) + ':' + $_.CapacityKB }")));
            // vm2's folder on $ds holds no disk: disk 1 moved to ds2 and disk 2 was deleted
            // permanently.
            Assert.Empty(host.Run("Get-HardDisk -Datastore $ds -DatastorePath \"[$($ds.Name)] vm2\""));
            // The same copy is found through the vmstore provider path, DC1 then the datastore
            // then the folder.
            Assert.Equal(new[] { "3145728" }, Lines(host.Run("Get-HardDisk -Path \"vmstore:\\DC1\\$($ds.Name)\\copies\\vm1_1.vmdk\" | ForEach-Object CapacityKB")));
            // Shrinking from 3 GB to 1 GB is refused; the message gives 1048576 KB against the
            // current 3145728 KB.
            host.Run("Get-HardDisk -VM vm1 -Name 'Hard disk 2' | Set-HardDisk -CapacityGB 1 -Confirm:$false", out var smaller);
            Assert.Contains("The new size 1048576 KB must be larger than the current size 3145728 KB", smaller.Single().ToString());
            // A new disk on a datastore cluster goes on a datastore of it.
            Assert.Equal(new[] { "[ds2] vm1/vm1_2.vmdk" }, Lines(host.Run("New-DatastoreCluster -Name dsc1 -Location DC1 | Set-DatastoreCluster -SdrsAutomationLevel Manual | Out-Null; Get-Datastore ds2 | Move-Datastore -Destination dsc1 | Out-Null; New-HardDisk -VM vm1 -CapacityGB 1 -Datastore dsc1 | ForEach-Object Filename")));
            // Beside a second cluster and a lone datastore with more free space, the disk still goes in the cluster named; an empty cluster is refused.
            host.Run("New-Datastore -VMHost host1 -Name nfsL -Nfs -NfsHost nfs1 -Path /exports/l | Out-Null; New-Datastore -VMHost host1 -Name nfsQ -Nfs -NfsHost nfs1 -Path /exports/q | Out-Null; New-DatastoreCluster -Name dsc2 -Location DC1 | Out-Null; New-DatastoreCluster -Name dscE -Location DC1 | Out-Null; Get-Datastore nfsQ | Move-Datastore -Destination dsc2 | Out-Null");
            // The suffix keeps counting within vm1's folder on ds2: vm1_2 went to the earlier
            // cluster disk, so this one is vm1_3.
            Assert.Equal(new[] { "[ds2] vm1/vm1_3.vmdk" }, Lines(host.Run("New-HardDisk -VM vm1 -CapacityGB 1 -Datastore dsc1 | ForEach-Object Filename")));
            // dscE was made with no datastore moved into it, so no placement exists.
            host.Run("New-HardDisk -VM vm1 -CapacityGB 1 -Datastore dscE", out var noMember);
            Assert.Contains("No datastore can take the placement.", noMember.Single().ToString());
            // On a host reached directly the copy has the format asked for, and keeps it as a file no VM uses.
            host.Run("Connect-VIServer esx-dev-1 -User root -Password p | Out-Null; New-VM -Name e1 -DiskMB 10 -Server esx-dev-1 | Out-Null; $eds = Get-Datastore -Server esx-dev-1");
            // The same Thin format that was refused on the management server is accepted here.
            host.Run("Get-HardDisk -VM e1 | Copy-HardDisk -DestinationPath \"[$($eds.Name)] c/\" -DestinationStorageFormat Thin | Out-Null");
            // The c folder holds one disk, listed with the format asked for.
            Assert.Equal(new[] { "Thin" }, Lines(host.Run("Get-HardDisk -Datastore $eds -DatastorePath \"[$($eds.Name)] c\" | ForEach-Object StorageFormat")));
            // Datastores of both servers: each server searches its own.
            Assert.Equal(new[] { "c/e1.vmdk" }, Lines(host.Run("Get-HardDisk -Datastore $ds,$eds -DatastorePath \"[$($eds.Name)] c\" | ForEach-Object { $_.Filename -replace '^\\[.*\\] ' }")));
            // A raw disk names the host's LUN it maps.
            Assert.Equal(new[] { "mpx.vmhba1:C0:T1:L0" }, Lines(host.Run("New-HardDisk -VM e1 -DiskType RawPhysical -DeviceName /vmfs/devices/disks/mpx.vmhba1:C0:T1:L0 | ForEach-Object ScsiCanonicalName")));
            // Disks from two VMs on two servers each give their own controller; Sort-Object makes
            // the order fixed.
            Assert.Equal(new[] { "e1 SCSI controller 0", "vm1 SCSI controller 0" }, Lines(host.Run("Get-ScsiController -HardDisk (Get-HardDisk -VM vm1,e1 -Name 'Hard disk 1') | ForEach-Object { $_.Parent.Name + ' ' + $_.Name } | Sort-Object")));
            // Each disk onto a new controller: the one on the freed bus 0 is SCSI controller 0.
            Assert.Equal(new[] { "SCSI controller 0", "SCSI controller 1" }, Lines(host.Run("Get-HardDisk -VM e1 | New-ScsiController -Type ParaVirtual | Out-Null; Get-ScsiController -VM e1 | ForEach-Object Name | Sort-Object")));
            // Piped disks: each record gives its own disk's controller.
            Assert.Equal(new[] { "SCSI controller 0", "SCSI controller 1" }, Lines(host.Run("Get-HardDisk -VM e1 | Get-ScsiController | ForEach-Object Name | Sort-Object")));
        }

        /// <summary>
        /// Adds, changes and removes network adapters and checks that the VM's network list follows
        /// them.
        /// </summary>
        [Fact]
        public void NetworkAdaptersAreAddedChangedAndRemoved()
        {
            using var host = Inventory("vc-dev-2");
            // PG2 is a new port group on host1's switch, the network the second adapters first
            // join.
            host.Run("New-VirtualPortGroup -VirtualSwitch (Get-VirtualSwitch -VMHost host1) -Name PG2 | Out-Null");

            // Each VM gains 'Network adapter 2' on PG2, so vm1's network list then holds VM
            // Network and PG2.
            host.Run("New-NetworkAdapter -VM vm1,vm2 -NetworkName PG2 -Type e1000 -StartConnected | Out-Null");
            // ExtensionData.Network holds references that Get-View resolves to named network
            // objects.
            Assert.Equal(new[] { "VM Network", "PG2" }, Lines(host.Run("(Get-VM vm1).ExtensionData.Network | ForEach-Object { (Get-View $_).Name }")));
            // Moving both second adapters to VM Network leaves PG2 with no adapter of vm1, which
            // the later network check relies on.
            host.Run("Get-NetworkAdapter -VM vm1,vm2 -Name 'Network adapter 2' | Set-NetworkAdapter -NetworkName 'VM Network' -WakeOnLan:$true -Confirm:$false | Out-Null");
            // Only vm1's first adapter changes type; its wake-on-LAN stays False in the listing.
            host.Run("Get-NetworkAdapter -VM vm1 -Name 'Network adapter 1' | Set-NetworkAdapter -Type Vmxnet3 -Confirm:$false | Out-Null");
            // vm2 keeps only its second adapter, and the listing shows it is not renamed to
            // 'Network adapter 1'.
            host.Run("Get-NetworkAdapter -VM vm2 -Name 'Network adapter 1' | Remove-NetworkAdapter -Confirm:$false");

            Assert.Equal(new[] { "vm1 Network adapter 1 Vmxnet3 VM Network False", "vm1 Network adapter 2 e1000 VM Network True", "vm2 Network adapter 2 e1000 VM Network True" },
                Lines(host.Run("Get-NetworkAdapter -VM vm1,vm2 | ForEach-Object { \"$($_.Parent.Name) $($_.Name) $($_.Type) $($_.NetworkName) $($_.WakeOnLanEnabled)\" }")));
            // A VM leaves the networks none of its adapters is on.
            Assert.Equal(new[] { "VM Network" }, Lines(host.Run("(Get-VM vm1).ExtensionData.Network | ForEach-Object { (Get-View $_).Name }")));
            // Only the first error record is checked, so the test holds however many adapters
            // report it.
            host.Run("Get-NetworkAdapter -VM vm1 | Set-NetworkAdapter -NetworkName nosuch -Confirm:$false", out var unknown);
            Assert.Contains("Network 'nosuch' does not exist", unknown.First().ToString());
        }

        [Fact]
        public void CDAndFloppyDrivesAreAddedChangedAndRemoved()
        {
            using var host = Inventory("vc-dev-3");
            // A GUID in the temp file name keeps the file apart from any other file in the temp
            // folder.
            var iso = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vc-dev-3-" + System.Guid.NewGuid().ToString("N") + ".iso");
            // Only the file's existence on the datastore matters to the steps below, not its
            // content.
            System.IO.File.WriteAllText(iso, "iso");
            // The finally block deletes the local file even when an assertion fails.
            try
            {
                // The folder is made and the local file uploaded through the vmstore provider, so
                // "[ds] iso/a.iso" exists for the drives.
                host.Run("New-Item -ItemType Directory \"vmstore:\\DC1\\$($ds.Name)\\iso\" | Out-Null; Copy-DatastoreItem '" + iso + "' \"vmstore:\\DC1\\$($ds.Name)\\iso\\a.iso\"");

                // Both VMs get drive 1 with the ISO; vm1 also gets an empty drive 2.
                host.Run("New-CDDrive -VM vm1,vm2 -IsoPath \"[$($ds.Name)] iso/a.iso\" -StartConnected | Out-Null; New-CDDrive -VM vm1 | Out-Null");
                // Drive 1 on both VMs loses its media, so its IsoPath prints empty.
                host.Run("Get-CDDrive -VM vm1,vm2 -Name 'CD/DVD drive 1' | Set-CDDrive -NoMedia -Confirm:$false | Out-Null");
                // The ISO moves to vm1's drive 2, and vm2 loses all its CD drives.
                host.Run("Get-CDDrive -VM vm1 -Name 'CD/DVD drive 2' | Set-CDDrive -IsoPath \"[$($ds.Name)] iso/a.iso\" -Confirm:$false | Out-Null; Get-CDDrive -VM vm2 | Remove-CDDrive -Confirm:$false");
                // Each VM gets a floppy with a new image named after it (iso/vm1.flp,
                // iso/vm2.flp); vm2's is then emptied.
                host.Run("Get-VM vm1,vm2 | ForEach-Object { New-FloppyDrive -VM $_ -NewFloppyImagePath \"[$($ds.Name)] iso/$($_.Name).flp\" } | Out-Null; Get-FloppyDrive -VM vm2 | Set-FloppyDrive -NoMedia -Confirm:$false | Out-Null");
                // vm1's floppy goes, yet both image files stay, as the count of .flp files below
                // shows.
                host.Run("Get-FloppyDrive -VM vm1 | Remove-FloppyDrive -Confirm:$false");

                // An empty IsoPath prints nothing, which leaves the trailing space in "vm1 CD/DVD
                // drive 1 ".
                Assert.Equal(new[] { "vm1 CD/DVD drive 1 ", "vm1 CD/DVD drive 2 a.iso" }, Lines(host.Run("Get-CDDrive -VM vm1,vm2 | ForEach-Object { \"$($_.Parent.Name) $($_.Name) $(if ($_.IsoPath) { Split-Path $_.IsoPath -Leaf })\" }")));
                // -not of an empty image path gives True, so vm2's emptied floppy prints True.
                Assert.Equal(new[] { "vm2 Floppy drive 1 True" }, Lines(host.Run("Get-FloppyDrive -VM vm1,vm2 | ForEach-Object { \"$($_.Parent.Name) $($_.Name) $(-not $_.FloppyImagePath)\" }")));
                // Two .flp files remain although one drive was removed and the other emptied.
                Assert.Equal(2, host.Run("Get-ChildItem \"vmstore:\\DC1\\$($ds.Name)\\iso\\*.flp\"").Count);
                host.Run("Get-CDDrive -VM vm1 | Set-CDDrive -IsoPath \"[$($ds.Name)] iso/nosuch.iso\" -Confirm:$false", out var missing);
                Assert.Contains("iso/nosuch.iso was not found", missing.First().ToString());
                // A drive backed by a host device reports that device in HostDevice.
                Assert.Equal(new[] { "/dev/cdrom" }, Lines(host.Run("New-CDDrive -VM vm2 -HostDevice /dev/cdrom | ForEach-Object HostDevice")));
                // A drive set to start connected is connected once its VM powers on.
                Assert.Equal(new[] { "True" }, Lines(host.Run("Get-CDDrive -VM vm1 -Name 'CD/DVD drive 2' | Set-CDDrive -StartConnected:$true -Confirm:$false | Out-Null; Start-VM vm1 | Out-Null; Get-CDDrive -VM vm1 -Name 'CD/DVD drive 2' | ForEach-Object { $_.ConnectionState.Connected }")));
            }
            finally
            {
                // Removes only the local temp file; the datastore copy lives in the host that is
                // disposed.
                System.IO.File.Delete(iso);
            }
        }

        /// <summary>
        /// Takes, renames, reverts and removes snapshots, then checks what is left of them on the
        /// datastore.
        /// </summary>
        [Fact]
        public void SnapshotsAreTakenRenamedRevertedAndRemoved()
        {
            using var host = Inventory("vc-dev-4");

            // s1 is taken on both VMs while they are off; vm1 is then started and s2, a child of
            // s1, keeps its memory.
            host.Run("New-Snapshot -VM vm1,vm2 -Name s1 -Description first | Out-Null; Start-VM vm1 | Out-Null; New-Snapshot -VM vm1 -Name s2 -Memory | Out-Null");
            // s1 of vm1 is no longer current once s2 exists; an empty parent name leaves two
            // spaces, as in "vm1 s1  False".
            Assert.Equal(new[] { "vm1 s1  False", "vm1 s2 s1 True", "vm2 s1  True" }, Lines(host.Run("Get-Snapshot -VM vm1,vm2 | ForEach-Object { \"$($_.VM.Name) $($_.Name) $($_.ParentSnapshot.Name) $($_.IsCurrent)\" }")));
            // A snapshot with the memory of a powered-on VM holds its memory (256 MB).
            Assert.True((decimal)host.Run("(Get-Snapshot -VM vm1 -Name s2).SizeMB").Single().BaseObject > 256m);
            // The VM's used space holds its snapshots' files too.
            Assert.True((decimal)host.Run("(Get-VM vm1).UsedSpaceGB").Single().BaseObject > 1.25m);
            // Both s1 snapshots become s1b with the new description.
            host.Run("Get-Snapshot -VM vm1,vm2 -Name s1 | Set-Snapshot -Name s1b -Description changed | Out-Null");
            // Reverting to s1b, taken while vm1 was off, leaves vm1 PoweredOff although it was
            // running.
            Assert.Equal(new[] { "vm1 PoweredOff" }, Lines(host.Run("Set-VM vm1 -Snapshot s1b -Confirm:$false | ForEach-Object { \"$($_.Name) $($_.PowerState)\" }")));
            // Removing vm1's s1b keeps its child s2; -RemoveChildren on vm2 clears its whole tree.
            host.Run("Get-Snapshot -VM vm1 -Name s1b | Remove-Snapshot -Confirm:$false; Get-Snapshot -VM vm2 | Remove-Snapshot -RemoveChildren -Confirm:$false");

            // s2 was taken without -Description, so the line ends in a space.
            Assert.Equal(new[] { "vm1 s2 " }, Lines(host.Run("Get-Snapshot -VM vm1,vm2 | ForEach-Object { \"$($_.VM.Name) $($_.Name) $($_.Description)\" }")));
            // The removed snapshots' files are gone from the datastore.
            Assert.Equal(new[] { "1" }, Lines(host.Run("'' + @(Get-ChildItem \"vmstore:\\DC1\\$($ds.Name)\\vm1\",\"vmstore:\\DC1\\$($ds.Name)\\vm2\" | Where-Object Name -like *.vmsn).Count")));
            // The unknown name gives exactly one error, which Single() asserts.
            host.Run("Get-Snapshot -VM vm1 -Name nosuch", out var unknown);
            Assert.Contains("Snapshot with Name 'nosuch' was not found", unknown.Single().ToString());
        }

        /// <summary>
        /// Makes templates from a VM and from another template, then renames, moves, converts,
        /// removes and re-registers them.
        /// </summary>
        [Fact]
        public void TemplatesAreMadeChangedMovedAndRemoved()
        {
            using var host = Inventory("vc-dev-5");
            // TF sits under the vm folder, the destination of the Move-Template step below.
            host.Run("New-Folder -Name TF -Location (Get-Folder vm) | Out-Null");

            // t1 comes from vm1; t2 is cloned from t1 onto $ds with Thin disks.
            host.Run("New-Template -VM vm1 -Name t1 -Location (Get-Datacenter DC1) | Out-Null; New-Template -Template t1 -Name t2 -Location (Get-Datacenter DC1) -VMHost host1 -Datastore $ds -DiskStorageFormat Thin | Out-Null");
            // Without -Datastore the disks in the given format go to a datastore of the host.
            Assert.Equal(new[] { "t2b" }, Lines(host.Run("$t = New-Template -Template t1 -Name t2b -Location (Get-Datacenter DC1) -VMHost host1 -DiskStorageFormat Thin; $t.Name; Remove-Template $t -DeletePermanently -Confirm:$false")));
            // t2 becomes t3, and then both templates move into TF.
            host.Run("Set-Template -Template t2 -Name t3 | Out-Null; Move-Template -Template t1,t3 -Destination TF | Out-Null");
            // Each template's parent folder is read from its ExtensionData.Parent through
            // Get-View.
            Assert.Equal(new[] { "t1 TF", "t3 TF" }, Lines(host.Run("Get-Template -Location TF | Sort-Object Name | ForEach-Object { $_.Name + ' ' + (Get-View $_.ExtensionData.Parent).Name }")));
            // Piped templates move to a destination given by name.
            Assert.Equal(new[] { "vm" }, Lines(host.Run("Get-Template t3 | Move-Template -Destination vm | Out-Null; (Get-View (Get-Template t3).ExtensionData.Parent).Name")));
            // t3 turns back into a VM, and vm3 is deployed from t1 before t1 is removed.
            host.Run("Set-Template -Template t3 -ToVM | Out-Null; New-VM -Name vm3 -Template t1 -VMHost host1 | Out-Null");
            // Removing t1 with -DeletePermanently also deletes its folder on $ds, as the later
            // check shows.
            host.Run("Remove-Template -Template t1 -DeletePermanently -Confirm:$false");

            // No template is left: t3 became a VM and t1 was removed.
            Assert.Empty(host.Run("Get-Template"));
            Assert.Equal(new[] { "t3", "vm1", "vm2", "vm3" }, Lines(host.Run("Get-VM | Sort-Object Name | ForEach-Object Name")));
            // t3 keeps the Thin format its disks got when it was cloned as t2.
            Assert.Equal(new[] { "Thin" }, Lines(host.Run("Get-HardDisk -VM t3 | ForEach-Object StorageFormat")));
            // A template left the inventory comes back from its .vmtx file.
            host.Run("New-Template -VM vm2 -Name t4 -Location (Get-Datacenter DC1) | Remove-Template -Confirm:$false; New-Template -TemplateFilePath \"[$($ds.Name)] t4/t4.vmtx\" -Location (Get-Datacenter DC1) -VMHost host1 | Out-Null");
            // Only the re-registered t4 is a template now.
            Assert.Equal(new[] { "t4" }, Lines(host.Run("Get-Template | ForEach-Object Name")));
            Assert.Empty(host.Run("Get-ChildItem \"vmstore:\\DC1\\$($ds.Name)\\\" | Where-Object Name -eq t1"));
            // A template may not take a name a VM already uses, so one error is expected.
            host.Run("New-Template -VM vm2 -Name vm1 -Location (Get-Datacenter DC1)", out var duplicate);
            Assert.Contains("The name 'vm1' already exists", duplicate.Single().ToString());
        }

        /// <summary>
        /// Lists and removes USB devices added through the API, then adds and removes the host's
        /// passthrough devices.
        /// </summary>
        [Fact]
        public void UsbAndPassthroughDevicesAreListedAddedAndRemoved()
        {
            using var host = Inventory("vc-dev-6");
            // USB devices come onto VMs through the API (with a USB controller): no command adds them.
            host.Run("foreach ($v in Get-VM vm1,vm2) { $spec = New-Object EvteTo.Vim.VirtualMachineConfigSpec; $c = New-Object EvteTo.Vim.VirtualDeviceConfigSpec; $c.Operation = 'add'; $c.Device = New-Object EvteTo.Vim.VirtualUSBController; $c.Device.Key = -1; " +
                "$u = New-Object EvteTo.Vim.VirtualDeviceConfigSpec; $u.Operation = 'add'; $u.Device = New-Object EvteTo.Vim.VirtualUSB; $u.Device.Key = -2; $u.Device.ControllerKey = -1; $w = New-Object EvteTo.Vim.VirtualDeviceConfigSpec; $w.Operation = 'add'; $w.Device = New-Object EvteTo.Vim.VirtualUSB; $w.Device.Key = -3; $w.Device.ControllerKey = -1; $spec.DeviceChange = @($c, $u, $w); $v.ExtensionData.ReconfigVM($spec) }");
            // Each VM has the two USB devices from the spec above, listed per VM.
            Assert.Equal(new[] { "vm1", "vm1", "vm2", "vm2" }, Lines(host.Run("Get-UsbDevice -VM vm1,vm2 | ForEach-Object { $_.Parent.Name }")));
            // Only the first of vm1's devices goes, so one is left for the Id check.
            host.Run("Get-UsbDevice -VM vm1 | Select-Object -First 1 | Remove-UsbDevice -Confirm:$false");
            // Only the part of the remaining Id after its last slash is compared.
            Assert.Equal(new[] { "9001" }, Lines(host.Run("Get-UsbDevice -VM vm1 | ForEach-Object { $_.Id -replace '.*/' }")));
            host.Run("Get-UsbDevice -VM vm1 | Remove-UsbDevice -Confirm:$false");
            // Removing the rest of vm1's devices leaves vm2's two untouched.
            Assert.Equal(new[] { "vm2", "vm2" }, Lines(host.Run("Get-UsbDevice -VM vm1,vm2 | ForEach-Object { $_.Parent.Name }")));

            // The host passes through its spare disk (SCSI) and its SCSI adapter (PCI).
            Assert.Equal(new[] { "/vmfs/devices/disks/mpx.vmhba1:C0:T1:L0", "Stand-in SCSI adapter Enabled" }, Lines(host.Run("Get-PassthroughDevice -VMHost host1 | ForEach-Object { \"$($_.Name) $($_.State)\".Trim() }")));
            // The SCSI device goes to both VMs, and the PCI device to vm1 only.
            host.Run("Add-PassthroughDevice -VM vm1,vm2 -PassthroughDevice (Get-PassthroughDevice -VMHost host1 -Type Scsi) | Out-Null; Add-PassthroughDevice -VM vm1 -PassthroughDevice (Get-PassthroughDevice -VMHost host1 -Type Pci) | Out-Null");
            // vm1 loses its SCSI device and keeps the PCI one.
            host.Run("Get-PassthroughDevice -VM vm1 -Type Scsi | Remove-PassthroughDevice -Confirm:$false");
            Assert.Equal(new[] { "vm1 Stand-in SCSI adapter", "vm2 /vmfs/devices/disks/mpx.vmhba1:C0:T1:L0" }, Lines(host.Run("Get-PassthroughDevice -VM vm1,vm2 | ForEach-Object { \"$($_.VM.Name) $($_.Name)\" }")));
            // On a VM whose one paravirtual controller is full, the device comes on a new one and keeps its own key.
            host.Run("Get-ScsiController -VM vm1 | Set-ScsiController -Type ParaVirtual -Confirm:$false | Out-Null; 1..14 | ForEach-Object { New-HardDisk -VM vm1 -CapacityKB 1024 | Out-Null }");
            // Two controllers show that a new one was added; the key check shows that the device
            // returned is the same one listed on vm1.
            Assert.Equal(new[] { "2 True" }, Lines(host.Run("$d = Add-PassthroughDevice -VM vm1 -PassthroughDevice (Get-PassthroughDevice -VMHost host1 -Type Scsi); \"$(@(Get-ScsiController -VM vm1).Count) $($d.Key -eq (Get-PassthroughDevice -VM vm1 -Type Scsi).Key)\"")));
            host.Run("Get-PassthroughDevice -VM vm2 -Name nosuch", out var unknown);
            // Single() asserts one error for the unknown name.
            Assert.Contains("PassthroughDevice with Name 'nosuch' was not found", unknown.Single().ToString());
        }
    }
}
