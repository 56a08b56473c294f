using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Framework rules (EvteTo.VimAutomation.Sdk and ViCore.Util10) the Get-* cmdlets rest on: not-found reports.</summary>
    public class FrameworkGapTests
    {
        [Fact]
        public void NotFoundCheckSeesTheDefaultsTheRecordSet()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-q2-1 -User u -Password p | Out-Null");
            // No switch given: the record defaults to users, and EndProcessing checks the ids among them.
            var found = host.Run("Get-VIAccount -Id nobody,u", out var notFound);
            Assert.Equal(new[] { "u" }, found.Select(o => o.Properties["Id"].Value.ToString()).ToArray());
            Assert.Equal("VIAccount with Id 'nobody' was not found using the specified filter(s).", notFound.Single().ToString());
        }

        [Fact]
        public void UnknownNameTheServiceFilterReportsIsReportedOnce()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-q2-2 -User u -Password p | Out-Null; Connect-VIServer vc-q2-3 -User u -Password p | Out-Null");
            host.Run("New-CustomAttribute -Name Owner -Server vc-q2-2 | Out-Null; New-CustomAttribute -Name Owner -Server vc-q2-3 | Out-Null");
            // Both connections' name filters and the cmdlet's own check miss 'nosuch': one error.
            var found = host.Run("Get-CustomAttribute nosuch,Owner | ForEach-Object Name", out var notFound);
            Assert.Equal(new[] { "Owner", "Owner" }, found.Select(o => o.ToString()).ToArray());
            Assert.Equal("No item with Name 'nosuch' was found.", notFound.Single().ToString());
        }

        [Fact]
        public void UnknownNameOfAMandatoryParameterIsSkippedAndAnEmptyParameterStopsTheRecord()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-q2-4 -User u -Password p | Out-Null; $r = Get-Folder -NoRecursion; 'f1', 'f2' | ForEach-Object { New-Folder $_ -Location $r } | Out-Null");
            // The name transformation is not Critical: the unknown name is reported and the others are worked on.
            host.Run("Remove-Folder -Folder f1,nosuch -Confirm:$false", out var skipped);
            Assert.Equal("Could not find Folder with name 'nosuch'.", skipped.Single().ToString());
            Assert.Equal(new[] { "f2" }, host.Run("Get-Folder -Location $r -NoRecursion | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            // Left with no object, the mandatory ViParameter stops the record as well.
            host.Run("Remove-Folder -Folder nosuch -Confirm:$false", out var stopped);
            Assert.Equal(new[] { "Could not find Folder with name 'nosuch'.", "No objects were found for the parameter 'Folder'." }, stopped.Select(e => e.ToString()).ToArray());
        }
    }
}
