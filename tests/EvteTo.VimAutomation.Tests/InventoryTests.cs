/*
 * Checks tasks and generic inventory cmdlets, each test in a session of its own. One test starts
 * VM creations with -RunAsync, waits for them, then tries to stop finished tasks and a running
 * clone. The other moves VMs, a host and a cluster between containers with Move-Inventory and
 * deletes items with Remove-Inventory.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Tasks and generic inventory items against the in-process Vim stand-in.</summary>
    public class InventoryTests
    {
        [Fact]
        public void RunAsyncTasksAreListedAndWaitedForAndCompletedOnesCannotBeStopped()
        {
            using var host = new ModuleHost();
            host.Run("$s = Connect-VIServer vc-tasks -User u -Password p");
            host.Run("$dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force");

            // -RunAsync makes New-VM return its task at once; both tasks are gathered into one
            // array for Wait-Task.
            host.Run("$tasks = @(New-VM -Name vm1 -VMHost $h -RunAsync; New-VM -Name vm2 -VMHost $h -RunAsync)");
            // Wait-Task returns the results of the tasks, the new VMs, while the tasks themselves
            // keep the name CreateVM_Task.
            var names = host.Run("Wait-Task -Task $tasks | Sort-Object Name | ForEach-Object { $_.Name }");
            Assert.Equal(new[] { "vm1", "vm2" }, names.Select(o => o.ToString()).ToArray());
            Assert.Equal(new[] { "CreateVM_Task", "CreateVM_Task" }, host.Run("$tasks | ForEach-Object { $_.Name }").Select(o => o.ToString()).ToArray());
            var created = host.Run("Get-Task -Server vc-tasks -Status Success | Where-Object Name -eq CreateVM_Task");
            Assert.Equal(2, created.Count);

            // Both create tasks have finished, so stopping them yields one cannot-be-cancelled
            // error each.
            host.Run("Get-Task -Server $s -Status Success | Where-Object Name -eq CreateVM_Task | Stop-Task -Confirm:$false", out var errors);
            Assert.Equal(2, errors.Length);
            Assert.All(errors, e => Assert.Contains("cannot be cancelled", e.ToString()));
            // A clone still copies its disks after New-VM returns: stopped, it ends cancelled and makes no VM.
            host.Run("New-VM -Name vm3 -VM vm1 -VMHost $h -RunAsync | Stop-Task -Confirm:$false; Start-Sleep 1");
            // The Start-Sleep in the step above gives the stopped clone time to end before
            // Get-Task reads its state and cancelled flag.
            Assert.Equal(new[] { "Error:True", "vm1,vm2" }, host.Run("Get-Task -Server $s | Where-Object Name -eq CloneVM_Task | ForEach-Object { '' + $_.State + ':' + $_.ExtensionData.Info.Cancelled }; (Get-VM | Sort-Object Name | ForEach-Object Name) -join ','").Select(o => o.ToString()).ToArray());
        }

        [Fact]
        public void InventoryItemsAreMovedIntoAFolderAndRemoved()
        {
            using var host = new ModuleHost();
            host.Run("$s = Connect-VIServer vc-inventory -User u -Password p");
            host.Run("$dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force");
            host.Run("New-VM -Name vm1 -VMHost $h | Out-Null; New-VM -Name vm2 -VMHost $h | Out-Null");
            host.Run("$f = New-Folder -Name F1 -Location (Get-Folder vm)");

            // Get-Inventory finds both VMs by name whatever their type, and each moved item
            // reports F1 as its folder; the result is sorted because the order of the two is not
            // asserted.
            var moved = host.Run("Move-Inventory -Item (Get-Inventory -Server $s -Name vm1,vm2) -Destination $f | ForEach-Object { $_.Name + '@' + $_.Folder.Name }");
            Assert.Equal(new[] { "vm1@F1", "vm2@F1" }, moved.Select(o => o.ToString()).OrderBy(s => s).ToArray());

            // Remove-Inventory deletes the VMs themselves, so Get-VM on the server is empty
            // afterwards.
            host.Run("Remove-Inventory -Item (Get-Inventory -Server $s -Name vm1,vm2) -Confirm:$false");
            Assert.Empty(host.Run("Get-VM -Server $s"));
            host.Run("Get-Inventory -Server $s -Name nosuch", out var notFound);
            Assert.Contains("Inventory with Name 'nosuch' was not found", notFound.Single().ToString());
            // A host moved into the cluster it is in stays there.
            Assert.Equal("host1@C1", host.Run("$c = New-Cluster C1 -Location $dc; Move-Inventory -Item $h -Destination $c | Out-Null; Move-Inventory -Item host1 -Destination $c | % { $_.Name + '@' + $_.Parent.Name }").Single().ToString());
            // A moved cluster is written in its new folder.
            Assert.Equal("C1@F2", host.Run("$f2 = New-Folder -Name F2 -Location (Get-Folder host); Move-Inventory -Item C1 -Destination $f2 | % { $_.Name + '@' + $_.ParentFolder.Name }").Single().ToString());
        }
    }
}
