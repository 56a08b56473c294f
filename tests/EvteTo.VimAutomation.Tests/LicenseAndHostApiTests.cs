/*
 * Checks licence data kept per entity and low-level host access, in a collection that never runs
 * beside other tests. One test stores licence data for a datacenter and a host through the licence
 * data manager and reads it back, per entity and as effective data. The other calls Get-EsxCli on
 * a host added through vCenter and Get-EsxTop on a direct host connection. Both first check the
 * not-connected error, then connect.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Runs alone: the connections made here (one straight to a host) would otherwise become the default servers of tests running beside them.</summary>
    [CollectionDefinition("LicenseAndHostApi", DisableParallelization = true)]
    public class LicenseAndHostApiCollection { }

    /// <summary>Licence data and low-level host access through the stand-in's internal API endpoint.</summary>
    [Collection("LicenseAndHostApi")]
    public class LicenseAndHostApiTests
    {
        [Fact]
        public void LicenseDataManagerKeepsAssociatedLicenseDataOfTwoEntities()
        {
            using var host = new ModuleHost();
            // Before any Connect-VIServer the manager cannot be fetched.
            host.Run("Get-LicenseDataManager", out var notConnected);
            Assert.Contains("not currently connected", notConnected.Single().ToString());
            host.Run("Connect-VIServer vc-licdata -User u -Password p | Out-Null");
            host.Run("$dc = New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)");
            host.Run("$h = Add-VMHost -Name host1 -Location $dc -User root -Password pw -Force");
            // Defines a session function that builds a LicenseData holding one key entry of the
            // given type and key; used for both entities below.
            host.Run("function LD($t, $k) { $e = New-Object EvteTo.VimAutomation.License.Types.LicenseKeyEntry; $e.TypeId = $t; $e.LicenseKey = $k; " +
                     "$d = New-Object EvteTo.VimAutomation.License.Types.LicenseData; $d.LicenseKeys = @($e); $d }");

            // Entities are named by the MoRef of their ExtensionData.
            host.Run("$m = Get-LicenseDataManager; $m.UpdateAssociatedLicenseData($dc.ExtensionData.MoRef, (LD 'dc' 'AAAAA-11111')); " +
                     "$m.UpdateAssociatedLicenseData($h.ExtensionData.MoRef, (LD 'esx' 'BBBBB-22222'))");

            // The host's effective data lists its own entry first and then the datacenter's, as
            // the expected strings show.
            var data = host.Run("$m.QueryAssociatedLicenseData($dc.ExtensionData.MoRef).ToString(); $m.QueryAssociatedLicenseData($h.ExtensionData.MoRef).ToString(); " +
                                "$m.QueryEffectiveLicenseData($h.ExtensionData.MoRef).ToString()");
            Assert.Equal(new[] { "(dc: AAAAA-11111)", "(esx: BBBBB-22222)", "(esx: BBBBB-22222, dc: AAAAA-11111)" }, data.Select(o => o.ToString()).ToArray());
        }

        [Fact]
        public void EsxCliReadsAnAddedHostAndEsxTopADirectlyConnectedOne()
        {
            using var host = new ModuleHost();
            host.Run("Get-EsxTop -Counter", out var notConnected);
            Assert.Contains("not currently connected", notConnected.Single().ToString());
            host.Run("Connect-VIServer vc-hostapi -User u -Password p | Out-Null");
            host.Run("$h = Add-VMHost -Name host7 -Location (New-Datacenter -Name DC1 -Location (Get-Folder -NoRecursion)) -User root -Password pw -Force");
            // EsxCli reaches the host added through vCenter and reports its inventory name.
            var name = host.Run("$esxcli = Get-EsxCli -VMHost $h; $esxcli.system.hostname.get().HostName");
            var results = host.Run("$esxcli.network.nic.list() | Select-Object Name,Speed | ForEach-Object { \"$($_.Name):$($_.Speed)\" }; " +
                                   "$v = $esxcli.system.version.get(); \"$($v.Version) $($v.GetType().Name)\"");
            // Get-EsxTop on the vCenter connection is refused; the direct host connection made
            // next is what it needs.
            host.Run("Get-EsxTop -Counter", out var toVC);
            Assert.Contains("only when connected directly to a host", toVC.Single().ToString());

            host.Run("$esx = Connect-VIServer esx-hostapi -User root -Password p");
            var nics = host.Run("Get-EsxTop -Server $esx -CounterName PNIC | ForEach-Object { $_.NicName }");

            // The assertions come after all runs, so results captured earlier are checked together
            // here.
            Assert.Equal("host7", name.Single().ToString());
            Assert.Equal(new[] { "vmnic0:1000", "vmnic1:1000", "5.1.0 EsxCliObjectImpl" }, results.Select(o => o.ToString()).ToArray());
            Assert.Equal(new[] { "vmnic0", "vmnic1" }, nics.Select(o => o.ToString()).ToArray());
            // With no name, -Counter lists the available counters, PNIC among them.
            Assert.Contains("PNIC", host.Run("Get-EsxTop -Server $esx -Counter | ForEach-Object { $_.Name }").Select(o => o.ToString()));
            host.Run("Get-EsxTop -Server $esx -Counter nosuch", out var notFound);
            Assert.Contains("No item with Name 'nosuch' was found", notFound.Single().ToString());
            // With both servers default, a host object of the direct host keeps its own server.
            host.Run("Set-PowerCLIConfiguration -DefaultVIServerMode Multiple -Scope Session -Confirm:$false | Out-Null; Connect-VIServer vc-hostapi -User u -Password p | Out-Null");
            // In Multiple mode Get-VMHost returns the hosts of both connections, and each EsxCli
            // object names its own host.
            Assert.Equal(new[] { "esx-hostapi", "host7" }, host.Run("Get-VMHost | Get-EsxCli | ForEach-Object { \"$($_.VMHost)\" } | Sort-Object").Select(o => o.ToString()).ToArray());
        }
    }
}
