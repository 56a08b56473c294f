using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Datacenters and folders against the in-process Vim stand-in.</summary>
    public class FolderTests
    {
        [Fact]
        public void DatacentersAreCreatedRenamedMovedAndRemovedByName()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-dc -User u -Password p | Out-Null; $root = Get-Folder -NoRecursion");
            host.Run("New-Datacenter DC1 -Location $root | Out-Null; New-Datacenter DC2 -Location $root | Out-Null; New-Folder F1 -Location $root | Out-Null");

            // A path not found once is found once its datacenter is made.
            Assert.Equal(new[] { "False", "True" }, host.Run("Test-Path vis:\\vc-dc@443\\DC9; New-Datacenter DC9 -Location $root | Out-Null; Test-Path vis:\\vc-dc@443\\DC9; Remove-Datacenter DC9 -Confirm:$false").Select(o => o.ToString()).ToArray());
            host.Run("Set-Datacenter DC2 -Name DC3 | Out-Null; Move-Datacenter DC1 -Destination F1 | Out-Null");

            Assert.Equal("F1", host.Run("(Get-Datacenter DC1).ParentFolder.Name").Single().ToString());
            host.Run("Remove-Datacenter DC3 -Confirm:$false");
            Assert.Equal(new[] { "DC1" }, host.Run("Get-Datacenter | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // Two hosts, or two clusters, of one datacenter give it once.
            host.Run("'h1', 'h2' | ForEach-Object { Add-VMHost $_ -Location DC1 -User root -Password p -Force | Out-Null }; New-Cluster C1 -Location DC1 | Out-Null; New-Cluster C2 -Location DC1 | Out-Null");
            Assert.Equal(new[] { "DC1", "DC1" }, host.Run("Get-Datacenter -VMHost h1,h2; Get-Datacenter -Cluster C1,C2").Select(o => o.ToString()).ToArray());
            host.Run("Get-Datacenter nosuch", out var notFound);
            Assert.Contains("Datacenter with Name 'nosuch' was not found", notFound.First().ToString());
            // A host reached directly keeps its one datacenter.
            host.Run("Connect-VIServer esx-dc-1 -User root -Password p | Out-Null; New-Datacenter DC4 -Location (Get-Folder -NoRecursion -Server esx-dc-1) -Server esx-dc-1", out var direct);
            Assert.Contains("host reached directly has one datacenter", direct.Single().ToString());
            host.Run("Get-Datacenter -Server esx-dc-1 | Remove-Datacenter -Confirm:$false", out var removed);
            Assert.True(removed.Length == 1 && host.Run("Get-VMHost -Server esx-dc-1").Count == 1, string.Join("|", removed.Select(e => e.ToString())));
            // A Uid given as id is looked for on its own server only (two servers' datacenters have the same id).
            host.Run("Set-PowerCLIConfiguration -DefaultVIServerMode Multiple -Scope Session -Confirm:$false | Out-Null; 'vc-dc-2', 'vc-dc-3' | % { Connect-VIServer $_ -User u -Password p | Out-Null; New-Datacenter DCU -Location (Get-Folder -NoRecursion -Server $_) -Server $_ | Out-Null }");
            Assert.Equal(new[] { "True" }, host.Run("Get-Datacenter -Id (Get-Datacenter DCU -Server vc-dc-3).Uid | % { $_.Uid -like '*@vc-dc-3:*' }").Select(o => o.ToString()).ToArray());
            // Uids of two servers give each its own server's object; one of a server not worked on (or not connected) is not found.
            host.Run("New-Datacenter DCV -Location (Get-Folder -NoRecursion -Server vc-dc-2) -Server vc-dc-2 | Out-Null; New-Datacenter DCV -Location (Get-Folder -NoRecursion -Server vc-dc-3) -Server vc-dc-3 | Out-Null");
            Assert.Equal(new[] { "DCU@vc-dc-3", "DCV@vc-dc-2" }, host.Run("Get-Datacenter -Id (Get-Datacenter DCU -Server vc-dc-3).Uid, (Get-Datacenter DCV -Server vc-dc-2).Uid | % { $_.Name + '@' + ($_.Uid -replace '.*@|:.*') } | Sort-Object").Select(o => o.ToString()).ToArray());
            host.Run("Get-Datacenter -Id (Get-Datacenter DCU -Server vc-dc-3).Uid -Server vc-dc-2; Get-Datacenter -Id ((Get-Datacenter DCU -Server vc-dc-3).Uid -replace '@vc-dc-3:', '@nosuch:')", out var elsewhere);
            Assert.True(elsewhere.Length == 2 && elsewhere.All(e => e.ToString().Contains("was not found")), string.Join("|", elsewhere.Select(e => e.ToString())));
        }

        [Fact]
        public void FoldersAreCreatedRenamedMovedAndRemovedByName()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-folders -User u -Password p | Out-Null; $root = Get-Folder -NoRecursion");
            host.Run("New-Folder F1 -Location $root | Out-Null; New-Folder F2 -Location $root | Out-Null");

            host.Run("Set-Folder -Folder F2 -Name F3 | Out-Null; Move-Folder -Folder F3 -Destination F1 | Out-Null");

            Assert.Equal("F1", host.Run("(Get-Folder F3).Parent.Name").Single().ToString());
            host.Run("Remove-Folder -Folder F3 -Confirm:$false");
            Assert.Empty(host.Run("Get-Folder -Location F1 -NoRecursion"));
            host.Run("Get-Folder nosuch", out var notFound);
            Assert.Contains("Folder with Name 'nosuch' was not found", notFound.First().ToString());
            // A drive of its own on this server's root.
            host.Run("New-PSDrive -Name vcfolders -PSProvider VimInventory -Root '\\' -Location $root | Out-Null; New-Datacenter DC1 -Location F1 | Out-Null");
            Assert.Equal(new[] { "DC1" }, host.Run("Get-ChildItem vcfolders:\\F1 | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            Assert.Contains("vm", host.Run("Get-ChildItem vcfolders:\\F1\\DC1 | ForEach-Object Name").Select(o => o.ToString()));
            // A folder moves only into one of its kind; a datacenter's own folders stay.
            host.Run("New-Folder F4 -Location $root | Out-Null; Move-Folder -Folder F4 -Destination (Get-Folder vm); Get-Folder vm | Remove-Folder -Confirm:$false", out var refused);
            Assert.True(refused.Length == 2 && refused[0].ToString().Contains("of another kind") && refused[1].ToString().Contains("cannot be moved or removed"), string.Join("|", refused.Select(e => e.ToString())));
            Assert.Equal("Datacenters:1", host.Run("'{0}:{1}' -f (Get-Folder F4).Parent.Name, @(Get-Folder vm).Count").Single().ToString());
            // Into a datacenter, a host folder goes to its host folder; a folder of datacenters is refused.
            host.Run("New-Folder HF -Location (Get-Folder host) | Out-Null; Move-Folder -Folder HF -Destination DC1 | Out-Null; Move-Folder -Folder F4 -Destination DC1", out var intoDatacenter);
            Assert.True(intoDatacenter.Length == 1 && intoDatacenter[0].ToString().Contains("A folder of datacenters cannot be moved into a datacenter") && host.Run("(Get-Folder HF).Parent.Name").Single().ToString() == "host", string.Join("|", intoDatacenter.Select(e => e.ToString())));
            // A folder is not removed while a VM in it is powered on.
            host.Run("$h = Add-VMHost h1 -Location DC1 -User root -Password p -Force; $g = New-Folder G1 -Location (Get-Folder vm); New-VM -Name v1 -VMHost $h -Location $g | Start-VM | Out-Null; Remove-Folder $g -Confirm:$false", out var poweredOn);
            Assert.True(poweredOn.Length == 1 && host.Run("(Get-VM v1).Folder.Name").Single().ToString() == "G1", string.Join("|", poweredOn.Select(e => e.ToString())));
            // Removed with -DeletePermanently, its VMs' files go too.
            Assert.Equal("False", host.Run("Stop-VM v1 -Confirm:$false | Out-Null; Remove-Folder $g -DeletePermanently -Confirm:$false; Test-Path ((Get-Datastore -VMHost $h).DatastoreBrowserPath + '\\v1')").Single().ToString());
            // A host reached directly makes no folders.
            host.Run("Connect-VIServer esx-folders-1 -User root -Password p | Out-Null; New-Folder F5 -Location (Get-Folder vm -Server esx-folders-1) -Server esx-folders-1", out var direct);
            Assert.Contains("no folders or clusters", direct.Single().ToString());
        }
    }
}
