using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>Connections, stored credentials, settings, version and error report; each test uses server names of its own.</summary>
    public class ConnectionTests
    {
        /// <summary>The user config folder (XDG_CONFIG_HOME) of the test run: settings, recent servers and stored
        /// credentials go to a temp folder, not the user's own, and it is set before anything reads it.</summary>
        public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "evteto-tests-" + Guid.NewGuid().ToString("N"));

        [ModuleInitializer]
        internal static void UseTempConfigFolder() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);

        [Fact]
        public void ServersConnectAndDisconnectByObjectAndNameAndAStoredCredentialConnects()
        {
            using var host = new ModuleHost();
            host.Host.Answer = "Yes";
            var names = host.Run("$a = Connect-VIServer conn-one -User u -Password p; $b = Connect-VIServer conn-two -User u -Password p; " +
                                 "$global:DefaultVIServers | Sort-Object Name | ForEach-Object Name");
            Assert.Equal(new[] { "conn-one", "conn-two" }, names.Select(o => o.ToString()).ToArray());

            host.Run("Disconnect-VIServer $a -Confirm:$false; Disconnect-VIServer conn-two -Confirm:$false");
            Assert.Equal("0|False|False", host.Run("'' + @($global:DefaultVIServers).Count + '|' + $a.IsConnected + '|' + $b.IsConnected").Single().ToString());

            host.Run("New-VICredentialStoreItem -Host conn-stored -User su -Password sp | Out-Null");
            var stored = host.Run("$s = Connect-VIServer conn-stored -User su; $s.Name + '|' + $s.User + '|' + $s.IsConnected");
            Assert.Equal("conn-stored|su|True", stored.Single().ToString());
            host.Run("Disconnect-VIServer nosuch -Confirm:$false", out var notFound);
            Assert.Contains("Could not find VIServer with name 'nosuch'", notFound.Single().ToString());
            // Single mode: a new connection replaces the default servers (Multiple again after: settings are process-wide).
            Assert.Equal("conn-single", host.Run("Set-PowerCLIConfiguration -DefaultVIServerMode Single -Scope Session -Confirm:$false | Out-Null; Connect-VIServer conn-single -User u -Password p | Out-Null; " +
                "$global:DefaultVIServers.Name -join ','; Set-PowerCLIConfiguration -DefaultVIServerMode Multiple -Scope Session -Confirm:$false | Out-Null").Single().ToString());
        }

        [Fact]
        public void SettingsAreKeptAndVersionAndErrorReportAreGiven()
        {
            using var host = new ModuleHost();
            // A setting that leaves the other tests' connections alone (settings are kept for the whole process).
            Assert.Equal("User", host.Run("Set-PowerCLIConfiguration -WebOperationTimeoutSeconds 45 -Scope User -Confirm:$false | Where-Object Scope -eq User | ForEach-Object Scope").Single().ToString());

            Assert.Equal("45", host.Run("(Get-PowerCLIConfiguration -Scope User).WebOperationTimeoutSeconds").Single().ToString());
            Assert.Contains("Name=\"WebOperationTimeoutSeconds\" Value=\"45\"",
                File.ReadAllText(Path.Combine(ConfigHome, "EvteTo.VimAutomation", "settings.xml")));
            Assert.Contains("EvteTo.VimAutomation.ViCore.Cmdlets",
                host.Run("(Get-PowerCLIVersion).SnapinVersions | ForEach-Object Name").Select(o => o.ToString()));
            var destination = Path.Combine(ConfigHome, "reports");
            var report = host.Run($"Get-ErrorReport -ProblemDescription d -ProblemScriptTimeoutSeconds 20 -Destination '{destination}' " +
                                  "-ProblemScript { Get-PowerCLIVersion } -DontIncludeServerLogs").Single().BaseObject as FileInfo;
            Assert.True(report != null && report.Exists && report.DirectoryName == destination);
            // Without deprecation warnings a cmdlet's own obsolete warning is not written (the session setting is set back after).
            Assert.Equal("0", host.Run("Connect-VIServer conn-settings -User u -Password p | Out-Null; $h = Add-VMHost h1 -Location (New-Datacenter DC1 -Location (Get-Folder -NoRecursion)) -User root -Password p -Force; " +
                "Set-PowerCLIConfiguration -DisplayDeprecationWarnings $false -Scope Session -Confirm:$false | Out-Null; $x = Get-VMHostAdvancedConfiguration -VMHost $h -Name Mem.ShareScanTime 3>&1; @($x | Where-Object { \"$_\" -like 'This cmdlet is obsolete*' }).Count; " +
                "Set-PowerCLIConfiguration -DisplayDeprecationWarnings $true -Scope Session -Confirm:$false | Out-Null; Disconnect-VIServer conn-settings -Confirm:$false").Single().ToString());
            host.Run("Set-PowerCLIConfiguration -Confirm:$false", out var invalid);
            Assert.Contains("The specified arguments are not valid.", invalid.Single().ToString());
        }
    }
}
