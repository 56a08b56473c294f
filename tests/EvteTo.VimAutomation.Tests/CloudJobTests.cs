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
    }
}
