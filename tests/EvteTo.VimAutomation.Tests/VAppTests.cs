/*
 * Exercises vApps and OS customization specs end to end, with one ModuleHost session per test. The
 * first test builds a host with an NFS datastore, two vApps and two VMs, and uploads a byte
 * pattern as v1's disk. It then renames, moves, nests, starts and stops vApps, exports one to OVF
 * under a temporary folder, deletes it and imports it back, checking disk sizes, content and
 * names. The second test makes specs through the API view, adds, edits and removes NIC mappings,
 * and checks the refusals for stale mappings and OS-specific settings. It ends by customizing a
 * clone. Script variables such as $dc, $m and $item persist between Run calls.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>VApps with OVF export and import, and OS customization specs with their NIC mappings.</summary>
    public class VAppTests
    {
        [Fact]
        public void VAppsAreManagedAndExportedVAppsImportBackWithTheirDisks()
        {
            using var host = new ModuleHost();
            // A fresh folder per run keeps files from earlier runs out of the export listing
            // check.
            var dir = Path.Combine(Path.GetTempPath(), "vapp-tests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var disk = Path.Combine(dir, "disk.bin");
                // Makes 3000 bytes where byte i is i*7 truncated to a byte; for example byte 40 is
                // 280 mod 256 = 24. A round trip that loses or reorders data therefore shows in
                // the final comparison.
                File.WriteAllBytes(disk, Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray());
                host.Run("Connect-VIServer vc-vapp-1 -User u -Password p | Out-Null; $dc = New-Datacenter DC -Location (Get-Folder -NoRecursion); " +
                         "$h = Add-VMHost esx-vapp-a -Location $dc -User root -Password x -Force; New-Datastore -Nfs -Name nfs1 -Path /vols/a -NfsHost nfs.example -VMHost $h | Out-Null; " +
                         "New-VApp -Name A1 -Location $h | Out-Null; New-VApp -Name A2 -Location $h | Out-Null; " +
                         "New-VM -Name v1 -VMHost $h -ResourcePool A1 -Datastore nfs1 -DiskMB 10 | Out-Null; New-VM -Name v2 -VMHost $h -ResourcePool A1 -Datastore nfs1 -DiskMB 20 | Out-Null");
                // Overwrites v1's disk file on the datastore with the pattern, so the exported and
                // reimported disk can be compared with the local file.
                host.Run($"Copy-DatastoreItem '{disk}' vmstore:\\DC\\nfs1\\v1\\v1.vmdk");

                Assert.Equal("A3", host.Run("Set-VApp -VApp A2 -Name A3 | ForEach-Object Name").Single().ToString());
                // A vApp moved into a folder leaves its old folder and keeps its resource pool.
                Assert.Equal("Resources A3", host.Run("New-Folder F1 -Location (Get-Folder vm) | Out-Null; Move-VApp A1 -Destination F1 | Out-Null; \"$((Get-VApp A1).Parent.Name) $(Get-VApp -Location (Get-Folder vm) -NoRecursion)\"").Single().ToString());
                // Nesting A3 inside A1 makes it start with A1, as the Status check below shows.
                host.Run("Move-VApp A3 -Destination A1 | Out-Null");
                // esx-vapp-b is a second standalone host, so the move is refused and A1 stays
                // where it was.
                host.Run("Add-VMHost esx-vapp-b -Location $dc -User root -Password x -Force | Out-Null; Move-VApp A1 -Destination esx-vapp-b", out var otherHost);
                Assert.Contains("only within its own cluster or host", otherHost.Single().ToString());
                // Starting A1 powers on its member VMs and the nested A3, and a second start is
                // refused.
                Assert.Equal("Started", host.Run("Start-VApp A1 | ForEach-Object { $_.Status.ToString() }").Single().ToString());
                Assert.Equal("PoweredOn", host.Run("(Get-VM v1).PowerState.ToString()").Single().ToString());
                Assert.Equal("Started", host.Run("(Get-VApp A3).Status.ToString()").Single().ToString());
                host.Run("Start-VApp A1", out var started);
                Assert.Contains("already started", started.Single().ToString());
                // -Confirm:$false answers the confirmation, so the stop runs without asking the
                // host.
                host.Run("Stop-VApp A1 -Confirm:$false | Out-Null");

                // The files land in a subfolder named after the vApp, which is where the import
                // below reads from.
                var files = host.Run($"Export-VApp -VApp A1 -Destination '{dir}' | ForEach-Object Name").Select(o => o.ToString()).ToArray();
                // There is one disk file per member VM disk, beside the descriptor and manifest;
                // the ordinal sort fixes the order.
                Assert.Equal(new[] { "A1.mf", "A1.ovf", "A1_disk0.vmdk", "A1_disk1.vmdk" }, files.OrderBy(f => f, System.StringComparer.Ordinal).ToArray());
                // -DeletePermanently also removes v1 and v2, which frees their names for the
                // import.
                host.Run("Remove-VApp A1 -DeletePermanently -Confirm:$false");
                Assert.Empty(host.Run("Get-VApp"));

                host.Run($"Import-VApp -Source '{Path.Combine(dir, "A1", "A1.ovf")}' -VMHost esx-vapp-a -Datastore nfs1 -Name B1 | Out-Null");
                // Capacities are in KB: -DiskMB 10 became 10 × 1024 = 10240 and 20 became 20480,
                // so the import kept each disk's size.
                Assert.Equal(new[] { "v1 10240", "v2 20480" }, host.Run("Get-VM -Location B1 | Sort-Object Name | ForEach-Object { \"$($_.Name) $($_.HardDisks[0].CapacityKB)\" }").Select(o => o.ToString()).ToArray());
                // v1's disk is back at its old datastore path, and its bytes must equal the
                // uploaded file.
                host.Run($"Copy-DatastoreItem vmstore:\\DC\\nfs1\\v1\\v1.vmdk '{Path.Combine(dir, "back.bin")}'");
                Assert.Equal(File.ReadAllBytes(disk), File.ReadAllBytes(Path.Combine(dir, "back.bin")));
                host.Run("Import-VApp -Source nosuch.ovf -VMHost esx-vapp-a", out var noFile);
                Assert.Contains("doesn't exist", noFile.Single().ToString());
                // Without -Name the OVF's own name is taken; an import failing on a name leaves no vApp; names are unique beside each other.
                var ovf = Path.Combine(dir, "A1", "A1.ovf");
                // Without -Name the vApp would be A1, but v1 and v2 still exist inside B1, so the
                // import stops on the first VM name.
                host.Run($"Import-VApp -Source '{ovf}' -VMHost esx-vapp-a -Datastore nfs1", out var taken);
                Assert.Contains("The name 'v1' already exists", taken.Single().ToString());
                host.Run("New-VApp -Name B1 -Location esx-vapp-a", out var twice);
                Assert.Contains("The name 'B1' already exists", twice.Single().ToString());
                // B2 is created before the rename fails, which is why it is removed next.
                host.Run("New-VApp -Name B2 -Location esx-vapp-a | Set-VApp -Name B1", out var renamed);
                Assert.Contains("The name 'B1' already exists", renamed.Single().ToString());
                host.Run("Remove-VApp B2 -Confirm:$false");
                // Only B1 remains, because the refused import left no A1 behind.
                Assert.Equal("B1", host.Run("Get-VApp | ForEach-Object Name").Single().ToString());
                host.Run("Remove-VApp B1 -DeletePermanently -Confirm:$false");
                // With B1 deleted the VM names are free again, so the import takes the OVF name A1
                // and -DiskStorageFormat Thin applies to both disks.
                Assert.Equal("A1 Thin Thin", host.Run($"Import-VApp -Source '{ovf}' -VMHost esx-vapp-a -Datastore nfs1 -DiskStorageFormat Thin | ForEach-Object {{ $_.Name + ' ' + ((Get-VM -Location $_ | Get-HardDisk | ForEach-Object StorageFormat) -join ' ') }}").Single().ToString());
            }
            finally
            {
                // The recursive delete in finally removes exported and copied files even when an
                // assertion fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CustomizationSpecsAndTheirNicMappings()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-vapp-2 -User u -Password p | Out-Null");
            // The code creates and changes specs only in a 32-bit process; on this 64-bit host they are made through the API view.
            host.Run("New-OSCustomizationSpec -Name S0 -OSType Linux -Domain example.com", out var bits);
            Assert.Contains("32-bit", bits.Single().ToString());
            // Builds L1 and L2 directly through the CustomizationSpecManager view. Each is a Linux
            // spec whose single NIC mapping takes DHCP and whose host name is the VM name. $m and
            // the last $item, which is L2's, stay in the session and are reused below.
            host.Run("$m = Get-View -Id 'CustomizationSpecManager-CustomizationSpecManager'; foreach ($n in 'L1', 'L2') { " +
                     "$item = New-Object EvteTo.Vim.CustomizationSpecItem; $item.Info = New-Object EvteTo.Vim.CustomizationSpecInfo -Property @{ Name = $n; Type = 'Linux' }; " +
                     "$ip = New-Object EvteTo.Vim.CustomizationIPSettings -Property @{ Ip = (New-Object EvteTo.Vim.CustomizationDhcpIpGenerator) }; " +
                     "$item.Spec = New-Object EvteTo.Vim.CustomizationSpec -Property @{ Identity = (New-Object EvteTo.Vim.CustomizationLinuxPrep -Property @{ Domain = 'example.com'; HostName = (New-Object EvteTo.Vim.CustomizationVirtualMachineName) }); " +
                     "GlobalIPSettings = (New-Object EvteTo.Vim.CustomizationGlobalIPSettings); NicSettingMap = @(New-Object EvteTo.Vim.CustomizationAdapterMapping -Property @{ Adapter = $ip }) }; $m.CreateCustomizationSpec($item) }");

            Assert.Equal(new[] { "L1", "L2" }, host.Run("Get-OSCustomizationSpec | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // A lookup by Id returns the same spec as the lookup by name.
            Assert.Equal("L2", host.Run("Get-OSCustomizationSpec -Id (Get-OSCustomizationSpec L2).Id | ForEach-Object Name").Single().ToString());
            // Passwords are encrypted (as New-OSCustomizationSpec does in a 32-bit process) with the server's key, a certificate.
            Assert.Equal("128", host.Run("Add-Type -Path (Join-Path (Get-Module EvteTo.VimAutomation).ModuleBase CryptoSupport.dll); '' + [Convert]::FromBase64String([CryptoSupport.Encrypter]::Encrypt([byte[]]($m.EncryptionKey | ForEach-Object { [byte]($_ -band 255) }), 'pw')).Length").Single().ToString());
            // L1 already has its DHCP mapping at position 1, so this one is added at position 2.
            host.Run("New-OSCustomizationNicMapping -Spec L1 -IpMode UseStaticIP -IpAddress 10.0.0.5 -SubnetMask 255.255.255.0 -DefaultGateway 10.0.0.1 | Out-Null");
            // Position 1 is switched from DHCP to static at 10.0.0.4. Position 2 is then removed,
            // leaving one mapping.
            host.Run("Get-OSCustomizationNicMapping -Spec L1 | Where-Object Position -eq 1 | Set-OSCustomizationNicMapping -IpMode UseStaticIP -IpAddress 10.0.0.4 -SubnetMask 255.255.255.0 -DefaultGateway 10.0.0.1 | Out-Null");
            host.Run("Get-OSCustomizationNicMapping -Spec L1 | Where-Object Position -eq 2 | Remove-OSCustomizationNicMapping -Confirm:$false");
            Assert.Equal("1 UseStaticIP 10.0.0.4", host.Run("Get-OSCustomizationNicMapping -Spec L1 | ForEach-Object { \"$($_.Position) $($_.IPMode) $($_.IPAddress)\" }").Single().ToString());
            // A static mapping's address and gateway change without its mode given again.
            Assert.Equal("10.0.0.6 10.0.0.254", host.Run("Get-OSCustomizationNicMapping -Spec L1 | Set-OSCustomizationNicMapping -IpAddress 10.0.0.6 -DefaultGateway 10.0.0.254 | ForEach-Object { \"$($_.IPAddress) $($_.DefaultGateway)\" }").Single().ToString());
            // Piped mappings: once the first is gone the later ones have moved up, so they are refused as out of date (not the mapping now at their old position removed).
            host.Run("New-OSCustomizationNicMapping -Spec L1 -Position 2,3 | Out-Null; Get-OSCustomizationNicMapping -Spec L1 | Where-Object Position -lt 3 | Remove-OSCustomizationNicMapping -Confirm:$false", out var stale);
            Assert.Contains("out of date", stale.Single().ToString());
            // Two remain: the refused mapping and the old position 3.
            Assert.Equal(2, host.Run("Get-OSCustomizationNicMapping -Spec L1").Count);
            // A removed mapping given again is out of date too: the one that moved into its position stays.
            host.Run("$first = Get-OSCustomizationNicMapping -Spec L1 | Where-Object Position -eq 1; Remove-OSCustomizationNicMapping $first -Confirm:$false; Remove-OSCustomizationNicMapping $first -Confirm:$false", out var removedAgain);
            // If the check fails, the message lists every error collected.
            Assert.True(removedAgain.Single().ToString().Contains("out of date") && host.Run("Get-OSCustomizationNicMapping -Spec L1").Count == 1, string.Join("|", removedAgain.Select(e => e.ToString())));
            // L1 is a Linux spec, so any DNS server is refused.
            host.Run("New-OSCustomizationNicMapping -Spec L1 -IpMode UseDhcp -Dns 10.0.0.2", out var linuxDns);
            Assert.Contains("DNS and WINS settings do not apply to Linux specs", linuxDns.Single().ToString());
            // A Windows spec's static IP needs a DNS server too, and the error says so.
            host.Run("$w = New-Object EvteTo.Vim.CustomizationSpecItem -Property @{ Info = (New-Object EvteTo.Vim.CustomizationSpecInfo -Property @{ Name = 'W1'; Type = 'Windows' }); Spec = (New-Object EvteTo.Vim.CustomizationSpec -Property @{ Options = (New-Object EvteTo.Vim.CustomizationWinOptions); GlobalIPSettings = (New-Object EvteTo.Vim.CustomizationGlobalIPSettings) }) }; $m.CreateCustomizationSpec($w); " +
                     "New-OSCustomizationNicMapping -Spec W1 -IpMode UseStaticIP -IpAddress 10.0.0.5 -SubnetMask 255.255.255.0 -DefaultGateway 10.0.0.1; Remove-OSCustomizationSpec W1 -Confirm:$false", out var windowsDns);
            Assert.Contains("a DNS server for a Windows spec", windowsDns.Single().ToString());
            host.Run("Remove-OSCustomizationSpec L2 -Confirm:$false");
            // Removing L2 by name leaves only L1.
            Assert.Equal("L1", host.Run("Get-OSCustomizationSpec | ForEach-Object Name").Single().ToString());
            host.Run("Get-OSCustomizationSpec nosuch", out var notFound);
            Assert.Contains("'nosuch' was not found", notFound.Single().ToString());
            // A session spec and a server spec both named Rho: each is found by its own Id, and an edit by the session spec's Id lands on it.
            host.Run("$m.DuplicateCustomizationSpec('L1', 'Rho'); $n = [NullString]::Value; $s = [EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory]::ViCoreService; " +
                     "$local = $s.NewCustomizationSpec($n, $null, $false, $false, 'local', $null, $null, 'example.com', $n, $n, $n, $null, 'Rho', $n, $null, $n, 'Linux', $n, $n, $n, $null, $null, 'NonPersistent', $null); " +
                     "$null = $s.SetCustomizationSpec($local.Id, $n, $null, $n, $null, $null, $null, 'edited', $null, $null, $n, $n, $n, $n, $null, $n, $null, $n, $null, $n, $n, $n, $n, $null, $null, (Get-OSCustomizationSpec L1).Client)");
            // The server spec Rho comes first with no description, and the session spec carries
            // 'edited'. Each Id lookup gives the same type as its name lookup. The session spec is
            // removed afterwards.
            Assert.Equal(new[] { "Persistent Persistent ", "NonPersistent NonPersistent edited" }, host.Run("Get-OSCustomizationSpec Rho | ForEach-Object { \"$($_.Type) $((Get-OSCustomizationSpec -Id $_.Id).Type) $($_.Description)\" }; $s.RemoveCustomizationSpec($local) | Out-Null").Select(o => o.ToString()).ToArray());
            // A clone given a spec of a fixed host name has that name in its guest once the tools run.
            host.Run("$dc = New-Datacenter DC -Location (Get-Folder -NoRecursion); Add-VMHost hc1 -Location $dc -User root -Password x -Force | Out-Null; New-VM -Name src1 -VMHost hc1 | Out-Null; " +
                     "$item.Info.Name = 'F1'; $item.Spec.Identity.HostName = New-Object EvteTo.Vim.CustomizationFixedName -Property @{ Name = 'webhost' }; $m.CreateCustomizationSpec($item)");
            // The clone is started and its tools are mounted. Both the API view's guest host name
            // and Get-VMGuest must report webhost.
            Assert.Equal("webhost webhost", host.Run("New-VM -Name c3 -VM src1 -VMHost hc1 -OSCustomizationSpec F1 | Start-VM | Mount-Tools; \"$((Get-VM c3).ExtensionData.Guest.HostName) $((Get-VMGuest c3).HostName)\"").Single().ToString());
        }
    }
}
