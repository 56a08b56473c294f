/*
 * Exercises host cmdlets through ModuleHost, which runs PowerShell script text in one session and
 * returns its output, or hands back its errors through the overload with an out parameter. Each
 * test connects to a server name of its own and builds a small inventory. It then changes host
 * state with one cmdlet and reads it back with Get-VMHost or a matching Get- cmdlet, formatting
 * properties into strings so one array comparison checks every host. Commands run in order in one
 * session, so later scripts see the variables and state left by earlier ones. Failing cases assert
 * on a fragment of the first or only error message.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Hosts, their power, services, firewall, time, syslog and SNMP against the in-process Vim stand-in.</summary>
    public class HostTests
    {
        /// <summary>
        /// Builds the shared two-host layout: host1 sits directly in datacenter DC1 and host2
        /// inside cluster CL1, giving one standalone and one clustered host. The datacenter and
        /// cluster stay in the session variables $dc and $cl for any later script on the same
        /// ModuleHost. The caller owns the returned host and disposes it.
        /// </summary>
        private static ModuleHost TwoHosts(string server)
        {
            var host = new ModuleHost();
            host.Run("Connect-VIServer " + server + " -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion); $cl = New-Cluster CL1 -Location $dc");
            host.Run("Add-VMHost host1 -Location $dc -User root -Password x -Force | Out-Null; Add-VMHost host2 -Location $cl -User root -Password x -Force | Out-Null");
            return host;
        }

        /// <summary>
        /// Turns pipeline output into its string forms so whole arrays compare with Assert.Equal;
        /// order follows the output as produced, which is why many scripts sort by name first.
        /// </summary>
        private static string[] Strings(System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> output)
        {
            return output.Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void HostsAreAddedSetToEachStateMovedAndRemoved()
        {
            using var host = TwoHosts("vc-host-1");
            // The standalone host in the datacenter reports WithVM as its swapfile policy, while
            // the clustered one reports InHostDatastore.
            Assert.Equal(new[] { "host1:True:WithVM", "host2:False:InHostDatastore" }, Strings(host.Run("Get-VMHost | Sort-Object Name | ForEach-Object { $_.Name + ':' + $_.IsStandalone + ':' + $_.VMSwapfilePolicy }")));

            // vm1 is never started, so putting host1 into maintenance does not run into the
            // powered-on check that the last maintenance test relies on.
            host.Run("New-VM -Name vm1 -VMHost host1 | Out-Null");
            // No obsolete-property warning: the user never read State.
            var output = host.Run("Set-VMHost host1,host2 -State Maintenance 3>&1 | ForEach-Object { \"$_\" } | Sort-Object");
            // 3>&1 merges the warning stream into the output, so any warning would show up as an
            // extra string beside the two host names Set-VMHost returns.
            Assert.Equal(new[] { "host1", "host2" }, Strings(output));
            // Both hosts go to Disconnected and then back to Maintenance, showing the state can be
            // changed in either direction.
            host.Run("Set-VMHost host1,host2 -State Disconnected | Out-Null");
            Assert.Equal(new[] { "Disconnected", "Disconnected" }, Strings(host.Run("Get-VMHost | ForEach-Object { \"$($_.ConnectionState)\" }")));
            host.Run("Set-VMHost host1,host2 -State Maintenance | Out-Null");
            Assert.Equal(new[] { "Maintenance", "Maintenance" }, Strings(host.Run("Get-VMHost | ForEach-Object { \"$($_.ConnectionState)\" }")));

            // Move-VMHost returns the moved host, so its Parent is already the new cluster.
            Assert.Equal("CL1", host.Run("(Move-VMHost host1 -Destination CL1).Parent.Name").Single().ToString());
            // Moving host2 to the datacenter places it in the datacenter's host folder, whose name
            // is host, rather than directly under DC1.
            host.Run("Move-VMHost host2 -Destination DC1 | Out-Null");
            Assert.Equal(new[] { "host1:CL1", "host2:host" }, Strings(host.Run("Get-VMHost | Sort-Object Name | ForEach-Object { $_.Name + ':' + $_.Parent.Name }")));

            // The confirmation names the operation.
            Assert.Equal("What if: Performing the operation \"Remove-VMHost\" on target \"host1\".", host.Run("$f = New-TemporaryFile; Start-Transcript $f | Out-Null; Remove-VMHost host1 -WhatIf; Stop-Transcript | Out-Null; (Get-Content $f) -match '^What if'").Single().ToString());
            // The -WhatIf message in the step above goes to the host display rather than the
            // pipeline, which is why a transcript file is used to catch it; this real removal also
            // takes host1's VM, leaving Get-VM empty.
            host.Run("Remove-VMHost host1 -Confirm:$false");
            Assert.Equal(new[] { "host2" }, Strings(host.Run("Get-VMHost | ForEach-Object Name")));
            Assert.Empty(host.Run("Get-VM"));
            // The local datastore of the removed host goes with it.
            Assert.Equal(Strings(host.Run("Get-Datastore -VMHost host2 | ForEach-Object Name")), Strings(host.Run("Get-Datastore | ForEach-Object Name")));
            // Lookup, duplicate and direct-connection failures arrive through the out parameter
            // rather than as exceptions.
            host.Run("Get-VMHost nosuch", out var notFound);
            Assert.Contains("VMHost with Name 'nosuch' was not found", notFound.First().ToString());
            host.Run("Add-VMHost host2 -Location DC1 -User root -Password x -Force", out var duplicate);
            Assert.Contains("'host2' is already managed by this server", duplicate.First().ToString());
            // esx-host-1 is a direct host connection, and adding another host through it is
            // refused.
            host.Run("Connect-VIServer esx-host-1 -User root -Password p | Out-Null; Add-VMHost host3 -Location (Get-Datacenter -Server esx-host-1) -User root -Password x -Force", out var direct);
            Assert.Contains("cannot manage other hosts", direct.First().ToString());
            // Removing the directly connected host through its own connection fails, and the next
            // check shows it is still listed.
            host.Run("Get-VMHost -Server esx-host-1 | Remove-VMHost -Confirm:$false", out var self);
            Assert.Contains("cannot remove itself", self.Single().ToString());
            Assert.Single(host.Run("Get-VMHost -Server esx-host-1"));
        }

        [Fact]
        public void HostsGoToStandbyStartRestartAndShutDown()
        {
            using var host = TwoHosts("vc-host-2");
            // Formats connection and power state together for each host in name order; reused
            // after every power change.
            const string power = "Get-VMHost | Sort-Object Name | ForEach-Object { \"$($_.ConnectionState)/$($_.PowerState)\" }";
            // Standby changes only the power state, so both hosts stay Connected.
            host.Run("Suspend-VMHost host1,host2 -Confirm:$false | Out-Null");
            Assert.Equal(new[] { "Connected/StandBy", "Connected/StandBy" }, Strings(host.Run(power)));
            // Start-VMHost returns the woken hosts, so their power state can be read straight from
            // its output.
            Assert.Equal(new[] { "PoweredOn", "PoweredOn" }, Strings(host.Run("Start-VMHost host1,host2 -Confirm:$false | ForEach-Object { \"$($_.PowerState)\" }")));

            // Without -Force a restart needs maintenance mode, so each of the two hosts yields an
            // error of its own.
            host.Run("Restart-VMHost host1,host2 -Confirm:$false", out var noForce);
            Assert.Equal(2, noForce.Length);
            Assert.Contains("not in maintenance mode. Use Force", noForce[0].ToString());
            // Once in maintenance the restart succeeds, and the hosts come back still in
            // maintenance and powered on.
            host.Run("Set-VMHost host1,host2 -State Maintenance | Out-Null; Restart-VMHost host1,host2 -Confirm:$false | Out-Null");
            Assert.Equal(new[] { "Maintenance/PoweredOn", "Maintenance/PoweredOn" }, Strings(host.Run(power)));
            // Shutting down leaves the hosts NotResponding as well as PoweredOff.
            host.Run("Stop-VMHost host1,host2 -Confirm:$false | Out-Null");
            Assert.Equal(new[] { "NotResponding/PoweredOff", "NotResponding/PoweredOff" }, Strings(host.Run(power)));
            // Start-VMHost only wakes a host from standby; a powered-off host gives an error
            // instead.
            host.Run("Start-VMHost host1 -Confirm:$false", out var notInStandby);
            Assert.Contains("The host is not in standby", notInStandby.Single().ToString());
        }

        [Fact]
        public void HostServicesAndFirewallAreSetStartedAndStopped()
        {
            using var host = TwoHosts("vc-host-3");
            // Picks the SSH service of both hosts by its key; every pipeline below starts from it.
            const string ssh = "Get-VMHostService -VMHost host1,host2 | Where-Object Key -eq TSM-SSH";
            // The On policy reads back in lower case as on.
            host.Run(ssh + " | Set-VMHostService -Policy On | Out-Null");
            Assert.Equal(new[] { "on:True", "on:True" }, Strings(host.Run(ssh + " | Start-VMHostService -Confirm:$false | ForEach-Object { $_.Policy + ':' + $_.Running }")));
            // Restarting keeps the service running.
            Assert.Equal(new[] { "True", "True" }, Strings(host.Run(ssh + " | Restart-VMHostService -Confirm:$false | ForEach-Object { \"$($_.Running)\" }")));
            host.Run(ssh + " | Stop-VMHostService -Confirm:$false | Out-Null");
            Assert.Equal(new[] { "False", "False" }, Strings(host.Run(ssh + " | ForEach-Object { \"$($_.Running)\" }")));
            // Stopping a service that is already stopped is an error, not a silent no-op.
            host.Run(ssh + " | Stop-VMHostService -Confirm:$false", out var notRunning);
            Assert.Contains("The service TSM-SSH is not running", notRunning.First().ToString());

            // Only incoming traffic is allowed, so outgoing still reads back False.
            host.Run("Get-VMHostFirewallDefaultPolicy -VMHost host1,host2 | Set-VMHostFirewallDefaultPolicy -AllowIncoming $true | Out-Null");
            Assert.Equal(new[] { "True:False", "True:False" }, Strings(host.Run("Get-VMHostFirewallDefaultPolicy -VMHost host1,host2 | ForEach-Object { \"$($_.IncomingEnabled):$($_.OutgoingEnabled)\" }")));
            // ServiceRunning stays False because the SSH service was stopped earlier in this test;
            // filtering by port 22 and enabled finds the exception just enabled on each host.
            host.Run("Get-VMHostFirewallException -VMHost host1,host2 -Name 'SSH Server' | Set-VMHostFirewallException -Enabled $true | Out-Null");
            Assert.Equal(new[] { "SSH Server:False", "SSH Server:False" }, Strings(host.Run("Get-VMHostFirewallException -VMHost host1,host2 -Port 22 -Enabled $true | ForEach-Object { $_.Name + ':' + $_.ServiceRunning }")));
            // The heartbeat exception cannot be disabled; the error says it is required.
            host.Run("Get-VMHostFirewallException -VMHost host1 -Name 'vCenter heartbeats' | Set-VMHostFirewallException -Enabled $false", out var required);
            Assert.Contains("is required", required.Single().ToString());
        }

        [Fact]
        public void HostTimeNtpSyslogAndSnmpAreSet()
        {
            using var host = TwoHosts("vc-host-4");
            // Adds two NTP servers to both hosts and removes the first, leaving one per host,
            // which Get-VMHostNtpServer lists host by host.
            host.Run("Add-VMHostNtpServer -VMHost host1,host2 -NtpServer ntp1.example,ntp2.example -Confirm:$false | Out-Null; Remove-VMHostNtpServer -VMHost host1,host2 -NtpServer ntp1.example -Confirm:$false");
            Assert.Equal(new[] { "ntp2.example", "ntp2.example" }, Strings(host.Run("Get-VMHostNtpServer -VMHost host1,host2")));
            // Removing an absent server names both the server and the host in the error.
            host.Run("Remove-VMHostNtpServer -VMHost host1 -NtpServer nosuch -Confirm:$false", out var noNtp);
            Assert.Contains("NTP server 'nosuch' does not exist on host 'host1'", noNtp.Single().ToString());

            // host1 takes a zone by name and host2 a zone object picked by wildcard from the
            // host's available zones; the assertion expects Asia/Tokyo for the latter.
            host.Run("Set-VMHost -VMHost host1 -TimeZone Europe/Berlin | Out-Null; Set-VMHost -VMHost host2 -TimeZone (Get-VMHostAvailableTimeZone -VMHost host2 -Name Asia/*) | Out-Null");
            Assert.Equal(new[] { "Europe/Berlin", "Asia/Tokyo" }, Strings(host.Run("Get-VMHost | Sort-Object Name | ForEach-Object { $_.TimeZone.Name }")));
            // An unknown zone name fails with a not-found error.
            host.Run("Set-VMHost -VMHost host1 -TimeZone nosuch", out var noZone);
            Assert.Contains("Could not find VMHostTimeZone with name 'nosuch'", noZone.First().ToString());

            // Passing $null as the log host clears host2's setting, so the Where-Object { $_ }
            // filter drops its empty entry and only host1's host and port remain.
            host.Run("Set-VMHostSysLogServer -VMHost host1,host2 -SysLogServer syslog.example -SysLogServerPort 514 | Out-Null; Set-VMHostSysLogServer -VMHost host2 -SysLogServer $null | Out-Null");
            Assert.Equal(new[] { "syslog.example:514" }, Strings(host.Run("Get-VMHostSysLogServer -VMHost host1,host2 | Where-Object { $_ } | ForEach-Object { $_.Host + ':' + $_.Port }")));
            // A log host given as a URL reads back whole.
            Assert.Equal("udp://syslog.example:1514", host.Run("Set-VMHostSysLogServer -VMHost host2 -SysLogServer 'udp://syslog.example:1514' | Out-Null; \"$(Get-VMHostSysLogServer -VMHost host2)\"").Single().ToString());

            // SNMP: the host of each direct host connection.
            host.Run("Connect-VIServer esx-host-4a -User root -Password p | Out-Null; Connect-VIServer esx-host-4b -User root -Password p | Out-Null");
            // Each direct connection yields the SNMP agent of its own host, so this pipeline
            // carries two agents.
            const string snmp = "Get-VMHostSnmp -Server esx-host-4a,esx-host-4b";
            host.Run(snmp + " | Set-VMHostSnmp -Enabled:$true -ReadOnlyCommunity public | Out-Null");
            // Testing an agent that has no trap targets fails, which is why a target is added
            // before the next test.
            host.Run(snmp + " | Test-VMHostSnmp", out var noTargets);
            Assert.Contains("The SNMP agent has no trap targets", noTargets.First().ToString());
            // Set-VMHostSnmp returns the agent it changed, which lets Test-VMHostSnmp follow it in
            // one pipeline.
            host.Run(snmp + " | Set-VMHostSnmp -TargetHost trap.example -TargetPort 162 -TargetCommunity public -AddTarget | Test-VMHostSnmp | Out-Null");
            Assert.Equal(new[] { "esx-host-4a:True:public:trap.example", "esx-host-4b:True:public:trap.example" },
                Strings(host.Run(snmp + " | Sort-Object { $_.VMHost.Name } | ForEach-Object { \"$($_.VMHost.Name):$($_.Enabled):$($_.ReadOnlyCommunities):$($_.TrapTargets[0].HostName)\" }")));
            // A criterion left out of -RemoveTarget matches any value: the port alone picks the target.
            host.Run(snmp + " | Set-VMHostSnmp -TargetHost trap2.example -TargetPort 1162 -TargetCommunity private -AddTarget | Set-VMHostSnmp -TargetPort 1162 -RemoveTarget | Out-Null");
            // The first target is removed by all three criteria; after it, both agents hold no
            // targets.
            host.Run(snmp + " | Set-VMHostSnmp -TargetHost trap.example -TargetPort 162 -TargetCommunity public -RemoveTarget | Out-Null");
            Assert.Equal(new[] { "0", "0" }, Strings(host.Run(snmp + " | ForEach-Object { \"$($_.TrapTargets.Count)\" }")));
        }

        [Fact]
        public void MaintenanceMovesPoweredOnVmsOnlyInAFullyAutomatedCluster()
        {
            // Builds its own layout: a fully automated DRS cluster holding host1 and host2, and
            // host3 standalone in the datacenter, with powered-on VMs on host1 and host3.
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-host-5 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$cl = New-Cluster CL1 -Location $dc -DrsEnabled -DrsAutomationLevel FullyAutomated; Add-VMHost host1 -Location $cl -User root -Password x -Force | Out-Null; Add-VMHost host2 -Location $cl -User root -Password x -Force | Out-Null");
            host.Run("Add-VMHost host3 -Location $dc -User root -Password x -Force | Out-Null; New-VM -Name vm1 -VMHost host1 | Start-VM | Out-Null; New-VM -Name vm3 -VMHost host3 -NumCpu 4 | Start-VM | Out-Null; New-VM -Name vm4 -VMHost host3 -NumCpu 2 | Start-VM | Out-Null");

            // -Evacuate in a fully automated cluster moves the running vm1 to host2, the other
            // member.
            host.Run("Set-VMHost host1 -State Maintenance -Evacuate | Out-Null");
            // The usage check after this one works out as: host1 is empty; host2 runs vm1 at 2400
            // MHz and 256 MB; vm3 and vm4 on host3 ask for six vCPUs, 14400 MHz at 2400 each, but
            // host3 reports its capacity of 9600 MHz, with 512 MB for two VMs.
            Assert.Equal("host2", host.Run("(Get-VM vm1).VMHost.Name").Single().ToString());
            // A host's CPU and memory use is that of its running VMs, its CPU use up to its capacity (4 cores at 2400 MHz).
            Assert.Equal(new[] { "host1:0:0", "host2:2400:256", "host3:9600:512" }, Strings(host.Run("Get-VMHost host1,host2,host3 | Sort-Object Name | ForEach-Object { '{0}:{1}:{2}' -f $_.Name, $_.CpuUsageMhz, $_.MemoryUsageMB }")));
            // host3 is standalone, outside any DRS cluster, so going into maintenance with running
            // VMs is refused.
            host.Run("Set-VMHost host3 -State Maintenance", out var poweredOn);
            Assert.Contains("Host 'host3' has powered-on VMs", poweredOn.Single().ToString());
        }

        [Fact]
        public void AHostNotGivenIsTheHostOfEachDirectHostConnection()
        {
            // Only direct host connections exist here, so cmdlets given -Server without -VMHost
            // fall back to each connection's own host.
            using var host = new ModuleHost();
            host.Run("Connect-VIServer esx-host-6a -User root -Password p | Out-Null; Connect-VIServer esx-host-6b -User root -Password p | Out-Null");
            Assert.Equal(new[] { "esx-host-6a", "esx-host-6b" }, Strings(host.Run("Get-VMHostService -Server esx-host-6a,esx-host-6b | Where-Object Key -eq ntpd | ForEach-Object { $_.VMHost.Name } | Sort-Object")));
            // Only the named connection is used, not every connected server.
            Assert.Equal(new[] { "esx-host-6b" }, Strings(host.Run("Get-VMHostFirewallDefaultPolicy -Server esx-host-6b | ForEach-Object { $_.VMHost.Name }")));
            // A host reached directly has the API version of its server.
            Assert.Equal("5.0", host.Run("Connect-VIServer esx50-host-6 -User root -Password p | Out-Null; (Get-VMHost -Server esx50-host-6).ApiVersion").Single().ToString());
            // A vCenter connection has no single host to fall back to, so VMHost stays unbound and
            // the mandatory-parameter error follows.
            host.Run("Connect-VIServer vc-host-6 -User u -Password p | Out-Null; Get-VMHostService -Server vc-host-6", out var noHost);
            Assert.Contains("Value cannot be found for the mandatory parameter VMHost", noHost.Single().ToString());
        }
    }
}
