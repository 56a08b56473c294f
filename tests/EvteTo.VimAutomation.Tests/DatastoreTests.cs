/*
 * Tests of the datastore and datastore cluster cmdlets and of the vmstore, vmstores, vi and vis
 * drives, each test with a server name of its own. Connect builds the same starting inventory for
 * every test, and the steps of one test then run as several scripts in one ModuleHost, so
 * variables such as $dc, $h1 and $h2 set by one Run are used by later ones. Lines turns each
 * object a script outputs into its string, so the results compare as string arrays, and the Run
 * overload with an out list is used where a step is expected to fail and its message is checked.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Datastores, datastore clusters and datastore files against the in-process Vim stand-in.</summary>
    public class DatastoreTests
    {
        /// <summary>
        /// The caller owns and disposes the returned host. The inventory is DC1 under the folder
        /// from Get-Folder -NoRecursion, with host1 and host2 in it, and nfs1 (nas:/a) and nfs2
        /// (nas:/b) mounted on host1 only. -WarningAction 0 is SilentlyContinue, which keeps the
        /// creation warnings out of the output.
        /// </summary>
        private static ModuleHost Connect(string server)
        {
            var host = new ModuleHost();
            host.Run("Connect-VIServer " + server + " -User u -Password p | Out-Null; $dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$h1 = Add-VMHost -Name host1 -Location $dc -User root -Password x -Force; $h2 = Add-VMHost -Name host2 -Location $dc -User root -Password x -Force");
            host.Run("New-Datastore -Nfs -VMHost $h1 -Name nfs1 -NfsHost nas -Path /a -WarningAction 0 | Out-Null; New-Datastore -Nfs -VMHost $h1 -Name nfs2 -NfsHost nas -Path /b -WarningAction 0 | Out-Null");
            return host;
        }

        private static string[] Lines(ModuleHost host, string script)
        {
            return host.Run(script).Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void DatastoresAreCreatedSharedChangedMovedAndRemoved()
        {
            using var host = Connect("vc-ds-1");
            // The same share on a second host is the same datastore; a VMFS datastore takes the disk the local one leaves.
            host.Run("New-Datastore -Nfs -VMHost $h2 -Name nfs1 -NfsHost nas -Path /a -WarningAction 0 | Out-Null");
            host.Run("Get-Datastore -VMHost $h1 | ? Type -eq VMFS | Remove-Datastore -VMHost $h1 -Confirm:$false");
            host.Run("New-Datastore -Vmfs -VMHost $h1 -Name vmfs1 -Path (Get-ScsiLun -VMHost $h1)[0].CanonicalName -WarningAction 0 | Out-Null");
            // The local VMFS datastore removed two lines up no longer shows, so host1 holds
            // exactly the two NFS datastores from Connect plus vmfs1.
            Assert.Equal(new[] { "nfs1", "nfs2", "vmfs1" }, Lines(host, "Get-Datastore -VMHost $h1 | Sort-Object Name | % Name"));
            Assert.Contains("nfs1", Lines(host, "Get-Datastore -VMHost $h2 | % Name"));
            // A 5.1 host makes VMFS 3 with its larger block sizes when asked for it.
            Assert.Equal(new[] { "vmfs3:3.58" }, Lines(host, "Get-Datastore -VMHost $h2 | ? Type -eq VMFS | Remove-Datastore -VMHost $h2 -Confirm:$false; " +
                "New-Datastore -Vmfs -FileSystemVersion 3 -BlockSizeMB 8 -VMHost $h2 -Name vmfs3 -Path (Get-ScsiLun -VMHost $h2)[0].CanonicalName -WarningAction 0 | % { $_.Name + ':' + $_.FileSystemVersion }"));

            // nfs1 is renamed first, so this and every later step must use nfs1b. Each output line
            // is Name:StorageIOControlEnabled:CongestionThresholdMillisecond, for example
            // nfs1b:True:50.
            Assert.Equal(new[] { "nfs1b:True:50", "nfs2:True:50" }, Lines(host,
                "Set-Datastore -Datastore nfs1 -Name nfs1b | Out-Null; Get-Datastore nfs1b,nfs2 | Set-Datastore -StorageIOControlEnabled $true -CongestionThresholdMillisecond 50 | % { '{0}:{1}:{2}' -f $_.Name, $_.StorageIOControlEnabled, $_.CongestionThresholdMillisecond }"));
            // Maintenance mode is switched on here and off on the next line, and each time both
            // datastores report the new State in the order they were piped.
            Assert.Equal(new[] { "Maintenance", "Maintenance" }, Lines(host, "Get-Datastore nfs1b,nfs2 | Set-Datastore -MaintenanceMode $true | % State"));
            Assert.Equal(new[] { "Available", "Available" }, Lines(host, "Get-Datastore nfs1b,nfs2 | Set-Datastore -MaintenanceMode $false | % State"));
            host.Run("$f = New-Folder -Name SF -Location (Get-Folder datastore); Move-Datastore -Datastore nfs1b,nfs2 -Destination $f | Out-Null");
            Assert.Equal(new[] { "SF", "SF" }, Lines(host, "Get-Datastore nfs1b,nfs2 | % { $_.ParentFolder.Name }"));

            // Only the mounts on host1 are removed, so nfs1b stays listed for host1 and vmfs1 and
            // nfs2 are gone from it.
            host.Run("Remove-Datastore -Datastore nfs2,vmfs1 -VMHost $h1 -Confirm:$false");
            Assert.Equal(new[] { "nfs1b" }, Lines(host, "Get-Datastore -VMHost $h1 | % Name"));
            // The only VMFS datastore on host2 is vmfs3, which was made on host2 alone, so asking
            // host1 to unmount it fails.
            host.Run("Remove-Datastore -Datastore (Get-Datastore -VMHost $h2 | ? Type -eq VMFS) -VMHost $h1 -Confirm:$false", out var notMounted);
            Assert.Contains("is not mounted on host host1", notMounted.Single().ToString());
        }

        [Fact]
        public void DatastoreClustersHoldDatastoresAndKeepTheirStorageDrsSettings()
        {
            using var host = Connect("vc-ds-2");
            // DSC1 is made under the datacenter and DSC2 under the datastore folder, so the
            // -Location query below covers both kinds of parent.
            host.Run("New-DatastoreCluster -Name DSC1 -Location $dc | Out-Null; New-DatastoreCluster -Name DSC2 -Location (Get-Folder datastore) | Out-Null");
            host.Run("Move-Datastore nfs1 -Destination DSC1 | Out-Null; Move-Datastore nfs2 -Destination DSC2 | Out-Null");
            Assert.Equal(new[] { "nfs1" }, Lines(host, "Get-Datastore -Location DSC1 | % Name"));
            Assert.Equal(new[] { "DSC2" }, Lines(host, "Get-DatastoreCluster -Datastore nfs2 | % Name"));
            // A cluster under two of the locations given comes once.
            Assert.Equal(new[] { "DSC1", "DSC2" }, Lines(host, "Get-DatastoreCluster -Location $dc, (Get-Folder datastore) | % Name | Sort-Object"));

            // Both clusters are changed in one call; sorting by Name fixes the order of the
            // output. Each line is
            // Name:SdrsAutomationLevel:IOLoadBalanceEnabled:IOLatencyThresholdMillisecond:SpaceUtilizationThresholdPercent.
            Assert.Equal(new[] { "DSC1:FullyAutomated:True:20:70", "DSC2:FullyAutomated:True:20:70" }, Lines(host,
                "Set-DatastoreCluster -DatastoreCluster DSC1,DSC2 -SdrsAutomationLevel FullyAutomated -IOLoadBalanceEnabled $true -IOLatencyThresholdMillisecond 20 -SpaceUtilizationThresholdPercent 70 | Sort-Object Name | % { '{0}:{1}:{2}:{3}:{4}' -f $_.Name, $_.SdrsAutomationLevel, $_.IOLoadBalanceEnabled, $_.IOLatencyThresholdMillisecond, $_.SpaceUtilizationThresholdPercent }"));
            // Renaming and changing the level in one call; DSC2 is DSC3 from here on, which is why
            // the removal below names DSC3.
            Assert.Equal(new[] { "DSC3:Manual" }, Lines(host, "Set-DatastoreCluster -DatastoreCluster DSC2 -Name DSC3 -SdrsAutomationLevel Manual | % { $_.Name + ':' + $_.SdrsAutomationLevel }"));
            host.Run("New-DatastoreCluster -Name DSC1 -Location $dc", out var duplicate);
            Assert.Contains("The name 'DSC1' already exists", duplicate.Single().ToString());

            host.Run("Remove-DatastoreCluster DSC1,DSC3 -Confirm:$false");
            Assert.Empty(host.Run("Get-DatastoreCluster"));
            // Once their clusters are removed, both datastores are listed under the folder named
            // datastore again.
            Assert.Equal(new[] { "nfs1:datastore", "nfs2:datastore" }, Lines(host, "Get-Datastore nfs1,nfs2 | % { $_.Name + ':' + $_.ParentFolder.Name }"));
            // A host reached directly makes no datastore clusters.
            host.Run("Connect-VIServer esx-ds-2 -User root -Password p | Out-Null; New-DatastoreCluster -Name DSC4 -Location (Get-Datacenter -Server esx-ds-2) -Server esx-ds-2", out var direct);
            Assert.Contains("no folders or clusters", direct.Single().ToString());
        }

        [Fact]
        public void DatastoreDrivesAreBrowsedFromTheirRootsWithOrWithoutASeparator()
        {
            using var host = Connect("vc-q3-1");
            host.Run("New-Item -ItemType Directory vmstore:\\DC1\\nfs1\\sub | Out-Null");
            // The filter keeps names without an @ and, of the server entries, only this test's
            // own, so connections made by other tests cannot change the result. The vmstore and vi
            // roots list the datacenter, while the vmstores and vis roots list the server as
            // name@443.
            Assert.Equal(new[] { "DC1", "vc-q3-1@443", "DC1", "vc-q3-1@443" }, Lines(host, "'vmstore:\\','vmstores:\\','vi:\\','vis:\\' | % { (Get-ChildItem $_ | % Name | ? { $_ -notlike '*@*' -or $_ -like 'vc-q3-1@*' }) -join ',' }"));
            // Traced: after cd into DC1 and nfs1, $pwd is vmstore:/DC1/nfs1 and dir gives sub; cd
            // .. gives vmstore:/DC1; in vmstores the path holds the server, and both NFS
            // datastores are listed; in vis, cd .. from DC1 ends at vis:/vc-q3-1@443. The paths
            // are typed with backslashes and read back with forward slashes.
            Assert.Equal(new[] { "vmstore:/DC1/nfs1", "sub", "vmstore:/DC1", "vmstores:/vc-q3-1@443/DC1", "nfs1,nfs2", "vis:/vc-q3-1@443/DC1", "vis:/vc-q3-1@443" }, Lines(host,
                "cd vmstore:; cd DC1; cd nfs1; $pwd.Path; (dir | % Name) -join ','; cd ..; $pwd.Path; cd vmstores:; cd vc-q3-1@443/DC1; $pwd.Path; (dir | ? Name -like nfs* | % Name) -join ','; cd vis:; cd vc-q3-1@443/DC1; $pwd.Path; cd ..; $pwd.Path"));
            host.Run("Get-ChildItem vmstore:\\nosuch\\", out var missing);
            Assert.Contains("Cannot find path", missing.Single().ToString());
            // A datastore is no datastore item: renaming it is refused like removing it.
            host.Run("Rename-Item vmstore:\\DC1\\nfs1 nfs9", out var notItem);
            // The message names the path as \LastConnectedVCenterServer\DC1\nfs1 and not through
            // the drive name that was typed.
            Assert.Contains("Path '\\LastConnectedVCenterServer\\DC1\\nfs1' is not a datastore item", notItem.Single().ToString());
            host.Run("Remove-Item vmstore:\\DC1 -Recurse -Confirm:$false", out var dcNotItem);
            Assert.Contains("Path '\\LastConnectedVCenterServer\\DC1' is not a datastore item", dcNotItem.Single().ToString());
            // Neither the rename nor the recursive removal changed anything, so nfs1 still holds
            // only sub.
            Assert.Equal(new[] { "sub" }, Lines(host, "Get-ChildItem vmstore:\\DC1\\nfs1 | % Name"));
            // A folder is not copied into itself.
            host.Run("Copy-Item vmstore:\\DC1\\nfs1\\sub vmstore:\\DC1\\nfs1\\sub\\x -Recurse", out var intoItself);
            Assert.Contains("The destination is not valid", intoItself.Single().ToString());
        }

        [Fact]
        public void ADriveRootedAtADatastoreListsThatDatastoreOnly()
        {
            using var host = Connect("vc-q3-2");
            host.Run("New-Item -ItemType Directory vmstore:\\DC1\\nfs1\\a | Out-Null; New-Item -ItemType Directory vmstore:\\DC1\\nfs2\\b | Out-Null");
            // Each drive is rooted at one datastore through -Datastore, with \ as its root.
            host.Run("New-PSDrive -Name ds1 -PSProvider VimDatastore -Root \\ -Datastore (Get-Datastore nfs1) | Out-Null; New-PSDrive -Name ds2 -PSProvider VimDatastore -Root \\ -Datastore (Get-Datastore nfs2) | Out-Null");
            // ds1 shows only the a folder of nfs1, and ds2 only the b folder of nfs2, while
            // vmstores still lists the server.
            Assert.Equal(new[] { "a", "b", "vc-q3-2@443" }, Lines(host, "'ds1:\\','ds2:\\','vmstores:\\' | % { (Get-ChildItem $_ | % Name | ? { $_ -notlike '*@*' -or $_ -like 'vc-q3-2@*' }) -join ',' }"));
            // Traced: cd into b gives ds2:/b, and cd .. stops at the drive root ds2:/. The folder
            // c made through ds1 then shows up under vmstore:\DC1\nfs1\a, the same datastore seen
            // through the other drive.
            Assert.Equal(new[] { "ds2:/b", "ds2:/", "c" }, Lines(host, "cd ds2:\\b; $pwd.Path; cd ..; $pwd.Path; New-Item -ItemType Directory ds1:\\a\\c | Out-Null; Get-ChildItem vmstore:\\DC1\\nfs1\\a | % Name"));
            // $dc is a datacenter and not a datastore, so the drive is refused.
            host.Run("New-PSDrive -Name ds3 -PSProvider VimDatastore -Root \\ -Datastore $dc", out var notDatastore);
            Assert.Contains("The location type is not valid", notDatastore.Single().ToString());
        }

        [Fact]
        public void FilesCopiedIntoInsideAndOutOfADatastoreComeBackByteForByte()
        {
            using var host = Connect("vc-ds-3");
            // A temp folder of this test's own, deleted in the finally block even when an
            // assertion fails.
            var dir = Path.Combine(Path.GetTempPath(), "vc-ds-3-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // 5000 bytes whose values wrap modulo 256, for example i = 37 gives 259 and so
                // byte 3, so the content is not a single repeated byte.
                var bytes = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
                File.WriteAllBytes(Path.Combine(dir, "a.bin"), bytes);
                // The local folder is stored as $d in the session, so the later scripts can build
                // local paths with Join-Path.
                host.Run("$d = '" + dir + "'");

                host.Run("Copy-DatastoreItem (Join-Path $d a.bin) vmstore:\\DC1\\nfs1\\a.bin; New-Item -ItemType Directory vmstore:\\DC1\\nfs1\\sub | Out-Null");
                host.Run("Copy-DatastoreItem vmstore:\\DC1\\nfs1\\a.bin vmstore:\\DC1\\nfs2\\b.bin; Copy-Item vmstore:\\DC1\\nfs1\\a.bin vmstore:\\DC1\\nfs1\\sub\\c.bin");
                // Only a DatastoreFile gets a length, so the folder comes out as sub: with nothing
                // after the colon. The order is the order in which the recursive listing returns
                // the items.
                Assert.Equal(new[] { "sub:", "c.bin:5000", "a.bin:5000" }, Lines(host, "Get-ChildItem vmstore:\\DC1\\nfs1 -Recurse | % { $_.Name + ':' + $(if ($_ -is [EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreFile]) { $_.Length }) }"));

                // b.bin is relative and resolves against the current location nfs2. Copying to the
                // folder $d keeps the file name c.bin. cd / then moves to the root of the drive.
                host.Run("cd vmstore:\\DC1\\nfs2; Copy-DatastoreItem b.bin (Join-Path $d b.bin); Copy-DatastoreItem vmstore:\\DC1\\nfs1\\sub\\c.bin $d; cd /");
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "b.bin")));
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "c.bin")));
                // A whole datastore is copied as a folder; moving it is refused.
                host.Run("Copy-DatastoreItem vmstore:\\DC1\\nfs2 (Join-Path $d all) -Recurse; Move-Item vmstore:\\DC1\\nfs2 vmstore:\\DC1\\nfs1\\", out var moved);
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "all", "b.bin")));
                // A datacenter is copied as a folder of its datastores.
                host.Run("Copy-DatastoreItem vmstore:\\DC1 (Join-Path $d dc) -Recurse");
                // The datacenter folder holds one subfolder per datastore, so b.bin is found under
                // dc\nfs2.
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "dc", "nfs2", "b.bin")));
                Assert.Contains("is not a datastore item", moved.Single().ToString());

                // The target folder nosuch does not exist on nfs1, so the copy fails and does not
                // create it.
                host.Run("Copy-DatastoreItem (Join-Path $d a.bin) vmstore:\\DC1\\nfs1\\nosuch\\a.bin", out var missing);
                Assert.Contains("nosuch' does not exist", missing.Single().ToString());
                // A file name with a space keeps its space on the datastore.
                host.Run("Copy-DatastoreItem (Join-Path $d a.bin) 'vmstore:\\DC1\\nfs2\\x y.bin'");
                // The Where-Object filter leaves out b.bin, so only the copy whose name has the
                // space is checked.
                Assert.Equal(new[] { "x y.bin:5000" }, Lines(host, "Get-ChildItem vmstore:\\DC1\\nfs2 | Where-Object Name -like 'x*' | % { $_.Name + ':' + $_.Length }"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
