/*
 * Exercises statistics, events and logs, alarms, roles and permissions, custom attributes,
 * advanced settings and views through PowerShell scripts that a ModuleHost runs. Most tests start
 * from Inventory, whose session variables ($dc, $h, $vm1, $vm2) later scripts in the same host
 * read. Results are compared as text, and errors come back through the out parameter. Some tests
 * open a second connection, such as an API 2.0 or direct host server, to check behaviour that only
 * differs there.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Statistics, events and logs, alarms, permissions, custom attributes, advanced settings, views.</summary>
    public class ManagementTests
    {
        /// <summary>
        /// Connects to the given server and builds DC1, host1 and two VMs on it. The objects stay
        /// in the session variables $dc, $h, $vm1 and $vm2 for the caller's scripts.
        /// </summary>
        private static ModuleHost Inventory(string server)
        {
            var host = new ModuleHost();
            host.Run($"Connect-VIServer {server} -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force; $vm1 = New-VM -Name vm1 -VMHost $h; $vm2 = New-VM -Name vm2 -VMHost $h");
            return host;
        }

        [Fact]
        public void StatisticsAreComputedFromTheObjectsAndIntervalsChange()
        {
            using var host = Inventory("vc-mgmt-1");
            // $vm1 is reassigned to the started VM. vm2's limit is set before it starts, so its
            // use is capped from the first sample.
            host.Run("$vm1 = Start-VM $vm1; Get-VMResourceConfiguration $vm2 | Set-VMResourceConfiguration -CpuLimitMhz 1000 | Out-Null; Start-VM $vm2 | Out-Null");

            // A VM's CPU use is bounded by its limit.
            var mhz = host.Run("Get-Stat -Entity vm1,vm2,host1 -Stat cpu.usagemhz.average -Realtime -MaxSamples 1 | ForEach-Object { '{0}={1}' -f $_.Entity.Name, $_.Value }");
            // vm1 runs unlimited at 2400, vm2 is held to its 1000 MHz limit, and host1 reports
            // 3400, the sum of the two.
            Assert.Equal(new[] { "vm1=2400", "vm2=1000", "host1=3400" }, mhz.Select(o => o.ToString()).ToArray());
            // The stat types of a VM and a host together include the uptime counter read below.
            Assert.Contains("sys.uptime.latest", host.Run("Get-StatType -Entity vm1,host1").Select(o => o.ToString()));
            // A VM's uptime counts from its boot.
            Assert.True(System.Convert.ToDouble(host.Run("Start-Sleep 1; (Get-Stat -Entity vm1 -Stat sys.uptime.latest -Realtime -MaxSamples 1).Value").Single().BaseObject) >= 1);

            // The two intervals get a new storage time in one pipeline.
            host.Run("Get-StatInterval 'Past day','Past week' | Set-StatInterval -StorageTimeSecs 1209600 -Confirm:$false | Out-Null");
            // Periods 300 and 1800 read the new value, while 7200 keeps 2592000. So the two
            // changed intervals are the ones with those periods.
            Assert.Equal(new[] { "1209600", "1209600", "2592000" }, host.Run("Get-StatInterval -SamplingPeriodSecs 300,1800,7200 | ForEach-Object StorageTimeSecs").Select(o => o.ToString()).ToArray());
            // Set-StatInterval returns the changed interval, so its new period is read straight
            // from the result.
            Assert.Equal("60", host.Run("(Set-StatInterval -Interval 'Past day' -SamplingPeriodSecs 60 -Confirm:$false).SamplingPeriodSecs").Single().ToString());
            host.Run("Get-StatInterval nosuch", out var notFound);
            // An unknown interval name is reported.
            Assert.Contains("Stat interval with name 'nosuch' was not found", notFound.First().ToString());

            // Intervals are created and removed on servers of API 2.0 only.
            host.Run("New-StatInterval -Name 'Past hour' -SamplingPeriodSecs 60 -StorageTimeSecs 3600 -Confirm:$false", out var notSupported);
            // On this server, which is not API 2.0, creating an interval is refused.
            Assert.Contains("not supported on this server", notSupported.First().ToString());
            // $old is an API 2.0 server. New intervals of 60 and 120 seconds are added to its
            // list.
            host.Run("$old = Connect-VIServer vc20-mgmt-1 -User u -Password p; New-StatInterval -Name 'Past hour' -SamplingPeriodSecs 60 -StorageTimeSecs 3600 -Server $old -Confirm:$false | Out-Null; New-StatInterval -Name 'Past 2h' -SamplingPeriodSecs 120 -StorageTimeSecs 7200 -Server $old -Confirm:$false | Out-Null");
            // The list comes ordered by period, so the two new intervals come before 300.
            Assert.Equal(new[] { "60", "120", "300" }, host.Run("Get-StatInterval -Server $old | ForEach-Object SamplingPeriodSecs | Select-Object -First 3").Select(o => o.ToString()).ToArray());
            // 'Past hour' (60) and 'Past day' (300) are removed together.
            host.Run("Get-StatInterval 'Past hour','Past day' -Server $old | Remove-StatInterval -Confirm:$false");
            // Starting from 60, 120, 300, 1800, 7200, 86400, removing 60 and 300 leaves these
            // four.
            Assert.Equal(new[] { "120", "1800", "7200", "86400" }, host.Run("Get-StatInterval -Server $old | ForEach-Object SamplingPeriodSecs").Select(o => o.ToString()).ToArray());
            // There an interval is changed by its name, its sampling period too.
            Assert.Equal("240", host.Run("(Set-StatInterval -Interval 'Past 2h' -SamplingPeriodSecs 240 -Server $old -Confirm:$false).SamplingPeriodSecs").Single().ToString());
            // Not to a period another interval has.
            host.Run("Set-StatInterval -Interval 'Past 2h' -SamplingPeriodSecs 1800 -Server $old -Confirm:$false", out var taken);
            // Checks the error text and that period 1800 still belongs to exactly one interval.
            // The second argument shows the error text if the check fails.
            Assert.True(taken.Single().ToString().Contains("1800 already exists") && host.Run("Get-StatInterval -SamplingPeriodSecs 1800 -Server $old").Count == 1, taken.Single().ToString());
            // The extra connection is closed so the host ends with only its first server.
            host.Run("Disconnect-VIServer $old -Confirm:$false");
        }

        [Fact]
        public void EventsAreTheStateChangesAndLogBundlesAreDownloaded()
        {
            using var host = Inventory("vc-mgmt-2");
            // Powering on vm1 adds a task event, which comes first in the next list.
            host.Run("$vm1 = Start-VM $vm1");

            // The two VMs' events come in this order: vm1's power-on, then both creations.
            Assert.Equal(new[] { "Task PowerOnVM on vm1 completed", "VirtualMachine vm1 created by task CreateVM", "VirtualMachine vm2 created by task CreateVM" },
                host.Run("Get-VIEvent -Entity $vm1,$vm2 | ForEach-Object FullFormattedMessage").Select(o => o.ToString()).ToArray());
            Assert.Equal(new[] { "Datacenter DC1 created" }, host.Run("Get-VIEvent -Entity $dc | ForEach-Object FullFormattedMessage").Select(o => o.ToString()).ToArray());
            // The host's events start with its addition by the standalone-host task.
            Assert.Contains("added by task AddStandaloneHost", host.Run("Get-VIEvent -Entity (Get-VMHost) | ForEach-Object FullFormattedMessage").Select(o => o.ToString()).First());
            host.Run("New-VIRole -Name Ops | Out-Null");
            // MaxSamples 1 returns the newest event, which is the role just created.
            Assert.Equal("Role Ops created", host.Run("(Get-VIEvent -MaxSamples 1).FullFormattedMessage").Single().ToString());
            // A -Start one hour back still returns that role event as the newest.
            Assert.Equal("Role Ops created", host.Run("(Get-VIEvent -Start (Get-Date).AddHours(-1) -MaxSamples 1).FullFormattedMessage").Single().ToString());
            // A host offers exactly two log keys.
            Assert.Equal(new[] { "events", "tasks" }, host.Run("Get-LogType -VMHost $h | ForEach-Object Key").Select(o => o.ToString()).ToArray());
            Assert.Contains("ComputeResource host1 created by task AddStandaloneHost", host.Run("(Get-Log -Key events).Entries -join '|'").Single().ToString());

            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vc-mgmt-2-bundles");
            System.IO.Directory.CreateDirectory(dir);
            // One bundle comes from the server and one from host1. Double braces in the
            // interpolated C# string give single braces in the script.
            var files = host.Run($"(Get-Log -Bundle -DestinationPath '{dir}').Data.FullName; Get-Log -Bundle -VMHost $h -DestinationPath '{dir}' | ForEach-Object {{ $_.Data.FullName }}").Select(o => o.ToString()).ToArray();
            Assert.Equal(2, files.Length);
            // Each bundle file has content.
            Assert.All(files, f => Assert.True(new System.IO.FileInfo(f).Length > 0));
            // The host's bundle is named after host1.
            Assert.Contains(files, f => System.IO.Path.GetFileName(f).Contains("host1"));
            // The host's events log holds VM creations made on it.
            Assert.Contains("VirtualMachine vm2 created", host.Run("(Get-Log -VMHost $h -Key events).Entries -join '|'").Single().ToString());
            host.Run("Get-Log -Key nosuch", out var notFound);
            // An unknown log key is reported.
            Assert.Contains("Log 'nosuch' was not found", notFound.First().ToString());
        }

        [Fact]
        public void AlarmDefinitionsActionsAndTriggersChange()
        {
            using var host = new ModuleHost();
            // Servers read at once: every server's alarms, no error.
            using (var other = new ModuleHost())
            {
                // Twelve servers connected in one pipeline are passed to -Server at once. 48 is 12
                // servers times 4 definitions each, the same count one datacenter shows below.
                Assert.Equal(48, other.Run("Get-AlarmDefinition -Server (1..12 | ForEach-Object { Connect-VIServer vc-mgmt-3$_ -User u -Password p })", out var many).Count);
                // No errors, so reading many servers at once loses none of them.
                Assert.Empty(many);
            }
            host.Run("Connect-VIServer vc-mgmt-3 -User u -Password p | Out-Null; $a = Get-AlarmDefinition 'Virtual machine CPU usage','Virtual machine memory usage'");

            // Both definitions get the new description and repeat time, and each gets one email
            // action.
            host.Run("$a | Set-AlarmDefinition -Description changed -ActionRepeatMinutes 10 | Out-Null; $a | ForEach-Object { New-AlarmAction -AlarmDefinition $_ -Email -To ops@example.com -Subject hi } | Out-Null");
            // The wildcard matches exactly these two definitions, and both read "changed:10".
            Assert.Equal(new[] { "changed:10", "changed:10" }, host.Run("Get-AlarmDefinition 'Virtual machine*' | ForEach-Object { '{0}:{1}' -f $_.Description, $_.ActionRepeatMinutes }").Select(o => o.ToString()).ToArray());
            // The regex strips everything up to '@' and from ':' on, leaving the server name of
            // each action's client. There is one action per definition.
            Assert.Equal(new[] { "vc-mgmt-3", "vc-mgmt-3" }, host.Run("Get-AlarmAction -AlarmDefinition $a | ForEach-Object { $_.Client.ConnectionId -replace '.*@|:.*' }").Select(o => o.ToString()).ToArray());
            // A Green to Yellow trigger is added to the email action of the first definition.
            host.Run("Get-AlarmAction -AlarmDefinition $a[0] -ActionType SendEmail | New-AlarmActionTrigger -StartStatus Green -EndStatus Yellow | Out-Null");
            // The existing Yellow to Red trigger comes first and the new one follows.
            Assert.Equal(new[] { "Yellow>Red", "Green>Yellow" }, host.Run("Get-AlarmAction -AlarmDefinition $a[0] | Get-AlarmActionTrigger | ForEach-Object { '{0}>{1}' -f $_.StartStatus, $_.EndStatus }").Select(o => o.ToString()).ToArray());
            host.Run("Get-AlarmAction -AlarmDefinition $a[0] | Get-AlarmActionTrigger | Select-Object -First 1 | Remove-AlarmActionTrigger -Confirm:$false");
            // Removing the first trigger leaves only the one just added.
            Assert.Equal(new[] { "Green>Yellow" }, host.Run("Get-AlarmAction -AlarmDefinition $a[0] | Get-AlarmActionTrigger | ForEach-Object { '{0}>{1}' -f $_.StartStatus, $_.EndStatus }").Select(o => o.ToString()).ToArray());
            // A top-level domain longer than four letters is a valid address.
            Assert.Equal("SendEmail", host.Run("New-AlarmAction -AlarmDefinition $a[1] -Email -To ops@example.museum -Subject hi | ForEach-Object ActionType").Single().ToString());
            host.Run("Get-AlarmAction -AlarmDefinition $a[0] | Get-AlarmActionTrigger | Remove-AlarmActionTrigger -Confirm:$false", out var last);
            // An action keeps at least one trigger, so removing its only one is refused.
            Assert.Contains("the last trigger cannot be removed", last.Single().ToString());
            // An action set alone (not in a group) by another client is removed too.
            host.Run("$i = $a[1].ExtensionData.Info; $t = New-Object EvteTo.Vim.AlarmTriggeringAction; $t.Action = New-Object EvteTo.Vim.SendEmailAction; $t.Action.ToList = 'x@example.com'; $t.Action.CcList = ''; $t.Action.Subject = 's'; $t.Action.Body = ''; $s = New-Object EvteTo.Vim.AlarmTriggeringActionTransitionSpec; $s.StartState = 'yellow'; $s.FinalState = 'red'; $t.TransitionSpecs = @($s); $i.Action = $t; $a[1].ExtensionData.ReconfigureAlarm($i)");
            // This also removes the single action that ReconfigureAlarm set outside a group on the
            // second definition.
            host.Run("Get-AlarmAction -AlarmDefinition $a | Remove-AlarmAction -Confirm:$false");
            Assert.Empty(host.Run("Get-AlarmAction -AlarmDefinition $a"));
            // A datacenter is created on this connection, which has no DC1 yet.
            host.Run("New-Datacenter DC1 -Location (Get-Folder -NoRecursion) | Out-Null");
            // A datacenter inherits 4 definitions, the per-server count that also gave 48 above.
            Assert.Equal(4, host.Run("Get-AlarmDefinition -Entity DC1").Count);
            host.Run("Get-AlarmDefinition nosuch", out var notFound);
            // An unknown definition name is reported.
            Assert.Contains("AlarmDefinition with Name 'nosuch' was not found", notFound.First().ToString());
        }

        [Fact]
        public void RolesAndPermissionsChangeForAccounts()
        {
            using var host = new ModuleHost();
            // Logging in once with the other account and disconnecting makes the server know it,
            // so Get-VIAccount lists it alongside u.
            host.Run("Connect-VIServer vc-mgmt-4 -User alice -Password p | Out-Null; Disconnect-VIServer * -Confirm:$false");
            host.Run("Connect-VIServer vc-mgmt-4 -User u -Password p | Out-Null; $root = Get-Folder -NoRecursion; $dc = New-Datacenter DC1 -Location $root; $f = New-Folder F1 -Location $root");
            Assert.Equal(new[] { "alice", "u" }, host.Run("Get-VIAccount | ForEach-Object Id | Sort-Object").Select(o => o.ToString()).ToArray());

            // Ops starts with two privileges and Ops2 with none.
            host.Run("New-VIRole -Name Ops -Privilege 'VirtualMachine Create','Folder Create' | Out-Null; New-VIRole -Name Ops2 | Out-Null");
            // One privilege is added and one removed from Ops, and Ops2 is renamed Ops3.
            host.Run("Set-VIRole -Role Ops -AddPrivilege 'Host Edit' | Out-Null; Set-VIRole -Role Ops -RemovePrivilege 'Folder Create' | Out-Null; Set-VIRole -Role Ops2 -Name Ops3 | Out-Null");
            // The role list stores privilege ids with dots ('Folder.Create'), while the cmdlets
            // took them with a space.
            Assert.Equal("Folder.Create:False Host.Edit:True", host.Run("$r = (Get-View -Id AuthorizationManager-AuthorizationManager).RoleList; $p = ($r | Where-Object Name -eq Ops).Privilege; 'Folder.Create:{0} Host.Edit:{1}' -f ($p -contains 'Folder.Create'), ($p -contains 'Host.Edit')").Single().ToString());

            // Two permissions are created, then set to ReadOnly without propagation. $p is rebound
            // to the results of the set.
            host.Run("$p = @(New-VIPermission -Entity $dc -Principal alice -Role Ops; New-VIPermission -Entity $f -Principal alice -Role Ops); $p = $p | Set-VIPermission -Role ReadOnly -Propagate:$false");
            Assert.Equal(new[] { "DC1:ReadOnly:False", "F1:ReadOnly:False" }, host.Run("$p | ForEach-Object { '{0}:{1}:{2}' -f $_.Entity.Name, $_.Role, $_.Propagate }").Select(o => o.ToString()).ToArray());
            // The host permission is appended to $p so the removal below covers all three.
            host.Run("Add-VMHost h1 -Location $dc -User root -Password x -Force | Out-Null; $h = New-VIPermission -Entity (Get-VMHost h1) -Principal alice -Role Ops -Propagate:$false; $p += $h");
            // Setting only the role keeps the Propagate value the permission was created with.
            Assert.Equal("h1:ReadOnly:False", host.Run("$h | Set-VIPermission -Role ReadOnly | ForEach-Object { '{0}:{1}:{2}' -f $_.Entity.Name, $_.Role, $_.Propagate }").Single().ToString());
            // All three permissions and both roles are removed in one script.
            host.Run("$p | Remove-VIPermission -Confirm:$false; Remove-VIRole -Role Ops,Ops3 -Confirm:$false");
            // Only the Administrators permission remains after the removal.
            Assert.Equal(new[] { "Administrators" }, host.Run("(Get-View -Id AuthorizationManager-AuthorizationManager).RetrieveAllPermissions() | ForEach-Object Principal").Select(o => o.ToString()).ToArray());
            Assert.DoesNotContain("Ops", host.Run("(Get-View -Id AuthorizationManager-AuthorizationManager).RoleList | ForEach-Object Name").Select(o => o.ToString()));
            // A permission on a template leads back to the template.
            Assert.Equal("t1", host.Run("$t = New-Template -VM (New-VM -Name v1 -VMHost h1) -Name t1 -Location $dc; (New-VIPermission -Entity $t -Principal alice -Role ReadOnly).Entity.Name").Single().ToString());
            host.Run("New-VIRole -Name Admin", out var duplicate);
            // The built-in Admin role name cannot be reused.
            Assert.Contains("A role named 'Admin' already exists", duplicate.First().ToString());
            // After switching to a directly reached host, a local account is created there.
            host.Run("Disconnect-VIServer * -Confirm:$false; Connect-VIServer esx-mgmt-4 -User root -Password p | Out-Null; New-VMHostAccount -Id bob -Password 'Pw1!' | Out-Null");
            // The new account is found by Id, and permissions on the host accept it as well as
            // root as principal.
            Assert.Equal(new[] { "bob", "bob", "root" }, host.Run("Get-VIAccount -Id bob | ForEach-Object Id; 'bob','root' | ForEach-Object { (New-VIPermission -Entity (Get-VMHost) -Principal $_ -Role Admin).Principal }").Select(o => o.ToString()).ToArray());
        }

        [Fact]
        public void CustomAttributesAndAnnotationsChange()
        {
            using var host = Inventory("vc-mgmt-5");
            // Owner is limited to VMs. Cost has no target type and is renamed Budget.
            host.Run("New-CustomAttribute -Name Owner -TargetType VirtualMachine | Out-Null; New-CustomAttribute -Name Cost | Out-Null; Set-CustomAttribute -CustomAttribute Cost -Name Budget | Out-Null");
            // Budget's empty target type leaves nothing after the colon.
            Assert.Equal(new[] { "Owner:VirtualMachine", "Budget:" }, host.Run("Get-CustomAttribute | ForEach-Object { '{0}:{1}' -f $_.Name, $_.TargetType }").Select(o => o.ToString()).ToArray());
            // -Id keeps the attributes of those keys or Uids.
            Assert.Equal(new[] { "Budget", "Owner" }, host.Run("(Get-CustomAttribute -Id (Get-CustomAttribute Budget).Key).Name; (Get-CustomAttribute -Id (Get-CustomAttribute Owner).Uid).Name").Select(o => o.ToString()).ToArray());

            // Owner is set on both VMs and Budget on the host.
            host.Run("Set-Annotation -Entity $vm1,$vm2 -CustomAttribute Owner -Value alice | Out-Null; Set-Annotation -Entity $h -CustomAttribute Budget -Value 100 | Out-Null");
            // 3>$null drops the warning stream these custom field cmdlets write.
            host.Run("New-CustomField -Entity $vm1 -Name Dept -Value RD 3>$null | Out-Null; Set-CustomField -Entity $vm2 -Name Dept -Value Sales 3>$null | Out-Null");
            // Where-Object Value drops annotations without a value. Results follow the entity
            // order piped in.
            Assert.Equal(new[] { "vm1:Owner=alice", "vm1:Dept=RD", "vm2:Owner=alice", "vm2:Dept=Sales", "host1:Budget=100" }, host.Run("$vm1,$vm2,$h | Get-Annotation | Where-Object Value | ForEach-Object { '{0}:{1}={2}' -f $_.AnnotatedEntity.Name, $_.Name, $_.Value }").Select(o => o.ToString()).ToArray());
            // The name may be a wildcard.
            Assert.Equal("100", host.Run("(Get-Annotation -Entity $h -Name 'Bud*').Value").Single().ToString());
            // The VM objects expose the field values through their CustomFields indexer.
            Assert.Equal(new[] { "RD", "Sales" }, host.Run("Get-VM vm1,vm2 | ForEach-Object { $_.CustomFields['Dept'] }").Select(o => o.ToString()).ToArray());

            // The custom field is removed for vm1, then both named attributes are removed.
            host.Run("Remove-CustomField -Entity $vm1 -Name Dept -Confirm:$false 3>$null | Out-Null; Remove-CustomAttribute -CustomAttribute Owner,Budget -Confirm:$false");
            // The empty list shows that the Dept attribute is gone as well, not only vm1's value.
            Assert.Empty(host.Run("Get-CustomAttribute"));
            host.Run("Set-Annotation -Entity $vm1 -CustomAttribute nosuch -Value x", out var notFound);
            // Setting an annotation for an unknown attribute is reported.
            Assert.Contains("Annotation 'nosuch' was not found", notFound.First().ToString());
            // A name is unique among the attributes of one type, on rename as on create.
            host.Run("New-CustomAttribute -Name Site -TargetType VMHost | Out-Null; New-CustomAttribute -Name Zone -TargetType VirtualMachine | Set-CustomAttribute -Name Site | Out-Null");
            // The rename to Site succeeds because the existing Site belongs to another target
            // type.
            Assert.Equal(new[] { "Site:VMHost", "Site:VirtualMachine" }, host.Run("Get-CustomAttribute | ForEach-Object { '{0}:{1}' -f $_.Name, $_.TargetType }").Select(o => o.ToString()).ToArray());
            // With two servers, a Uid gives its own server's attribute alone; a key gives the attribute of that key on each.
            host.Run("Disconnect-VIServer * -Confirm:$false; Set-PowerCLIConfiguration -DefaultVIServerMode Multiple -Scope Session -Confirm:$false | Out-Null; Connect-VIServer vc-mgmt-5a -User u -Password p | Out-Null; Connect-VIServer vc-mgmt-5b -User u -Password p | Out-Null");
            // Rack exists only on the first server and Site only on the second.
            host.Run("New-CustomAttribute -Name Rack -Server vc-mgmt-5a | Out-Null; New-CustomAttribute -Name Site -Server vc-mgmt-5b | Out-Null");
            // The Uid returns the second server's Site alone. The key matches Rack on the first
            // server and Site on the second, shown sorted as "Rack,Site".
            Assert.Equal(new[] { "Site", "Rack,Site" }, host.Run("(Get-CustomAttribute -Id (Get-CustomAttribute -Server vc-mgmt-5b).Uid).Name -join ','; (Get-CustomAttribute -Id (Get-CustomAttribute -Server vc-mgmt-5b).Key | Sort-Object Name).Name -join ','").Select(o => o.ToString()).ToArray());
        }

        [Fact]
        public void AdvancedSettingsOfServerVmAndClusterChange()
        {
            using var host = Inventory("vc-mgmt-6");
            // The cluster has HA enabled, which the ClusterHA settings below rely on.
            host.Run("$s = $global:DefaultVIServer; $c = New-Cluster C1 -Location $dc -HAEnabled");
            host.Run("New-AdvancedSetting -Entity $s -Name custom.a -Value 1 -Confirm:$false | Out-Null; New-AdvancedSetting -Entity $vm1 -Name guest.x -Value yes -Confirm:$false | Out-Null");
            // The ClusterHA type makes these cluster HA options.
            host.Run("New-AdvancedSetting -Entity $c -Name das.isolationaddress1 -Value 10.0.0.1 -Type ClusterHA -Confirm:$false | Out-Null; New-AdvancedSetting -Entity $c -Name das.isolationaddress2 -Value 10.0.0.2 -Type ClusterHA -Confirm:$false | Out-Null");

            // Settings of a server, a VM and a cluster are changed in one pipeline.
            host.Run("@(Get-AdvancedSetting -Entity $s -Name custom.a; Get-AdvancedSetting -Entity $vm1 -Name guest.x; Get-AdvancedSetting -Entity $c -Name das.isolationaddress1) | Set-AdvancedSetting -Value 9 -Confirm:$false | Out-Null");
            host.Run("Get-AdvancedSetting -Entity $c -Name das.isolationaddress2 | Remove-AdvancedSetting -Confirm:$false");
            // Listing the VM and the cluster without -Name shows only the changed settings, and
            // isolationaddress2 is gone.
            Assert.Equal(new[] { "custom.a=9", "guest.x=9", "das.isolationaddress1=9" }, host.Run("@(Get-AdvancedSetting -Entity $s -Name custom.a; Get-AdvancedSetting -Entity $vm1; Get-AdvancedSetting -Entity $c) | ForEach-Object { '{0}={1}' -f $_.Name, $_.Value }").Select(o => o.ToString()).ToArray());
            host.Run("New-AdvancedSetting -Entity $s -Name event.maxAge -Value 3 -Confirm:$false", out var exists);
            // The server already has event.maxAge, so creating it is refused.
            Assert.Contains("Option 'event.maxAge' already exists", exists.First().ToString());
            host.Run("Get-AdvancedSetting -Entity $h -Name Mem.ShareScanTime | Set-AdvancedSetting -Value abc -Confirm:$false", out var notInt);
            // The host option is Int32, so a text value fails with exactly one conversion error.
            Assert.Contains("Value of 'Mem.ShareScanTime' of type 'String' cannot be converted to 'Int32'", notInt.Single().ToString());
            // A server name without '-' (the README's localhost).
            Assert.Equal("event.maxAge=4", host.Run("$n = Connect-VIServer mgmtsix -User u -Password p; Get-AdvancedSetting -Entity $n -Name event.maxAge | Set-AdvancedSetting -Value 4 -Confirm:$false | % { '{0}={1}' -f $_.Name, $_.Value }").Single().ToString());
        }

        [Fact]
        public void ViewsLeadBackToObjectsAndExtensionPropertiesShowOnOutput()
        {
            using var host = Inventory("vc-mgmt-7");
            // Views come back in the order the objects were given.
            Assert.Equal(new[] { "vm1", "host1" }, host.Run("Get-View -VIObject $vm1,$h | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // The 'vm.*' filter matches both VMs. -Property fills only Name and the CPU count,
            // which is 1 for each.
            Assert.Equal(new[] { "vm1:1", "vm2:1" }, host.Run("Get-View -ViewType VirtualMachine -Filter @{Name='vm.*'} -Property Name,Config.Hardware.NumCPU | ForEach-Object { '{0}:{1}' -f $_.Name, $_.Config.Hardware.NumCPU }").Select(o => o.ToString()).ToArray());
            Assert.Equal("Vim server stand-in", host.Run("(Get-View ServiceInstance).Content.About.Name").Single().ToString());
            // Piping views back gives the VM objects themselves.
            Assert.Equal(new[] { "vm1", "vm2" }, host.Run("Get-View -ViewType VirtualMachine | Get-VIObjectByVIView | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // Reading views created no extra VMs.
            Assert.Equal(2, host.Run("Get-VM").Count);

            // HwVersion comes from a view property path. NumVMs runs a script that counts the
            // host's VMs.
            host.Run("New-VIProperty -Name HwVersion -ObjectType VirtualMachine -ValueFromExtensionProperty 'Config.Version' | Out-Null; New-VIProperty -Name NumVMs -ObjectType VMHost -Value { param($x) $x.Name + '=' + @(Get-VM -Location $x).Count } | Out-Null");
            // Each object has only its own type's property, and the missing one formats as empty.
            // So a VM shows its version and the host shows its count.
            Assert.Equal(new[] { "vm1:vmx-08", "vm2:vmx-08", "host1:host1=2" }, host.Run("@(Get-VM; Get-VMHost) | ForEach-Object { '{0}:{1}{2}' -f $_.Name, $_.HwVersion, $_.NumVMs }").Select(o => o.ToString()).ToArray());
            host.Run("Get-VIProperty -Name HwVersion | Remove-VIProperty");
            // Only NumVMs remains after the removal.
            Assert.Equal(new[] { "NumVMs" }, host.Run("Get-VIProperty | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // Filtering by the host type finds the remaining property.
            Assert.Equal("NumVMs", host.Run("Get-VIProperty -ObjectType VMHost | ForEach-Object Name").Single().ToString());
            // A type pattern reports no error for the matching types that have no property.
            Assert.Equal("NumVMs", host.Run("Get-VIProperty -ObjectType 'VM*' | ForEach-Object Name").Single().ToString());
            host.Run("Get-View -Id VirtualMachine-vm-999", out var notFound);
            // An id that matches no object is reported.
            Assert.Contains("View of object 'VirtualMachine-vm-999' was not found", notFound.First().ToString());
            // The last property is removed so later output on this host has none.
            host.Run("Remove-VIProperty -Name NumVMs -ObjectType VMHost");
            // A host as search root holds its VMs alone.
            host.Run("$h2 = Add-VMHost -Name host2 -Location DC1 -User root -Password pw -Force; New-VM -Name vm3 -VMHost $h2 | Out-Null");
            // With host2's MoRef as search root, only the VM made on host2 is returned.
            Assert.Equal(new[] { "vm3" }, host.Run("Get-View -ViewType VirtualMachine -SearchRoot $h2.ExtensionData.MoRef | ForEach-Object Name").Select(o => o.ToString()).ToArray());
        }
    }
}
