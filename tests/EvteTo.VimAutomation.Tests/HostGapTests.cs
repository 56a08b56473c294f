/*
 * Runs esxcli and syslog cmdlets against two hosts reached directly, with no central server, and
 * checks that VM start orders stay distinct on one host. Each test creates its own ModuleHost, and
 * Strings turns output into text for the asserts.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Esxcli and the syslog server on hosts reached directly, and unique VM start orders, against the in-process Vim stand-in.</summary>
    public class HostGapTests
    {
        /// <summary>
        /// Keeps the pipeline order and uses each object's ToString.
        /// </summary>
        private static string[] Strings(System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> output)
        {
            return output.Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void EsxCliAndSysLogServerWorkOnHostsReachedDirectly()
        {
            using var host = new ModuleHost();
            // Both connections are made directly to hosts, so Get-VMHost returns one host per
            // connection.
            host.Run("Connect-VIServer esx-q1-1 -User root -Password p | Out-Null; Connect-VIServer esx-q1-2 -User root -Password p | Out-Null");
            // Each host's esxcli reports its own hostname. Sorting by name fixes the order of the
            // two lines.
            Assert.Equal(new[] { "esx-q1-1:vmnic0,vmnic1", "esx-q1-2:vmnic0,vmnic1" }, Strings(host.Run("Get-VMHost | Sort-Object Name | ForEach-Object { $c = Get-EsxCli -VMHost $_; $c.system.hostname.get().HostName + ':' + (($c.network.nic.list() | ForEach-Object Name) -join ',') }")));
            // The first call sets the server on both hosts. The second clears it again on esx-q1-2
            // only, with $null.
            host.Run("Set-VMHostSysLogServer -VMHost (Get-VMHost) -SysLogServer 'log1:1514' | Out-Null; Set-VMHostSysLogServer -VMHost (Get-VMHost -Server esx-q1-2) -SysLogServer $null | Out-Null");
            // A cleared setting has an empty host and port, hence "esx-q1-2=:".
            Assert.Equal(new[] { "esx-q1-1=log1:1514", "esx-q1-2=:" }, Strings(host.Run("Get-VMHost | Sort-Object Name | ForEach-Object { $s = Get-VMHostSysLogServer -VMHost $_; $_.Name + '=' + $s.Host + ':' + $s.Port }")));
            Assert.Equal("log1:1514", host.Run("(Get-EsxCli -VMHost (Get-VMHost -Server esx-q1-1)).system.syslog.config.get().RemoteHost").Single().ToString());
            // A port that is not a number is refused.
            host.Run("Set-VMHostSysLogServer -VMHost (Get-VMHost -Server esx-q1-1) -SysLogServer 'log1:x'", out var noPort);
            Assert.Contains("Specify a port", noPort.First().ToString());
            // Help of any element; optional parameters may be left out.
            Assert.Equal(new[] { "get", "loghost reset" }, Strings(host.Run("$c = Get-EsxCli -VMHost (Get-VMHost -Server esx-q1-2); $c.system.hostname.help().Method -join ' '; ($c.system.syslog.config.help('set').Param | ForEach-Object Name) -join ' '")));
            // $c set in the previous script is still in the session. The $null second argument
            // leaves the optional parameter out.
            Assert.Equal("udp://loghost:514", host.Run("$c.system.syslog.config.set('udp://loghost:514', $null) | Out-Null; $c.system.syslog.config.get().RemoteHost").Single().ToString());
            // The type manager keeps the types whose name holds the filter, ignoring case.
            Assert.Equal(new[] { "vim.EsxCLI.system.syslog.config" }, Strings(host.Run("$c.TypeManager.QueryTypeInfo('SYSLOG')['managedTypeInfo'] | ForEach-Object name")));
            host.Run("$c.system.syslog.config.set($null, 'x')", out var badReset);
            // The error's exception message names the setting that cannot be reset.
            Assert.Equal("The syslog setting x cannot be reset.", badReset.Single().Exception.Message);
        }

        [Fact]
        public void StartOrdersOfVmsOnAHostStayUnique()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-q1-3 -User u -Password p | Out-Null; $dc = New-Datacenter DC1 -Location (Get-Folder -NoRecursion); Add-VMHost h1 -Location $dc -User root -Password x -Force | Out-Null");
            // The host start policy is enabled before the per-VM orders are set.
            host.Run("'v1','v2','v3' | ForEach-Object { New-VM -Name $_ -VMHost h1 | Out-Null }; Get-VMHostStartPolicy -VMHost h1 | Set-VMHostStartPolicy -Enabled:$true | Out-Null");
            // v1 and v2 both ask for order 1, and v3 asks for order 2.
            host.Run("Get-VMStartPolicy -VM v1 | Set-VMStartPolicy -StartAction PowerOn -StartOrder 1 | Out-Null; Get-VMStartPolicy -VM v2 | Set-VMStartPolicy -StartAction PowerOn -StartOrder 1 | Out-Null; Get-VMStartPolicy -VM v3 | Set-VMStartPolicy -StartAction PowerOn -StartOrder 2 | Out-Null");
            // The orders end up distinct: v2 keeps 1, v3 holds 2, and v1 ends at 3.
            Assert.Equal(new[] { "v1=3", "v2=1", "v3=2" }, Strings(host.Run("Get-VMStartPolicy -VM v1,v2,v3 | Sort-Object { $_.VM.Name } | ForEach-Object { $_.VM.Name + '=' + $_.StartOrder }")));
        }
    }
}
