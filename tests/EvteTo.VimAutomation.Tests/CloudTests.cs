using System;
using System.Linq;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Connecting to the CI server stand-in and listing its orgs.</summary>
    public class CloudTests
    {
        [Fact]
        public void ConnectCIServerListsOrgsAndDisconnects()
        {
            using var server = new StandIn("CIServer", "--port 0 --user admin --password secret");
            using var host = new ModuleHost();
            // Accept Once is the answer given to the certificate prompt that the next connect
            // raises; the assertion after the connect checks that the recorded prompt text
            // mentions a certificate.
            host.Host.Answer = "Accept Once";
            int port = new Uri(server.Url).Port;

            host.Run($"Connect-CIServer 127.0.0.1 -Port {port} -User admin -Password secret | Out-Null");
            Assert.Contains(host.Host.Prompts, p => p.Contains("certificate"));
            Assert.Equal("admin", host.Run("$global:DefaultCIServers[0].User")[0].ToString());
            Assert.Equal(new[] { "System" }, host.Run("Get-Org | ForEach-Object Name").Select(o => o.ToString()).ToArray());

            // The out list collects the errors of the script, and a missing org gives exactly one
            // error naming it.
            host.Run("Get-Org nosuch", out var notFound);
            Assert.Contains("nosuch", notFound.Single().ToString());

            // Connecting by the name localhost adds a second connection, and -Server localhost
            // must pick that one for New-Org; the Disconnect with * then closes both.
            Assert.Equal(new[] { "bylocalhost" }, host.Run($"Connect-CIServer localhost -Port {port} -User admin -Password secret | Out-Null; New-Org -Name bylocalhost -FullName x -Server localhost | ForEach-Object Name").Select(o => o.ToString()).ToArray());
            host.Run("Disconnect-CIServer * -Confirm:$false");
            Assert.Equal(0, (int)host.Run("@($global:DefaultCIServers).Count")[0].BaseObject);

            // Disconnecting a connection made with a session id ends that session on the server.
            host.Run($"$s = (Invoke-WebRequest -SkipCertificateCheck -Method Post https://127.0.0.1:{port}/api/sessions -Headers @{{ Authorization = 'Basic ' + [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes('admin@System:secret')) }}).Headers['x-vcloud-authorization'][0]; " +
                $"Connect-CIServer 127.0.0.1 -Port {port} -SessionId $s | Disconnect-CIServer -Confirm:$false");
            // The session was ended by the disconnect, so reconnecting with the same id must write
            // at least one error.
            host.Run($"Connect-CIServer 127.0.0.1 -Port {port} -SessionId $s", out var ended);
            Assert.NotEmpty(ended);

            host.Run($"Connect-CIServer 127.0.0.1 -Port {port} -User admin -Password wrong", out var refused);
            Assert.Contains("Invalid user name or password", refused.Single().ToString());

            using var second = new StandIn("CIServer", "--port 0 --user admin --password secret");
            // With InvalidCertificateAction Fail the refused certificate is written as a warning, not again as an error.
            host.Run("Set-PowerCLIConfiguration -InvalidCertificateAction Fail -Scope Session -Confirm:$false | Out-Null; " +
                $"Connect-CIServer 127.0.0.1 -Port {new Uri(second.Url).Port} -User admin -Password secret -WarningVariable w; Set-PowerCLIConfiguration -InvalidCertificateAction Prompt -Scope Session -Confirm:$false | Out-Null", out var failed);
            // No errors are written and no connection is added, because the refused certificate
            // goes only to the warning stream.
            Assert.Empty(failed);
            Assert.Equal(0, (int)host.Run("@($global:DefaultCIServers).Count")[0].BaseObject);
            // With InvalidCertificateAction Warn the certificate errors are written once, with no empty warning beside them.
            string[] warnings = host.Run("Set-PowerCLIConfiguration -InvalidCertificateAction Warn -Scope Session -Confirm:$false | Out-Null; " +
                $"Connect-CIServer 127.0.0.1 -Port {new Uri(second.Url).Port} -User admin -Password secret -WarningVariable w | Out-Null; Disconnect-CIServer * -Confirm:$false; " +
                "Set-PowerCLIConfiguration -InvalidCertificateAction Prompt -Scope Session -Confirm:$false | Out-Null; $w | ForEach-Object { \"$($_.Message)\".Trim() }").Select(o => o.ToString()).ToArray();
            // Each warning message is trimmed, so an empty warning would show up as an empty
            // string; exactly one string is required, and it must not be empty.
            Assert.NotEmpty(Assert.Single(warnings));
        }
    }
}
