using System;
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>One CI server stand-in (with two provider VDCs, external networks and network pools) and one connected session for the cloud jobs.</summary>
    public sealed class CloudJobFixture : IDisposable
    {
        public StandIn Server { get; }
        public ModuleHost Host { get; }

        public CloudJobFixture()
        {
            Server = new StandIn("CIServer", "--port 0 --user admin --password secret --provider-vdc pvdc1 --provider-vdc pvdc2 --external-network ext1 --external-network ext2 --network-pool pool1 --network-pool pool2 --vim-server vc-cloudjobs");
            Host = new ModuleHost();
            Host.Host.Answer = "Accept Once";
            Host.Run($"Connect-CIServer 127.0.0.1 -Port {new Uri(Server.Url).Port} -User admin -Password secret | Out-Null");
        }

        public void Dispose()
        {
            Host.Run("Disconnect-CIServer * -Confirm:$false", out _);
            Host.Dispose();
            Server.Dispose();
        }
    }

    /// <summary>Cloud jobs 49-57 against the CI server stand-in; each test makes objects of its own names.</summary>
    public class CloudJobTests : IClassFixture<CloudJobFixture>
    {
        private readonly ModuleHost _host;

        public CloudJobTests(CloudJobFixture fixture) => _host = fixture.Host;

        private string[] Names(string script) => _host.Run(script).Select(o => o.ToString()).ToArray();

        private string Error(string script)
        {
            _host.Run(script, out var errors);
            return Assert.Single(errors).ToString();
        }

        [Fact]
        public void Job49SearchCloudAndGetCIView()
        {
            Assert.Equal(new[] { "vApp Author", "vApp User" }, Names("Search-Cloud Role -Name 'vApp*' | ForEach-Object Name"));
            Assert.Equal(new[] { "pvdc1", "pvdc2" }, Names("Search-Cloud ProviderVdc -Filter 'isEnabled==true' | ForEach-Object Name"));
            Assert.Equal(new[] { "Catalog Author", "Console Access Only" }, Names("Search-Cloud Role -Filter 'name==C*' | Get-CIView | ForEach-Object Name"));
            Assert.EndsWith("/api/admin/org/" + Names("(Get-Org System).Id")[0].Split(':').Last(),
                Names("Get-CIView -Id (Get-Org System).Id -ViewLevel Admin | ForEach-Object Href")[0]);
            Assert.Contains("Bad filter", Error("Search-Cloud Organization -Filter 'name=bad'"));
        }
        [Fact]
        public void Job50Orgs()
        {
            _host.Run("New-Org -Name j50a -FullName 'J50 A' -Description first; New-Org -Name j50b -FullName 'J50 B'");
            Assert.Equal(new[] { "J50 A", "J50 B" }, Names("Get-Org j50* | ForEach-Object FullName"));
            Assert.Equal(new[] { "False:chg", "False:chg" },
                Names("Get-Org j50a, j50b | Set-Org -FullName chg -Enabled:$false | ForEach-Object { \"$($_.Enabled):$($_.FullName)\" }"));
            Assert.Contains("DUPLICATE_NAME", Error("New-Org -Name j50a -FullName again"));
            _host.Run("Get-Org j50a, j50b | Remove-Org -Confirm:$false");
            Assert.Contains("'j50a' was not found", Error("Get-Org j50a"));
        }

        [Fact]
        public void Job51OrgVdcsProviderVdcsAndDatastores()
        {
            _host.Run("New-Org -Name j51 -FullName J51 | Out-Null");
            _host.Run("New-OrgVdc -Name j51a -Org j51 -ProviderVdc pvdc1 -AllocationModelPayAsYouGo -VMCpuCoreMHz 1000 -NetworkPool pool1 | Out-Null");
            _host.Run("New-OrgVdc -Name j51b -Org j51 -ProviderVdc pvdc2 -AllocationModelAllocationPool -CpuAllocationGHz 2 -MemoryAllocationGB 4 -StorageAllocationGB 100 | Out-Null");
            Assert.Equal(new[] { "j51a:pvdc1:pool1", "j51b:pvdc2:" }, Names("Get-OrgVdc -Org j51 | ForEach-Object { \"$($_.Name):$($_.ProviderVdc.Name):$($_.NetworkPool.Name)\" }"));
            Assert.Equal("2", Names("(Get-ProviderVdc pvdc2).CpuAllocatedGHz")[0]);
            Assert.Equal(new[] { "pvdc1-datastore", "pvdc2-datastore" }, Names("Get-ProviderVdc | Get-CIDatastore | ForEach-Object Name"));
            Assert.Equal(new[] { "False:20", "False:20" }, Names("Get-OrgVdc -Org j51 | Set-OrgVdc -Enabled:$false -VMMaxCount 20 | ForEach-Object { \"$($_.Enabled):$($_.VMMaxCount)\" }"));
            Assert.Contains("The CPU allocation is not valid", Error("New-OrgVdc -Name j51c -Org j51 -ProviderVdc pvdc1 -AllocationModelReservationPool -CpuAllocationGHz -1 -MemoryAllocationGB 4 -StorageAllocationGB 10"));
            _host.Run("Get-OrgVdc -Org j51 | Remove-OrgVdc -Confirm:$false");
            Assert.Empty(_host.Run("Get-OrgVdc -Org j51"));
            Assert.Equal("0", Names("(Get-ProviderVdc pvdc2).CpuAllocatedGHz")[0]);
        }
        [Fact]
        public void Job52ExternalNetworksPoolsAndOrgNetworks()
        {
            Assert.Equal(new[] { "ext1", "ext2" }, Names("Get-ExternalNetwork | ForEach-Object Name"));
            Assert.Equal(new[] { "pool1", "pool2" }, Names("Get-NetworkPool | ForEach-Object Name"));
            _host.Run("New-Org -Name j52 -FullName J52 | Out-Null");
            _host.Run("New-OrgNetwork -Name j52d -Org j52 -Direct -ExternalNetwork ext1 | Out-Null");
            _host.Run("New-OrgNetwork -Name j52i -Org j52 -Internal -NetworkPool pool1 -Gateway 10.0.0.1 -Netmask 255.255.255.0 -StaticIPPool '10.0.0.10-10.0.0.20' | Out-Null");
            _host.Run("New-OrgNetwork -Name j52r -Org j52 -Routed -ExternalNetwork ext2 -NetworkPool pool2 -Gateway 10.1.0.1 -Netmask 255.255.0.0 | Out-Null");
            Assert.Equal(new[] { "j52d:Direct:ext1", "j52i:Isolated:", "j52r:Routed:ext2" },
                Names("Get-OrgNetwork -Org j52 | ForEach-Object { \"$($_.Name):$($_.NetworkType):$($_.ExternalNetwork.Name)\" }"));
            Assert.Equal(new[] { "j52i:chg", "j52r:chg" }, Names("Get-OrgNetwork j52i, j52r | Set-OrgNetwork -Description chg | ForEach-Object { \"$($_.Name):$($_.Description)\" }"));
            Assert.Equal("8.8.8.8", Names("Get-OrgNetwork j52r | Set-OrgNetwork -PrimaryDns 8.8.8.8 | ForEach-Object PrimaryDns")[0]);
            Assert.Contains("not applicable", Error("Get-OrgNetwork j52i | Set-OrgNetwork -PrimaryDns 8.8.4.4"));
            _host.Run("Get-OrgNetwork -Org j52 | Remove-OrgNetwork -Confirm:$false");
            Assert.Empty(_host.Run("Get-OrgNetwork -Org j52"));
        }
    }
}
