/*
 * Exercises the module's virtual machine cmdlets end to end: each test builds an inventory with
 * Inventory under its own server name, runs PowerShell scripts through ModuleHost and compares
 * their output, turned into strings by Lines, with the expected arrays. All Run calls of one test
 * share one runspace, so variables set by one script, such as $dc, $h1, $boot, $r or $c, are still
 * set for the next. The one-argument Run throws on any error, so setup steps fail loudly; the
 * two-argument Run hands errors back, and the tests use it wherever an error is the expected
 * result. Expected arrays depend on output order, which is why many scripts end in Sort-Object.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Virtual machines, their power, questions, guests and resources against the in-process Vim stand-in.</summary>
    public class VmTests
    {
        /// <summary>A datacenter with two hosts, vm1 and vm2 on host1, vm3 on host2.</summary>
        private static ModuleHost Inventory(string server)
        {
            // The host is returned undisposed; each caller takes ownership with a using
            // declaration.
            var host = new ModuleHost();
            // Get-Folder -NoRecursion gives the top folder that the datacenter is created in; $dc
            // stays set in the runspace for the next script.
            host.Run("Connect-VIServer " + server + " -User u -Password p | Out-Null; $dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            // -Force is given for both hosts; $h1 and $h2 are kept for the New-VM script that
            // follows.
            host.Run("$h1 = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force; $h2 = Add-VMHost -Name host2 -Location $dc -User root -Password pw -Force");
            // Out-Null leaves the script with no output, so the returned collection is empty.
            host.Run("New-VM -Name vm1 -VMHost $h1 | Out-Null; New-VM -Name vm2 -VMHost $h1 | Out-Null; New-VM -Name vm3 -VMHost $h2 | Out-Null");
            return host;
        }

        /// <summary>
        /// Output items become text in pipeline order, so a multi-item expectation holds only if
        /// the script fixes that order.
        /// </summary>
        private static string[] Lines(System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> output)
        {
            // For the strings the scripts build, ToString gives the text itself, such as
            // "vm1=host3".
            return output.Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void GetVMFiltersByNameLocationDatastoreAndId()
        {
            // Each test uses a server name of its own, so its inventory is built from scratch.
            using var host = Inventory("vc-vm-1");

            // The host is given by name, and only vm3 sits on host2.
            Assert.Equal(new[] { "vm3" }, Lines(host.Run("Get-VM -Location host2 | ForEach-Object Name")));
            // Both VMs of host1 live on host1's datastore; sorting makes the order fixed.
            Assert.Equal(new[] { "vm1", "vm2" }, Lines(host.Run("Get-VM -Datastore (Get-VMHost host1 | Get-Datastore) | Sort-Object Name | ForEach-Object Name")));
            // The Id of vm2 read back through -Id finds vm2 alone.
            Assert.Equal(new[] { "vm2" }, Lines(host.Run("Get-VM -Id (Get-VM vm2).Id | ForEach-Object Name")));
            // Obsolete members read while Get-VM is still writing (down the pipeline) have their values.
            Assert.Equal(new[] { "host1:1" }, Lines(host.Run("Get-VM vm1 | ForEach-Object { $_.Host.Name + ':' + $_.HardDisks.Count }")));
            // A name that matches nothing writes exactly one error and no output.
            host.Run("Get-VM nosuch", out var errors);
            Assert.Contains("VM with Name 'nosuch' was not found", errors.Single().ToString());
        }

        [Fact]
        public void VMsAreCreatedChangedMovedAndRemovedByName()
        {
            using var host = Inventory("vc-vm-2");

            // The leading '' makes + join strings, so NumCpu 2 and MemoryMB 512 give "2:512".
            Assert.Equal(new[] { "2:512" }, Lines(host.Run("New-VM -Name vm4 -VMHost host2 -MemoryMB 512 -NumCpu 2 | ForEach-Object { '' + $_.NumCpu + ':' + $_.MemoryMB }")));
            // vm4 is renamed vm5, but the checks below show its folder on host2's datastore is
            // still called vm4.
            host.Run("Set-VM vm1,vm2 -MemoryMB 1024 -Notes hello -Confirm:$false | Out-Null; Set-VM vm4 -Name vm5 -Confirm:$false | Out-Null");
            // A new VM named as vm5 once was gets its own folder, not vm5's.
            Assert.Equal(new[] { "vm4_1/vm4.vmdk" }, Lines(host.Run("New-VM -Name vm4 -VMHost host2 -DiskMB 10 | Get-HardDisk | ForEach-Object { $_.Filename -replace '^\\[.*\\] ' }; Remove-VM vm4 -DeletePermanently -Confirm:$false")));
            // On host1's datastore, which holds no vm4 folder, it gets vm4 itself.
            Assert.Equal(new[] { "vm4/vm4.vmdk" }, Lines(host.Run("New-VM -Name vm4 -VMHost host1 -DiskMB 10 | Get-HardDisk | ForEach-Object { $_.Filename -replace '^\\[.*\\] ' }; Remove-VM vm4 -DeletePermanently -Confirm:$false")));
            // Move-VM writes the VMs as they are after the move.
            Assert.Equal(new[] { "vm1=host2", "vm2=host2" }, Lines(host.Run("Move-VM vm1,vm2 -Destination host2 -Confirm:$false | ForEach-Object { $_.Name + '=' + $_.VMHost.Name } | Sort-Object")));
            host.Run("Remove-VM vm3 -Confirm:$false; Remove-VM vm5 -DeletePermanently -Confirm:$false");

            // The Set-VM of vm1 and vm2 above gave both 1024 MB and the note "hello".
            Assert.Equal(new[] { "vm1=1024:hello", "vm2=1024:hello" }, Lines(host.Run("Get-VM | Sort-Object Name | ForEach-Object { $_.Name + '=' + $_.MemoryMB + ':' + $_.Notes }")));
            // Renaming onto a name already in use is refused with one error.
            host.Run("Set-VM vm2 -Name vm1 -Confirm:$false", out var errors);
            Assert.Contains("The name 'vm1' already exists", errors.Single().ToString());
            // The .vmx file of a VM in the inventory is refused as registered already.
            host.Run("New-VM -VMFilePath (Get-VM vm1).ExtensionData.Config.Files.VmPathName -VMHost host2", out var registered);
            // The path read from vm1's own config is refused with a single error.
            Assert.Contains("vm1.vmx is already registered", registered.Single().ToString());
            // The same path in another datacenter names another datastore's file: it is registered there, with what that file holds.
            host.Run("$dcb = New-Datacenter DCB -Location (Get-Folder -NoRecursion); Add-VMHost hb -Location $dcb -User root -Password pw -Force | Out-Null; New-Datastore -Nfs -VMHost host2 -Name nfsq -NfsHost qa -Path /qa | Out-Null; New-Datastore -Nfs -VMHost hb -Name nfsq -NfsHost qb -Path /qb | Out-Null; " +
                     "New-VM -Name q -VMHost host2 -Datastore (Get-Datastore nfsq -VMHost host2) | Out-Null; New-VM -Name q -VMHost hb -Datastore (Get-Datastore nfsq -VMHost hb) -MemoryMB 512 | Remove-VM -Confirm:$false");
            // The q registered on hb reports 512 MB, which matches the q that was created on hb
            // and removed without deleting its files, not the q on host2.
            Assert.Equal(new[] { "hb:512" }, Lines(host.Run("New-VM -VMFilePath '[nfsq] q/q.vmx' -VMHost hb | ForEach-Object { $_.VMHost.Name + ':' + $_.MemoryMB }; Get-VM q | Remove-VM -DeletePermanently -Confirm:$false")));
            // Move-VM given only -DiskStorageFormat has nowhere to go and writes one error.
            host.Run("Move-VM vm1 -DiskStorageFormat Thin", out var nowhere);
            Assert.Contains("Specify a destination or a datastore", nowhere.Single().ToString());
            // A clone into a datastore cluster goes on a datastore of it.
            Assert.Equal(new[] { "[nfs1] vm6/vm6.vmdk" }, Lines(host.Run("New-Datastore -VMHost host1 -Name nfs1 -Nfs -NfsHost n1 -Path /e | Out-Null; New-DatastoreCluster -Name DSC1 -Location DC1 | Set-DatastoreCluster -SdrsAutomationLevel Manual | Out-Null; Get-Datastore nfs1 | Move-Datastore -Destination DSC1 | Out-Null; New-VM -Name vm6 -VM vm1 -VMHost host1 -Datastore DSC1 | Get-HardDisk | ForEach-Object Filename")));
            // The clone is removed together with its files once its disk path is checked.
            host.Run("Remove-VM vm6 -DeletePermanently -Confirm:$false");
            // Piped VMs move with a rule into a datastore cluster given by name.
            Assert.Equal(new[] { "nfs1", "nfs1" }, Lines(host.Run("$r = New-Object EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.SdrsVMAntiAffinityRule -ArgumentList (,[EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine[]](Get-VM vm1,vm2)); Get-VM vm1,vm2 | Move-VM -Datastore DSC1 -AdvancedOption $r | Get-Datastore | ForEach-Object Name")));
            // A plain datastore given by name beside piped VMs is refused with a rule, as when given alone: no VM moves.
            host.Run("Get-VM vm1,vm2 | Move-VM -Datastore (Get-VMHost host1 | Get-Datastore | Where-Object Name -ne nfs1).Name -AdvancedOption $r", out var plain);
            // $r is the anti-affinity rule set by the script before; it is refused here because
            // the datastore named is not a datastore cluster.
            Assert.Contains("Advanced options can be used only with a datastore cluster", plain.Single().ToString());
            // Both VMs are still on nfs1, where the previous move into DSC1 put them.
            Assert.Equal(new[] { "nfs1", "nfs1" }, Lines(host.Run("Get-VM vm1,vm2 | ForEach-Object { ($_ | Get-Datastore).Name }")));
            // C1 has DRS enabled and vm1 is powered off; New-Cluster itself writes no error, so
            // the single error comes from Move-VM.
            host.Run("New-Cluster C1 -Location DC1 -DrsEnabled | Out-Null; Move-VM vm1 -Destination C1 -Confirm:$false", out var drs);
            Assert.Contains("VM 'vm1' must be powered on to move into this DRS cluster", drs.Single().ToString());
            // Powered on, they go onto the cluster's host.
            host.Run("Add-VMHost -Name host3 -Location C1 -User root -Password pw -Force | Out-Null; Start-VM vm1,vm2 | Out-Null; Move-VM vm1,vm2 -Destination C1 -Confirm:$false | Out-Null");
            // host3 is the only host of C1, so both powered-on VMs land on it.
            Assert.Equal(new[] { "vm1=host3", "vm2=host3" }, Lines(host.Run("Get-Cluster C1 | Get-VM | ForEach-Object { $_.Name + '=' + $_.VMHost.Name } | Sort-Object")));
            // Moved between pools by pipeline, each VM written shows the pool it went into.
            Assert.Equal(new[] { "RP1", "RP1", "Resources", "Resources", "RP1", "RP1" }, Lines(host.Run("New-ResourcePool -Name RP1 -Location C1 | Out-Null; foreach ($p in 'RP1', 'Resources', 'RP1') { Get-VM vm1,vm2 | Move-VM -Destination (Get-ResourcePool $p -Location C1) | ForEach-Object { $_.ResourcePool.Name } }")));
        }

        [Fact]
        public void VMsArePoweredAndTheirPendingQuestionIsAnswered()
        {
            // The three VMs start powered off.
            using var host = Inventory("vc-vm-3");

            // Start-VM writes each VM in its state after power-on.
            Assert.Equal(new[] { "PoweredOn", "PoweredOn" }, Lines(host.Run("Start-VM vm1,vm2 | ForEach-Object PowerState")));
            Assert.Equal(new[] { "Suspended" }, Lines(host.Run("Suspend-VM vm1 -Confirm:$false | ForEach-Object PowerState")));
            // $boot keeps vm2's boot time from before the restart for the next script to compare.
            Assert.Equal(new[] { "PoweredOn" }, Lines(host.Run("$boot = (Get-VM vm2).ExtensionData.Runtime.BootTime; Restart-VM vm2 -Confirm:$false | ForEach-Object PowerState")));
            // The leading '' turns the comparison's boolean into the text "True".
            Assert.Equal(new[] { "True" }, Lines(host.Run("'' + ((Get-VM vm2).ExtensionData.Runtime.BootTime -gt $boot)")));
            // With -RunAsync the output is the task, and the task's Name is the API method it
            // runs.
            Assert.Equal(new[] { "PowerOnVM_Task" }, Lines(host.Run("(Start-VM vm3 -RunAsync).Name")));
            // vm1, suspended above, and vm2 both end powered off.
            Assert.Equal(new[] { "PoweredOff", "PoweredOff" }, Lines(host.Run("Stop-VM vm1,vm2 -Confirm:$false | ForEach-Object PowerState")));
            // Kill powers the VM off, deletes its files and takes it out of the inventory.
            host.Run("Stop-VM vm3 -Kill -Confirm:$false");
            // vm3 no longer appears after the kill.
            Assert.Equal(new[] { "vm1", "vm2" }, Lines(host.Run("Get-VM | Sort-Object Name | ForEach-Object Name")));
            // vm2 is already off, so stopping it again fails because of its power state.
            host.Run("Stop-VM vm2 -Confirm:$false", out var errors);
            Assert.Contains("cannot be performed in the current state (poweredOff)", errors.Single().ToString());

            // Files moved to another datastore: the next power-on asks whether the VM was moved or copied.
            host.Run("$ds = Get-VMHost host2 | Get-Datastore; Move-VM vm1,vm2 -Datastore $ds -Confirm:$false | Out-Null; $uuid = (Get-VM vm1).ExtensionData.Config.Uuid; Start-VM vm1,vm2 | Out-Null");
            Assert.Equal(new[] { "vm1:I copied it", "vm2:I copied it" }, Lines(host.Run("Get-VMQuestion | Sort-Object VM | ForEach-Object { $_.VM.Name + ':' + $_.DefaultOption.Label }")));
            // vm1 takes the default answer and vm2's question is cancelled, so no question is left
            // pending.
            host.Run("Get-VMQuestion -VM vm1 | Set-VMQuestion -DefaultOption -Confirm:$false; Get-VMQuestion -VM vm2 | Set-VMQuestion -Option Cancel -Confirm:$false");
            Assert.Empty(host.Run("Get-VMQuestion"));
            // Answering "copied" gave vm1 a new UUID and let it power on, while the cancelled vm2
            // stayed off.
            Assert.Equal(new[] { "True:PoweredOn:PoweredOff" }, Lines(host.Run("'' + ($uuid -ne (Get-VM vm1).ExtensionData.Config.Uuid) + ':' + (Get-VM vm1).PowerState + ':' + (Get-VM vm2).PowerState")));
        }
        [Fact]
        public void GuestsWithRunningToolsAreReadRestartedSuspendedAndShutDown()
        {
            // vm1, vm2 and vm3 start here on host1 and host2.
            using var host = Inventory("vc-vm-4");
            host.Run("Start-VM vm1,vm2,vm3 | Out-Null; Mount-Tools vm1,vm2");

            // A VM made by New-VM with no guest id shows up as a Windows guest with one NIC and
            // one disk.
            Assert.Equal(new[] { "vm1=windowsGuest:1:1", "vm2=windowsGuest:1:1" }, Lines(host.Run("Get-VMGuest vm1,vm2 | ForEach-Object { $_.VM.Name + '=' + $_.GuestFamily + ':' + $_.Nics.Count + ':' + $_.Disks.Count }")));
            // A guest NIC of a disconnected adapter is not connected.
            Assert.Equal(new[] { "False" }, Lines(host.Run("Get-NetworkAdapter -VM vm2 | Set-NetworkAdapter -Connected:$false -Confirm:$false | Out-Null; '' + (Get-VMGuest vm2).Nics[0].Connected")));
            // A disk added to the running VM is a disk of its guest.
            Assert.Equal(new[] { "2" }, Lines(host.Run("New-HardDisk -VM vm1 -CapacityKB 1024 | Out-Null; '' + (Get-VMGuest vm1).Disks.Count")));
            // The result is saved as text in $rebooted, because vm1 is shut down by the next
            // script before it is read.
            host.Run("$boot = (Get-VM vm1).ExtensionData.Runtime.BootTime; Restart-VMGuest vm1 -Confirm:$false | Out-Null; $rebooted = '' + ((Get-VM vm1).ExtensionData.Runtime.BootTime -gt $boot)");
            host.Run("Suspend-VMGuest vm2 -Confirm:$false | Out-Null; Shutdown-VMGuest vm1 -Confirm:$false | Out-Null");
            // vm1's boot time after Restart-VMGuest was later than before it.
            Assert.Equal(new[] { "True" }, Lines(host.Run("$rebooted")));

            // vm3 was never touched by the guest commands, so it stays on.
            Assert.Equal(new[] { "vm1=PoweredOff", "vm2=Suspended", "vm3=PoweredOn" }, Lines(host.Run("Get-VM | Sort-Object Name | ForEach-Object { $_.Name + '=' + $_.PowerState }")));
            // The guest of vm3 cannot be shut down because its tools never started.
            host.Run("Shutdown-VMGuest vm3 -Confirm:$false", out var errors);
            Assert.Contains("tools are not running", errors.Single().ToString());
        }

        [Fact]
        public void ToolsAreMountedWaitedForUpdatedAndDismounted()
        {
            using var host = Inventory("vc-vm-5");
            host.Run("Start-VM vm1,vm2 | Out-Null");

            // Mounting the tools installer is the step that lets Wait-Tools below find running
            // tools.
            host.Run("Mount-Tools vm1,vm2");
            // Wait-Tools writes each VM whose tools became ready within five seconds.
            Assert.Equal(new[] { "vm1", "vm2" }, Lines(host.Run("Wait-Tools -VM vm1,vm2 -TimeoutSeconds 5 | Sort-Object Name | ForEach-Object Name")));
            host.Run("Update-Tools vm1,vm2 -NoReboot; Dismount-Tools vm1,vm2");

            // Both VMs have current, running tools and no installer still mounted.
            Assert.Equal(new[] { "toolsOk:guestToolsCurrent:False", "toolsOk:guestToolsCurrent:False" }, Lines(host.Run("Get-VM vm1,vm2 | ForEach-Object { '' + $_.ExtensionData.Guest.ToolsStatus + ':' + $_.ExtensionData.Guest.ToolsVersionStatus + ':' + $_.ExtensionData.Runtime.ToolsInstallerMounted }")));
            // Stop-VM's output is dropped, so the one error is Mount-Tools refusing the
            // powered-off vm2.
            host.Run("Stop-VM vm2 -Confirm:$false | Out-Null; Mount-Tools vm2", out var errors);
            Assert.Contains("current state (poweredOff)", errors.Single().ToString());
        }

        [Fact]
        public void ScriptsRunAndFilesAreCopiedInTheGuestFolder()
        {
            // The datacenter's VMs are here as well, and vm3 later serves as a VM whose tools do
            // not run.
            using var host = Inventory("vc-vm-6");
            // lx1 gets two 100 MB disks and lx2 the default disk; both have running tools for the
            // guest operations below.
            host.Run("New-VM -Name lx1 -VMHost host1 -GuestId rhel6_64Guest -DiskMB 100,100 | Out-Null; New-VM -Name lx2 -VMHost host1 -GuestId rhel6_64Guest | Out-Null; Start-VM lx1,lx2 | Out-Null; Mount-Tools lx1,lx2");
            // A new GUID in "N" form, 32 hex digits, gives a temp folder that no earlier run has
            // used.
            var local = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vc-vm-6-" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(local);
            // "from host" is 9 bytes, the figure the free-space checks below look for.
            System.IO.File.WriteAllText(System.IO.Path.Combine(local, "in.txt"), "from host");

            // The trailing slash on /home/ makes it the folder the file is copied into, on both
            // guests.
            host.Run("Copy-VMGuestFile -Source '" + local + "/in.txt' -Destination /home/ -VM lx1,lx2 -LocalToGuest -GuestUser root -GuestPassword pw");
            // The Bash script prints the copied file, writes out.txt in its working folder and
            // exits with code 2; each VM's result gives its exit code and trimmed output.
            var output = Lines(host.Run("Invoke-VMScript -VM lx1,lx2 -ScriptText 'cat home/in.txt; echo out > out.txt; exit 2' -ScriptType Bash -GuestUser root -GuestPassword pw | ForEach-Object { $_.ExitCode.ToString() + ':' + $_.ScriptOutput.Trim() }"));
            // The file is fetched from /, so the script's working folder was the guest's root.
            host.Run("Copy-VMGuestFile -Source /out.txt -Destination '" + local + "/' -VM lx2 -GuestToLocal -GuestUser root -GuestPassword pw");

            // Each guest ran the script, and the exit code 2 came back.
            Assert.Equal(new[] { "2:from host", "2:from host" }, output);
            // The file written in the guest came back to the local folder with its content.
            Assert.Equal("out", System.IO.File.ReadAllText(System.IO.Path.Combine(local, "out.txt")).Trim());
            // The guest's disk has the copied files' bytes less free.
            Assert.Equal(new[] { "True", "False" }, Lines(host.Run("(Get-VMGuest lx1).Disks | ForEach-Object { '' + ($_.Capacity - $_.FreeSpace -ge 9) }")));
            // A file is on the disk of the longest path it begins with.
            Assert.Equal(new[] { "0", "9" }, Lines(host.Run("$free = (Get-VMGuest lx1).Disks[0].FreeSpace; Copy-VMGuestFile -Source '" + local + "/in.txt' -Destination /disk1/ -VM lx1 -LocalToGuest -GuestUser root -GuestPassword pw; $d = (Get-VMGuest lx1).Disks; $free - $d[0].FreeSpace; $d[1].Capacity - $d[1].FreeSpace")));
            // Only the file named is copied, not the other entries of its folder.
            Assert.Equal(new[] { "in.txt", "out.txt" }, System.IO.Directory.GetFileSystemEntries(local).Select(System.IO.Path.GetFileName).OrderBy(n => n).ToArray());
            // A missing guest file is reported once, with its guest path.
            host.Run("Copy-VMGuestFile -Source /nosuch.txt -Destination '" + local + "/' -VM lx1 -GuestToLocal -GuestUser root -GuestPassword pw", out var errors);
            // The path quoted in the message is the guest path as given.
            Assert.Contains("File '/nosuch.txt' does not exist", errors.Single().ToString());
            // A file already in the guest is not overwritten without -Force.
            host.Run("Copy-VMGuestFile -Source '" + local + "/in.txt' -Destination /home/ -VM lx1 -LocalToGuest -GuestUser root -GuestPassword pw", out var exists);
            // in.txt was copied to /home/ on lx1 before, so without -Force the second copy fails.
            Assert.Contains("already exists", exists.Single().ToString());
            // A script in a VM whose tools do not run is refused as such once the tools wait is over.
            host.Run("Invoke-VMScript -VM vm3 -ScriptText 'echo x' -GuestUser root -GuestPassword pw -ToolsWaitSecs 0", out var noTools);
            // A zero wait means no waiting, and vm3's tools were never mounted.
            Assert.Contains("tools of the guest were not ready", noTools.Single().ToString());
            // A Windows guest has the drives of its disks: a folder is made on C: without -Force.
            Assert.Equal(new[] { "9" }, Lines(host.Run("Start-VM vm1 | Out-Null; Mount-Tools vm1; Copy-VMGuestFile -Source '" + local + "/in.txt' -Destination 'C:\\temp\\' -VM vm1 -LocalToGuest -GuestUser root -GuestPassword pw; $d = (Get-VMGuest vm1).Disks[0]; $d.Capacity - $d.FreeSpace")));
            // Back from the Windows guest, a file named alone is copied.
            host.Run("Copy-VMGuestFile -Source 'C:\\temp\\in.txt' -Destination '" + local + "/win/' -VM vm1 -GuestToLocal -Force -GuestUser root -GuestPassword pw");
            // The win folder did not exist locally and was created for the copied file.
            Assert.Equal("from host", System.IO.File.ReadAllText(System.IO.Path.Combine(local, "win", "in.txt")));
            // The temp folder is removed with everything copied into it.
            System.IO.Directory.Delete(local, true);
        }
        [Fact]
        public void ResourceAllocationAndStartPoliciesAreReadAndSet()
        {
            // vm1 and vm2 share host1 and vm3 is on host2; the start-policy steps below depend on
            // this split.
            using var host = Inventory("vc-vm-7");

            host.Run("Get-VMResourceConfiguration vm1,vm2 | Set-VMResourceConfiguration -CpuReservationMhz 500 -MemLimitMB 200 -CpuSharesLevel High | Out-Null");
            // Only vm2's disks are set to Low, so vm1's first disk keeps Normal.
            host.Run("Get-VMResourceConfiguration vm2 | Set-VMResourceConfiguration -Disk (Get-HardDisk -VM vm2) -DiskSharesLevel Low | Out-Null");
            // vm1 and vm2 both have the reservation, limit and shares set above, and differ only
            // in disk shares.
            Assert.Equal(new[] { "vm1=500:200:2000:Normal", "vm2=500:200:2000:Low" }, Lines(host.Run("Get-VMResourceConfiguration vm1,vm2 | ForEach-Object { $_.VM.Name + '=' + $_.CpuReservationMhz + ':' + $_.MemLimitMB + ':' + $_.NumCpuShares + ':' + $_.DiskResourceConfiguration[0].DiskSharesLevel }")));
            // A negative reservation is refused with one error.
            host.Run("Get-VMResourceConfiguration vm1 | Set-VMResourceConfiguration -MemReservationMB -5", out var negative);
            Assert.Contains("The memory reservation cannot be negative", negative.Single().ToString());

            // Before auto-start is enabled on the host, setting a VM's start action fails with an
            // error that names the host's auto-start manager.
            host.Run("Get-VMStartPolicy -VM vm1 | Set-VMStartPolicy -StartAction PowerOn", out var errors);
            Assert.Contains("auto-start manager of host", errors.Single().ToString());
            // Enabling auto-start with a 60 s delay on both hosts lets the VM policies below be
            // set.
            host.Run("Get-VMHostStartPolicy -VMHost host1,host2 | Set-VMHostStartPolicy -Enabled:$true -StartDelay 60 | Out-Null");
            // Both VMs are set to power on with their own 30 s delay.
            host.Run("Get-VMStartPolicy -VM vm1,vm2 | Set-VMStartPolicy -StartAction PowerOn -StartDelay 30 | Out-Null");
            Assert.Equal(new[] { "True:60", "True:60" }, Lines(host.Run("Get-VMHostStartPolicy -VMHost host1,host2 | ForEach-Object { '' + $_.Enabled + ':' + $_.StartDelay }")));
            // vm3 was never set, so it has no start action and shows the host's 60 s delay.
            Assert.Equal(new[] { "vm1=PowerOn:30", "vm2=PowerOn:30", "vm3=None:60" }, Lines(host.Run("Get-VMStartPolicy -VM vm1,vm2,vm3 | ForEach-Object { $_.VM.Name + '=' + $_.StartAction + ':' + $_.StartDelay }")));
            // A VM moved to another host or removed leaves its host's auto-start order.
            Assert.Equal(new[] { "vm1=None", "vm3=None" }, Lines(host.Run("Move-VM vm1 -Destination host2 | Out-Null; Remove-VM vm2 -Confirm:$false; Get-VMStartPolicy -VMHost host1,host2 | ForEach-Object { $_.VM.Name + '=' + $_.StartAction } | Sort-Object")));
            // So does one made a template.
            Assert.Equal(new[] { "vm3=None" }, Lines(host.Run("Get-VMStartPolicy -VM vm1 | Set-VMStartPolicy -StartAction PowerOn | Out-Null; Set-VM vm1 -ToTemplate -Confirm:$false | Out-Null; Get-VMStartPolicy -VMHost host2 | ForEach-Object { $_.VM.Name + '=' + $_.StartAction }")));
            // An explicit delay and inheriting the host's delay exclude each other.
            host.Run("Get-VMStartPolicy -VM vm3 | Set-VMStartPolicy -StartDelay 5 -InheritStartDelayFromHost", out var both);
            // The parameter clash comes back as a single error.
            Assert.Contains("StartDelay and InheritStartDelayFromHost cannot be used together", both.Single().ToString());
        }
        [Fact]
        public void GuestInterfacesAndRoutesAreReadAndSetByTheGuestScripts()
        {
            using var host = Inventory("vc-vm-8");
            // $c holds the guest credentials, splatted into every later guest call in this
            // runspace.
            host.Run("New-VM -Name lx1 -VMHost host1 -GuestId rhel6_64Guest | Out-Null; New-VM -Name lx2 -VMHost host1 -GuestId rhel6_64Guest | Out-Null; Start-VM lx1,lx2 | Out-Null; Mount-Tools lx1,lx2; $c = @{ GuestUser = 'root'; GuestPassword = 'pw' }");

            host.Run("Get-VMGuestNetworkInterface -VM lx1 @c | Set-VMGuestNetworkInterface -IPPolicy Static -Ip 192.168.1.10 -Netmask 255.255.255.0 -Gateway 192.168.1.1 @c | Out-Null");
            host.Run("Get-VMGuestNetworkInterface -VM lx2 @c | Set-VMGuestNetworkInterface -IPPolicy Static -Ip 10.1.1.5 -Netmask 255.255.0.0 -Gateway 10.1.1.1 @c | Out-Null");
            // Each guest has one interface, eth0, tied to the VM's first network adapter.
            Assert.Equal(new[] { "lx1=eth0:Static:192.168.1.10:Network adapter 1", "lx2=eth0:Static:10.1.1.5:Network adapter 1" }, Lines(host.Run("Get-VMGuestNetworkInterface -VM lx1,lx2 @c | ForEach-Object { $_.VM.Name + '=' + $_.Name + ':' + $_.IPPolicy + ':' + $_.Ip + ':' + $_.NetworkAdapter.Name } | Sort-Object")));
            // Get-VMGuest reports the addresses that were just set through the guest scripts.
            Assert.Equal(new[] { "lx1 192.168.1.10", "lx2 10.1.1.5" }, Lines(host.Run("Get-VMGuest lx1,lx2 | ForEach-Object { $_.VM.Name + ' ' + $_.IPAddress } | Sort-Object")));
            // A guest shut down reports no address.
            Assert.Equal(new[] { "lx2 0" }, Lines(host.Run("Shutdown-VMGuest lx2 -Confirm:$false | ForEach-Object { $_.VM.Name + ' ' + $_.IPAddress.Count }; Start-VM lx2 | Out-Null")));

            // lx1's route gives no interface, while lx2's names eth0; each gateway lies in its
            // guest's subnet.
            host.Run("New-VMGuestRoute -VM lx1 -Destination 10.0.0.0 -Netmask 255.0.0.0 -Gateway 192.168.1.254 @c | Out-Null; New-VMGuestRoute -VM lx2 -Destination 172.16.0.0 -Netmask 255.240.0.0 -Gateway 10.1.1.254 -Interface eth0 @c | Out-Null");
            // The same route again is refused by the guest, as a second route add is.
            host.Run("New-VMGuestRoute -VM lx1 -Destination 10.0.0.0 -Netmask 255.0.0.0 -Gateway 192.168.1.254 @c", out var twice);
            // A second add of the same route fails with one error.
            Assert.Contains("The route to 10.0.0.0 through 192.168.1.254 already exists", twice.Single().ToString());
            // Only the persistent routes are the ones added above.
            Assert.Equal(new[] { "lx1=10.0.0.0/255.0.0.0>192.168.1.254", "lx2=172.16.0.0/255.240.0.0>10.1.1.254" }, Lines(host.Run("Get-VMGuestRoute -VM lx1,lx2 @c | Where-Object Persistent | ForEach-Object { $_.VM.Name + '=' + $_.Destination + '/' + $_.Netmask + '>' + $_.Gateway } | Sort-Object")));
            // Removing the routes through the pipeline deletes the persistent ones only.
            host.Run("Get-VMGuestRoute -VM lx1,lx2 @c | Where-Object Persistent | Remove-VMGuestRoute @c -Confirm:$false");
            // Four routes remain across both guests, and none of them is persistent.
            Assert.Equal(new[] { "4:0" }, Lines(host.Run("$r = @(Get-VMGuestRoute -VM lx1,lx2 @c); '' + $r.Count + ':' + @($r | Where-Object Persistent).Count")));
            host.Run("New-VMGuestRoute -VM lx2 -Destination 172.17.0.0 -Netmask 255.255.0.0 -Gateway 9.9.9.9 @c", out var errors);
            // The error names the unreachable gateway.
            Assert.Contains("No network interface of the guest reaches the gateway 9.9.9.9", errors.Single().ToString());
            // The gateway can be reached, but the named interface does not exist.
            host.Run("New-VMGuestRoute -VM lx2 -Destination 172.17.0.0 -Netmask 255.255.0.0 -Gateway 10.1.1.254 -Interface eth9 @c", out var noInterface);
            // The missing interface is named in the error.
            Assert.Contains("The guest has no network interface eth9", noInterface.Single().ToString());
            // An empty gateway clears the interface's gateway.
            Assert.Equal(new[] { "lx2=10.1.1.5:" }, Lines(host.Run("Get-VMGuestNetworkInterface -VM lx2 @c | Set-VMGuestNetworkInterface -Gateway '' @c | ForEach-Object { $_.VM.Name + '=' + $_.Ip + ':' + $_.DefaultGateway }")));
            // An empty DNS server clears the list.
            Assert.Equal(new[] { "8.8.8.8", "" }, Lines(host.Run("Get-VMGuestNetworkInterface -VM lx2 @c | Set-VMGuestNetworkInterface -Dns 8.8.8.8 @c | ForEach-Object { $_.Dns -join ',' }; Get-VMGuestNetworkInterface -VM lx2 @c | Set-VMGuestNetworkInterface -Dns '' @c | ForEach-Object { $_.Dns -join ',' }")));
            // A VM of the same .vmx path on a second server has a guest of its own.
            host.Run("$s1 = $global:DefaultVIServer; Set-PowerCLIConfiguration -DefaultVIServerMode Multiple -Scope Session -Confirm:$false | Out-Null; $s2 = Connect-VIServer vc-vm-8b -User u -Password p; $d2 = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion -Server $s2) -Server $s2; New-VM -Name lx1 -VMHost (Add-VMHost -Name host1 -Location $d2 -User root -Password pw -Force -Server $s2) -GuestId rhel6_64Guest -Server $s2 | Out-Null");
            Assert.Equal(new[] { "lx1 192.168.1.10" }, Lines(host.Run("Get-VMGuest -VM (Get-VM lx1 -Server $s1) | ForEach-Object { $_.VM.Name + ' ' + $_.IPAddress }")));
        }
    }
}
