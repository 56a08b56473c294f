/*
 * Drives the vi: drive through one connected server: it builds two datacenters and a folder, then
 * walks, lists, moves and renames items with the location cmdlets and checks each path and name.
 * One ModuleHost keeps the session, so the location set by cd in one Run call holds for the next.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>The inventory provider (drives vi:, vis:) against the in-process Vim stand-in.</summary>
    public class ProviderTests
    {
        [Fact]
        public void LocationMovesThroughTheInventoryOfTheLastServer()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-provider-1 -User u -Password p | Out-Null; $dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("New-Datacenter -Name DC2 -Location (Get-Folder -NoRecursion) | Out-Null; New-Folder F1 -Location (Get-Folder vm -Location $dc) | Out-Null");

            // Names are sorted and joined so the check does not depend on listing order; the root
            // lists only the datacenters.
            Assert.Equal(new[] { "vi:/", "DC1,DC2" }, host.Run("cd vi:; $pwd.Path; (dir | % Name | Sort-Object) -join ','").Select(o => o.ToString()).ToArray());
            Assert.Equal(new[] { "vi:/DC1", "datastore,host,network,vm" }, host.Run("cd DC1; $pwd.Path; (dir | % Name | Sort-Object) -join ','").Select(o => o.ToString()).ToArray());
            Assert.Equal(new[] { "vi:/DC1/vm/F1", "vi:/DC1/vm" }, host.Run("cd vm/F1; $pwd.Path; cd ..; $pwd.Path").Select(o => o.ToString()).ToArray());
            // A failed cd reports an error and leaves the location where it was, which the next
            // assertion checks.
            host.Run("cd nosuch", out var notFound);
            Assert.Contains("Cannot find path", notFound.Single().ToString());
            Assert.Equal("vi:/DC1/vm", host.Run("$pwd.Path").Single().ToString());
            host.Run("Add-VMHost h1 -Location DC1 -User root -Password x -Force | Out-Null; New-VM -Name vm1 -VMHost h1 | Out-Null"); // here: a folder is no pool
            // vm1 is created in the vm folder, which is the current location, so Test-Path and
            // Get-Item find it by its bare name. The last string shows it listed under F2 after
            // the move and the rename.
            Assert.Equal(new[] { "True", "vm1", "F2:vm1" }, host.Run("Test-Path vm1; (Get-Item vm1).Name; Move-Item vm1 F1; Rename-Item F1 F2; \"F2:$((dir F2).Name)\"").Select(o => o.ToString()).ToArray());
            // A renamed or moved item is no longer found under its old path.
            Assert.Equal(new[] { "False", "False" }, host.Run("Rename-Item F2 F3; Test-Path F2; Move-Item F3/vm1 .; Test-Path F3/vm1").Select(o => o.ToString()).ToArray());
        }
    }
}
