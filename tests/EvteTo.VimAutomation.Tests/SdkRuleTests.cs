using System.Linq;
using System.Management.Automation;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>The Sdk framework's rules that every Vim command rests on: names resolved on each connected server,
    /// input grouped by its connection, and the error categories the records carry.</summary>
    public class SdkRuleTests
    {
        [Fact]
        public void NamesResolveOnEveryDefaultServerAndInputIsGroupedByConnection()
        {
            using var host = new ModuleHost();
            // Multiple default servers, as a user's "Yes" to the multiple-servers question makes them.
            host.Run("Set-PowerCLIConfiguration -DefaultVIServerMode Multiple -Scope Session -Confirm:$false | Out-Null");
            host.Run("$a = Connect-VIServer vc-sdk-a -User u -Password p; $b = Connect-VIServer vc-sdk-b -User u -Password p");
            host.Run("New-Datacenter D1 -Location (Get-Folder -NoRecursion -Server $a) | Out-Null; " +
                     "'D1', 'D2' | ForEach-Object { New-Datacenter $_ -Location (Get-Folder -NoRecursion -Server $b) } | Out-Null");

            var renamed = host.Run("Set-Datacenter D1 -Name D9 | ForEach-Object { $_.Uid }").Select(o => o.ToString()).ToArray();
            Assert.Equal(2, renamed.Length);
            Assert.Contains(renamed, uid => uid.Contains("@vc-sdk-a:"));
            Assert.Contains(renamed, uid => uid.Contains("@vc-sdk-b:"));

            host.Run("Get-Datacenter | Remove-Datacenter -Confirm:$false");
            Assert.Empty(host.Run("Get-Datacenter -Server $a, $b"));
        }

        [Fact]
        public void ErrorsCarryTheirCategory()
        {
            using var host = new ModuleHost();
            host.Run("Connect-VIServer vc-sdk-err -User u -Password p | Out-Null; Disconnect-VIServer vc-sdk-err -Confirm:$false");
            host.Run("Connect-VIServer vc-sdk-err -User u -Password wrong", out var login);
            Assert.Equal(ErrorCategory.NotSpecified, login.Single().CategoryInfo.Category);
            Assert.Contains("login", login.Single().ToString(), System.StringComparison.OrdinalIgnoreCase);

            host.Run("Connect-VIServer vc-sdk-err -User u -Password p | Out-Null");

            host.Run("Get-Datacenter nosuch", out var notFound);
            Assert.Equal(ErrorCategory.ObjectNotFound, notFound.Single().CategoryInfo.Category);

            // A critical parameter given a name that resolves to nothing stops the command.
            host.Run("Remove-Folder -Folder nosuch -Confirm:$false", out var stopped);
            Assert.Equal(ErrorCategory.InvalidArgument, stopped.Last().CategoryInfo.Category);
            Assert.Contains("No objects were found for the parameter 'Folder'", stopped.Last().ToString());
        }
    }
}
