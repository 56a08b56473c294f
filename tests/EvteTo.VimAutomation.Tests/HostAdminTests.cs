/*
 * Drives the host administration cmdlets through PowerShell scripts that a ModuleHost runs, and
 * asserts on the text of their output and of the errors handed back through the out parameter.
 * Every test builds its inventory with TwoHosts and gives it a server name of its own. Within a
 * test the order of scripts matters: hosts must be put in maintenance mode before a firmware
 * restore or a patch install, and a value is changed after a backup so that the restore can be
 * seen. Temporary files, directories and a loopback HTTP listener are created per test and removed
 * in finally blocks.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Host advanced configuration, kernel modules, firmware, diagnostic partitions, accounts, authentication, patches and host profiles against the in-process Vim stand-in.</summary>
    public class HostAdminTests
    {
        /// <summary>
        /// Returns a ModuleHost connected to the given server, with datacenter DC1 under the root
        /// folder and hosts h1 and h2 added to it. The caller owns the host and disposes it with
        /// using.
        /// </summary>
        private static ModuleHost TwoHosts(string server)
        {
            var host = new ModuleHost();
            // Out-Null keeps the connection object out of the output. $dc is set here and read by
            // the next script, so session variables must last from one Run to the next.
            host.Run("Connect-VIServer " + server + " -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("Add-VMHost h1 -Location $dc -User root -Password x -Force | Out-Null; Add-VMHost h2 -Location $dc -User root -Password x -Force | Out-Null");
            return host;
        }

        /// <summary>
        /// Turns each output object into its ToString text and keeps the pipeline order, so asserts
        /// compare plain string arrays.
        /// </summary>
        private static string[] Strings(System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> output)
        {
            return output.Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void AdvancedOptionsModulesFirmwareAndDiagnosticPartitionsAreSet()
        {
            using var host = TwoHosts("vc-hadm-1");
            // A Guid in the name keeps parallel or repeated runs apart. The finally block deletes
            // the directory recursively.
            var dir = Path.Combine(Path.GetTempPath(), "hadm-fw-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Advanced options: a string value takes the type of the current one.
                host.Run("Set-VMHostAdvancedConfiguration -VMHost h1,h2 -Name Mem.ShareScanTime -Value '90' -Confirm:$false -WarningAction SilentlyContinue | Out-Null");
                // Expecting "90:Int32" on both hosts shows that the string '90' given above was
                // converted to the Int32 type of the current value. The script joins the value,
                // ':' and the value's type name.
                Assert.Equal(new[] { "90:Int32", "90:Int32" }, Strings(host.Run("Get-VMHostAdvancedConfiguration -VMHost h1,h2 -Name Mem.* -WarningAction SilentlyContinue | ForEach-Object { '' + $_['Mem.ShareScanTime'] + ':' + $_['Mem.ShareScanTime'].GetType().Name }")));
                // An exact name that matches no option gives an error. First is used because the
                // check does not depend on there being exactly one error.
                host.Run("Get-VMHostAdvancedConfiguration -VMHost h1 -Name No.Such -WarningAction SilentlyContinue", out var notFound);
                Assert.Contains("Option 'No.Such' was not found", notFound.First().ToString());
                // Setting an unknown option fails with its own message, and exactly one error is
                // expected.
                host.Run("Set-VMHostAdvancedConfiguration -VMHost h1 -Name No.Such -Value 1 -Confirm:$false -WarningAction SilentlyContinue", out var noSet);
                Assert.Contains("No option named No.Such", noSet.Single().ToString());

                // Kernel module options.
                host.Run("Get-VMHostModule -VMHost h1,h2 -Name vmfs3 | Set-VMHostModule -Options 'maxLun=64' -Confirm:$false | Out-Null");
                // Module objects piped into Set-VMHostModule change the option string on each
                // host, so both read back 'maxLun=64'.
                Assert.Equal(new[] { "maxLun=64", "maxLun=64" }, Strings(host.Run("Get-VMHostModule -VMHost h1,h2 -Name vmfs3 | ForEach-Object Options")));
                host.Run("Get-VMHostModule -VMHost h1 -Name nosuch", out var noModule);
                Assert.Contains("The module nosuch was not found", noModule.First().ToString());
                // An unknown -Server is named as such, not as a missing host.
                host.Run("'Get-VMHostModule','Get-VMHostAdvancedConfiguration','Get-EsxCli','Get-VMHostNetwork' | ForEach-Object { & $_ -Server nosuchsrv -WarningAction SilentlyContinue }", out var noServer);
                // Each of the four cmdlets reports the unknown server once, with the same text.
                // Repeat builds four copies, which are compared in order.
                Assert.Equal(Enumerable.Repeat("Could not find VIServer with name 'nosuchsrv'.", 4), noServer.Select(e => e.ToString()));

                // Diagnostic partitions: activate the inactive one.
                host.Run("Get-VMHostDiagnosticPartition -VMHost h1 -All | Where-Object { -not $_.Active } | Set-VMHostDiagnosticPartition -Active $true -Confirm:$false | Out-Null");
                // -All above also listed the inactive partition. Afterwards h1's active partition
                // is a different one while h2 keeps its own. The regex keeps the digits between
                // the last '=' and the trailing '/' of the Uid, so a Uid ending in "=9/" gives
                // "9".
                Assert.Equal(new[] { "h1:9", "h2:7" }, Strings(host.Run("Get-VMHostDiagnosticPartition -VMHost h1,h2 | ForEach-Object { $_.VMHost.Name + ':' + ($_.Uid -replace '.*=(\\d+)/$', '$1') }")));

                // Firmware: back up both hosts over HTTP, change an option, restore h1 from its bundle (an HTTPS upload), reset h2.
                Assert.Equal(new[] { "configBundle-h1.tgz", "configBundle-h2.tgz" }, Strings(host.Run("Get-VMHostFirmware -VMHost h1,h2 -BackupConfiguration -DestinationPath '" + dir + "' | ForEach-Object { $_.Data.Name }")));
                // The option is changed after the backup, so that a restore which brings back 90
                // can be seen.
                host.Run("Set-VMHostAdvancedConfiguration -VMHost h1,h2 -Name Mem.ShareScanTime -Value 10 -Confirm:$false -WarningAction SilentlyContinue | Out-Null");
                // A restore on a host outside maintenance mode is refused, and the error is
                // captured here.
                host.Run("Set-VMHostFirmware -VMHost h1 -Restore -SourcePath '" + Path.Combine(dir, "configBundle-h1.tgz") + "' -HostUser root -HostPassword x -Confirm:$false", out var notInMaintenance);
                Assert.Contains("is not in maintenance mode", notInMaintenance.First().ToString());
                // Both hosts enter maintenance mode so that the restore of h1 and the reset of h2
                // below can go ahead.
                host.Run("Set-VMHost h1,h2 -State Maintenance -WarningAction SilentlyContinue | Out-Null");
                host.Run("Set-VMHostFirmware -VMHost h1 -Restore -SourcePath '" + Path.Combine(dir, "configBundle-h1.tgz") + "' -HostUser root -HostPassword x -Confirm:$false | Out-Null; Set-VMHostFirmware -VMHost h2 -ResetToDefaults -Confirm:$false | Out-Null");
                // h1 gets 90 back from its bundle. h2 after the reset reads 60, which differs from
                // both the backed-up 90 and the 10 set above.
                Assert.Equal(new[] { "90", "60" }, Strings(host.Run("Get-VMHostAdvancedConfiguration -VMHost h1,h2 -Name Mem.ShareScanTime -WarningAction SilentlyContinue | ForEach-Object { $_['Mem.ShareScanTime'] }")));
                // The upload's leave to take any certificate stays with its own requests.
                Assert.NotEqual("AllowAllCertificateValidationCallback", host.Run("\"$([System.Net.ServicePointManager]::ServerCertificateValidationCallback.Method.Name)\"").Single().ToString());
                // A directory as source gives each host its own bundle, also through a management server.
                host.Run("Set-VMHostFirmware -VMHost h2 -Restore -SourcePath '" + dir + "' -HostUser root -HostPassword x -Confirm:$false | Out-Null");
                // The directory source picked configBundle-h2.tgz for h2, which held 90, so both
                // hosts now read 90.
                Assert.Equal(new[] { "90", "90" }, Strings(host.Run("Get-VMHostAdvancedConfiguration -VMHost h1,h2 -Name Mem.ShareScanTime -WarningAction SilentlyContinue | ForEach-Object { $_['Mem.ShareScanTime'] }")));

                // Direct host servers piped: each takes its own host's modules.
                Assert.Equal(new[] { "esx-hadm-5", "esx-hadm-6" }, Strings(host.Run("Connect-VIServer esx-hadm-5,esx-hadm-6 -User root -Password p | Get-VMHostModule -Name vmfs3 | ForEach-Object { $_.VMHost.Name }")));
                // An API 2.0 server has no kernel module system: all modules are refused as with -Name.
                host.Run("$old = Connect-VIServer vc20-hadm-1 -User u -Password p; Add-VMHost h3 -Location (New-Datacenter DC1 -Location (Get-Folder -NoRecursion -Server $old)) -User root -Password x -Force | Out-Null; Get-VMHostModule -VMHost h3 -Server $old", out var oldApi);
                // Single shows that the API 2.0 host yields exactly one error, for the missing
                // kernel module system.
                Assert.Contains("The host kernel module system was not found", oldApi.Single().ToString());
            }
            finally
            {
                // Runs even when an assert fails, so the backup bundles do not pile up in the temp
                // folder.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void HostAccountsAreManagedOnAHostAndHostsJoinAndLeaveADomain()
        {
            // Besides the central server with h1 and h2, a direct connection to a host is opened
            // next. Account cmdlets work only there.
            using var host = TwoHosts("vc-hadm-2");
            host.Run("Connect-VIServer esx-hadm-1 -User root -Password p | Out-Null");
            // Two accounts are created, and only the second is given shell access.
            host.Run("New-VMHostAccount -Server esx-hadm-1 -Id alice -Password 'Pw1!' -Description Alice | Out-Null; New-VMHostAccount -Server esx-hadm-1 -Id bob -Password 'Pw1!' -Description Bob -GrantShellAccess | Out-Null");
            // Both accounts are updated in one pipeline, and then the second is removed.
            host.Run("Get-VMHostAccount -Server esx-hadm-1 -Id alice,bob | Set-VMHostAccount -Description changed -Password 'Pw2!' | Out-Null; Get-VMHostAccount -Server esx-hadm-1 -Id bob | Remove-VMHostAccount -Confirm:$false");
            host.Run("Get-VMHostAccount -Server esx-hadm-1 -Id root | Set-VMHostAccount -Description admin | Out-Null");
            // Sorted by Id: the kept account has the new description and no shell access, and root
            // keeps its shell access with its changed description.
            Assert.Equal(new[] { "alice:changed:False", "root:admin:True" }, Strings(host.Run("Get-VMHostAccount -Server esx-hadm-1 | Sort-Object Id | ForEach-Object { $_.Id + ':' + $_.Description + ':' + $_.ShellAccessEnabled }")));
            // A central server among the servers is reported without losing the direct host's accounts.
            Assert.Equal(new[] { "alice" }, Strings(host.Run("$a = Get-VMHostAccount -Server vc-hadm-2,esx-hadm-1 -Id alice; $a | ForEach-Object { $_.Id }", out var mixed)));
            // The central server gives exactly one error, while the direct host's account is still
            // returned.
            Assert.Contains("only when connected directly to a host", mixed.Single().ToString());
            // The new password is the one alice logs in with.
            Assert.Equal("alice", host.Run("(Connect-VIServer esx-hadm-1 -User alice -Password 'Pw2!').User").Single().ToString());
            // The removed account is no longer found.
            host.Run("Get-VMHostAccount -Server esx-hadm-1 -Id bob", out var notFound);
            Assert.Contains("VMHostAccount with Id 'bob' was not found", notFound.First().ToString());
            // Creating an account through the central server is refused with the same direct-only
            // message.
            host.Run("New-VMHostAccount -Server vc-hadm-2 -Id carol -Password x", out var notDirect);
            Assert.Contains("only when connected directly to a host", notDirect.First().ToString());
            // A host of API 5.0 has groups.
            host.Run("Connect-VIServer esx50-hadm -User root -Password p | Out-Null; New-VMHostAccount -Server esx50-hadm -GroupAccount -Id ops -AssignUsers root | Out-Null");
            // Users of the group are joined with ',', so a group holding only root reads
            // "ops:root".
            Assert.Equal(new[] { "ops:root" }, Strings(host.Run("Get-VMHostAccount -Server esx50-hadm -Group | ForEach-Object { $_.Id + ':' + ($_.Users -join ',') }")));
            // Unassigning the only member leaves the user list empty.
            host.Run("Get-VMHostAccount -Server esx50-hadm -Group ops | Set-VMHostAccount -UnassignUsers root -Confirm:$false | Out-Null");
            // The empty join yields "ops:" with nothing after the colon.
            Assert.Equal(new[] { "ops:" }, Strings(host.Run("Get-VMHostAccount -Server esx50-hadm -Group | ForEach-Object { $_.Id + ':' + ($_.Users -join ',') }")));

            // Both hosts join the domain through the authentication objects piped from the central
            // server.
            host.Run("Get-VMHostAuthentication -VMHost h1,h2 -Server vc-hadm-2 | Set-VMHostAuthentication -JoinDomain -Domain corp.local -User admin -Password pw -Confirm:$false | Out-Null");
            // Only h1 leaves.
            host.Run("Get-VMHostAuthentication -VMHost h1 -Server vc-hadm-2 | Set-VMHostAuthentication -LeaveDomain -Confirm:$false | Out-Null");
            // h1 now has an empty domain and h2 keeps the one it joined.
            Assert.Equal(new[] { "h1:", "h2:corp.local" }, Strings(host.Run("Get-VMHostAuthentication -VMHost h1,h2 -Server vc-hadm-2 | ForEach-Object { $_.VMHost.Name + ':' + $_.Domain }")));
            // A second leave on a host that is no longer joined is refused.
            host.Run("Get-VMHostAuthentication -VMHost h1 -Server vc-hadm-2 | Set-VMHostAuthentication -LeaveDomain -Confirm:$false", out var notJoined);
            Assert.Contains("Host 'h1' is not joined to a domain", notJoined.First().ToString());
        }

        [Fact]
        public void PatchesFromAWebDepotAreInstalledOnHostsInMaintenance()
        {
            using var host = TwoHosts("vc-hadm-3");
            // A web depot on loopback serving two patch files from a folder.
            var depot = Path.Combine(Path.GetTempPath(), "hadm-depot-" + System.Guid.NewGuid().ToString("N"));
            // The files only need to exist and have content. The listener serves whatever bytes
            // they hold.
            Directory.CreateDirectory(depot);
            File.WriteAllText(Path.Combine(depot, "ESXi510-201210001.zip"), "bundle");
            File.WriteAllText(Path.Combine(depot, "net-fix-1.0.vib"), "vib");
            // Binding to port 0 lets the system pick a free port. The listener is stopped right
            // away so HttpListener can take that port number.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new System.Net.HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The background loop answers one request at a time until the listener stops.
            System.Threading.Tasks.Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    System.Net.HttpListenerContext c;
                    // GetContext throws once the listener is stopped or disposed, and both
                    // exceptions end the loop instead of faulting the task.
                    try { c = listener.GetContext(); } catch (System.Net.HttpListenerException) { return; } catch (System.ObjectDisposedException) { return; }
                    // GetFileName keeps only the last path segment, so a request can only read
                    // files directly inside the depot folder.
                    var file = Path.Combine(depot, Path.GetFileName(c.Request.Url.AbsolutePath));
                    if (File.Exists(file))
                    {
                        var bytes = File.ReadAllBytes(file);
                        // The length is set for HEAD requests too, so a client can learn the size
                        // without the body.
                        c.Response.ContentLength64 = bytes.Length;
                        if (c.Request.HttpMethod != "HEAD") c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    else c.Response.StatusCode = 404;
                    // Closing the response ends the request, including the 404 case.
                    c.Response.Close();
                }
            });
            try
            {
                // Two quoted URLs joined by a comma form a PowerShell array for -WebPath.
                var urls = "'http://127.0.0.1:" + port + "/ESXi510-201210001.zip','http://127.0.0.1:" + port + "/net-fix-1.0.vib'";
                host.Run("Install-VMHostPatch -VMHost h1 -WebPath " + urls + " -Confirm:$false", out var notInMaintenance);
                // Installing on a host outside maintenance mode is refused.
                Assert.Contains("to be in state Maintenance", notInMaintenance.First().ToString());
                host.Run("Set-VMHost h1,h2 -State Maintenance -WarningAction SilentlyContinue | Out-Null");
                // Results come host by host in URL order. Id is the file name without its
                // extension, so 'net-fix-1.0.vib' gives 'net-fix-1.0'.
                Assert.Equal(new[] { "h1:ESXi510-201210001:True", "h1:net-fix-1.0:True", "h2:ESXi510-201210001:True", "h2:net-fix-1.0:True" },
                    Strings(host.Run("Install-VMHostPatch -VMHost h1,h2 -WebPath " + urls + " -Confirm:$false | ForEach-Object { $_.VMHost.Name + ':' + $_.Id + ':' + $_.IsInstalled }")));
                // The installed patches are listed per host in the same order as installed.
                Assert.Equal(new[] { "h1:ESXi510-201210001", "h1:net-fix-1.0", "h2:ESXi510-201210001", "h2:net-fix-1.0" },
                    Strings(host.Run("Get-VMHostPatch -VMHost h1,h2 | ForEach-Object { $_.VMHost.Name + ':' + $_.Id }")));
                // A host path that does not exist on the host gives its own error.
                host.Run("Install-VMHostPatch -VMHost h1 -HostPath /vmfs/volumes/datastore1/nosuch.zip -Confirm:$false", out var noFile);
                Assert.Contains("/vmfs/volumes/datastore1/nosuch.zip was not found on the host", noFile.First().ToString());
            }
            finally
            {
                // Stopping the listener makes GetContext throw, which ends the serving loop before
                // the depot folder is deleted.
                listener.Stop();
                Directory.Delete(depot, true);
            }
        }

        [Fact]
        public void HostProfilesAreMadeAppliedCheckedExportedImportedAndRemoved()
        {
            using var host = TwoHosts("vc-hadm-4");
            // The .prf path is unique per run, and the finally block deletes it.
            var file = Path.Combine(Path.GetTempPath(), "hadm-" + System.Guid.NewGuid().ToString("N") + ".prf");
            try
            {
                // P1 takes h1 as reference and a description. P2 takes h2.
                host.Run("New-VMHostProfile -Name P1 -ReferenceHost h1 -Description first | Out-Null; New-VMHostProfile -Name P2 -ReferenceHost h2 | Out-Null");
                // Set-VMHostProfile returns the changed profile, so its new description can be
                // read from the output.
                Assert.Equal(new[] { "P1:changed" }, Strings(host.Run("Get-VMHostProfile P1 | Set-VMHostProfile -Description changed | ForEach-Object { $_.Name + ':' + $_.Description }")));
                Assert.Equal(new[] { "P1", "P2" }, Strings(host.Run("Get-VMHostProfile | ForEach-Object Name")));
                host.Run("Get-VMHostProfile nosuch", out var notFound);
                Assert.Contains("VMHostProfile with Name 'nosuch' was not found", notFound.First().ToString());
                // An id not on the server is reported once, as not found.
                host.Run("Get-VMHostProfile -Id HostProfile-hostprofile-999", out var noId);
                // Single shows the unknown id yields exactly one not-found error.
                Assert.Contains("VMHostProfile with Id 'HostProfile-hostprofile-999' was not found", noId.Single().ToString());

                // h2 differs from the profile of h1 in one option; applying it needs the host-specific input.
                host.Run("Set-VMHostAdvancedConfiguration -VMHost h2 -Name Mem.ShareScanTime -Value 30 -Confirm:$false -WarningAction SilentlyContinue | Out-Null");
                // -AssociateOnly attaches P1 to both hosts without applying it, so h2 keeps the
                // value 30 set just before.
                host.Run("Apply-VMHostProfile -Entity h1,h2 -Profile P1 -AssociateOnly -Confirm:$false | Out-Null");
                // Only hosts out of compliance give a result. h1 adds nothing, and h2 names the
                // one option that differs.
                Assert.Equal(new[] { "h2:Mem.ShareScanTime" }, Strings(host.Run("Test-VMHostProfileCompliance -VMHost h1,h2 | ForEach-Object { $_.VMHost.Name + ':' + ($_.IncomplianceElementList | ForEach-Object PropertyName) }")));
                // Applying to h2 needs a value for the host name option, which is marked Required.
                Assert.Equal(new[] { "advancedOption.Misc.HostName.value:Required" }, Strings(host.Run("Get-VMHostProfileRequiredInput -VMHost h2 -Profile P1 | ForEach-Object { $_.Key + ':' + $_.Type }")));
                // h2 enters maintenance mode before the profile is applied.
                host.Run("Set-VMHost h2 -State Maintenance -WarningAction SilentlyContinue | Out-Null");
                // No -Profile is given, so the profile associated above is used. The hashtable
                // supplies the required input.
                host.Run("Apply-VMHostProfile -Entity h2 -Variable @{ 'advancedOption.Misc.HostName.value' = 'h2' } -Confirm:$false | Out-Null");
                // No output means both hosts now comply.
                Assert.Empty(host.Run("Test-VMHostProfileCompliance -VMHost h1,h2"));

                // Export and import keep the options; removing by entity detaches the host.
                host.Run("Export-VMHostProfile -Profile P1 -FilePath '" + file + "' -Force | Out-Null");
                // The import creates P3 under a new name with h2 as reference, and returns it with
                // the given description.
                Assert.Equal(new[] { "P3:imported" }, Strings(host.Run("Import-VMHostProfile -FilePath '" + file + "' -Name P3 -ReferenceHost h2 -Description imported | ForEach-Object { $_.Name + ':' + $_.Description }")));
                // Removing by entity detaches h2 from its profile but leaves P1 in place, as the
                // next listing shows.
                host.Run("Remove-VMHostProfile -Profile P2 -Confirm:$false; Remove-VMHostProfile -Entity h2 -Confirm:$false");
                Assert.Equal(new[] { "P1", "P3" }, Strings(host.Run("Get-VMHostProfile | ForEach-Object Name")));
                host.Run("Test-VMHostProfileCompliance -VMHost h2", out var detached);
                // After the removal by entity, h2 has no profile to test against.
                Assert.Contains("Host 'h2' has no associated host profile", detached.First().ToString());
                // A removed host leaves the profiles it was associated with and the reference of.
                host.Run("Remove-VMHost h1 -Confirm:$false");
                host.Run("Test-VMHostProfileCompliance -Profile P1", out var noEntity);
                // h1 was P1's only remaining associated host, so removing h1 leaves P1 with none.
                Assert.Contains("Host profile 'P1' has no associated entity", noEntity.Single().ToString());
                // String interpolation turns a null ReferenceHostId into "", so the empty string
                // shows the removed host is no longer P1's reference.
                Assert.Equal("", host.Run("\"$((Get-VMHostProfile P1).ReferenceHostId)\"").Single().ToString());

                host.Run("Get-VMHostProfile P3 | Set-VMHostProfile -Name P1", out var taken);
                // Renaming to a name another profile holds is refused.
                Assert.Contains("The profile P1 already exists", taken.Single().ToString());

                // With a host reached directly also connected, the import goes to the reference host's server only.
                host.Run("Connect-VIServer esx-hadm-4 -User root -Password p | Out-Null; Import-VMHostProfile -FilePath '" + file + "' -Name P4 -ReferenceHost h2", out var otherServer);
                // With a direct host connection also open, the import reports an error for that
                // other server.
                Assert.Contains("is on a different server", otherServer.First().ToString());
                // P4 was still created on the reference host's server, and sorting makes the order
                // fixed.
                Assert.Equal(new[] { "P1", "P3", "P4" }, Strings(host.Run("Get-VMHostProfile | ForEach-Object Name | Sort-Object")));

                // Two vCenters whose hosts have the same ids: the import goes to the reference host's server alone.
                using var two = new ModuleHost();
                // Multiple mode keeps both connections as defaults. Each server gets its own DC1
                // and a host named after the server.
                two.Run("Set-PowerCLIConfiguration -DefaultVIServerMode Multiple -Scope Session -Confirm:$false | Out-Null; foreach ($s in 'vc-hadm-4c','vc-hadm-4d') { Connect-VIServer $s -User u -Password p | Out-Null; Add-VMHost \"h-$s\" -Location (New-Datacenter DC1 -Location (Get-Folder -NoRecursion -Server $s)) -User root -Password x -Force | Out-Null }");
                // The out parameter is discarded with _ because only the resulting profiles are
                // checked.
                two.Run("Import-VMHostProfile -FilePath '" + file + "' -Name P5 -ReferenceHost h-vc-hadm-4d", out var _);
                // Exactly one profile exists across both servers, on the one that holds the
                // reference host.
                Assert.Equal(new[] { "P5:vc-hadm-4d" }, Strings(two.Run("Get-VMHostProfile | ForEach-Object { $_.Name + ':' + $_.Server.Name }")));
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup works even if the
                // export never ran.
                File.Delete(file);
            }
        }
    }
}
