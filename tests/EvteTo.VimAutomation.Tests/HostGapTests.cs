using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Jobs 13/22: esxcli and the syslog server on hosts reached directly, against the in-process Vim stand-in.</summary>
    public class HostGapTests
    {
        private static string[] Strings(System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> output)
        {
            return output.Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void EsxCliAndSysLogServerWorkOnHostsReachedDirectly()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer esx-q1-1 -User root -Password p | Out-Null; Connect-VIServer esx-q1-2 -User root -Password p | Out-Null");
            Assert.Equal(new[] { "esx-q1-1:vmnic0,vmnic1", "esx-q1-2:vmnic0,vmnic1" }, Strings(host.Run("Get-VMHost | Sort-Object Name | ForEach-Object { $c = Get-EsxCli -VMHost $_; $c.system.hostname.get().HostName + ':' + (($c.network.nic.list() | ForEach-Object Name) -join ',') }")));
            host.Run("Set-VMHostSysLogServer -VMHost (Get-VMHost) -SysLogServer 'log1:1514' | Out-Null; Set-VMHostSysLogServer -VMHost (Get-VMHost -Server esx-q1-2) -SysLogServer $null | Out-Null");
            Assert.Equal(new[] { "esx-q1-1=log1:1514", "esx-q1-2=:" }, Strings(host.Run("Get-VMHost | Sort-Object Name | ForEach-Object { $s = Get-VMHostSysLogServer -VMHost $_; $_.Name + '=' + $s.Host + ':' + $s.Port }")));
            Assert.Equal("log1:1514", host.Run("(Get-EsxCli -VMHost (Get-VMHost -Server esx-q1-1)).system.syslog.config.get().RemoteHost").Single().ToString());
            host.Run("Set-VMHostSysLogServer -VMHost (Get-VMHost -Server esx-q1-1) -SysLogServer 'log1:x'", out var noPort);
            Assert.Contains("Specify a port", noPort.First().ToString());
        }
    }
}
