/*
 * Runs Get-EsxSoftwareChannel against a StandIn server started with two depots, alpha holding two
 * channels and beta one, which the session reaches through the IMAGEBUILDER_SERVICE_URL
 * environment variable. A second test points that variable at a local address where the connection
 * is refused and checks that the error reports it.
 */
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>The image builder's software channels.</summary>
    public class ImageBuilderTests
    {
        [Fact]
        public void GetEsxSoftwareChannelListsTheChannelsOfEachDepot()
        {
            using var server = new StandIn("ImageBuilderServer", "--depot alpha=main,patches --depot beta=partner");
            using var host = new ModuleHost();
            host.Run($"$env:IMAGEBUILDER_SERVICE_URL = '{server.Url}'");

            var all = host.Run("Get-EsxSoftwareChannel | ForEach-Object Name");
            // Names are sorted before comparing because the order across depots is not asserted.
            Assert.Equal(new[] { "main", "partner", "patches" }, all.Select(o => o.ToString()).OrderBy(n => n).ToArray());

            var beta = host.Run("Get-EsxSoftwareChannel | Where-Object DepotUrl -like '*beta*' | ForEach-Object DepotUrl | Select-Object -First 1");
            // A hashtable holding only DepotUrl names the depot, so only beta's channel comes
            // back.
            var onlyBeta = host.Run($"Get-EsxSoftwareChannel -SoftwareDepot @{{DepotUrl='{beta[0]}'}} | ForEach-Object Name");
            Assert.Equal(new[] { "partner" }, onlyBeta.Select(o => o.ToString()).ToArray());
        }

        [Fact]
        public void GetEsxSoftwareChannelWithNoServerGivesTheConnectionError()
        {
            using var host = new ModuleHost();
            host.Run("$env:IMAGEBUILDER_SERVICE_URL = 'http://127.0.0.1:9/sdk/imagefactoryService'");
            host.Run("Get-EsxSoftwareChannel", out var errors);
            Assert.Contains(errors, e => e.Exception.ToString().Contains("refused"));
        }
    }
}
