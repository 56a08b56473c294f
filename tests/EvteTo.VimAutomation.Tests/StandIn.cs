using System;
using System.Diagnostics;
using System.IO;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>A stand-in server of stubs/, started as the README starts it; it prints the URL it listens on.</summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process _process;
        public string Url { get; }

        public StandIn(string name, string arguments)
        {
            // The stand-in is built in the same configuration as the tests (bin/<Configuration>/net10.0).
            string configuration = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;
            string dll = Path.Combine(ModuleHost.Root, "stubs", name, "bin", configuration, "net10.0", name + ".dll");
            _process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {arguments}")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            });
            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.Contains(" listening on "))
            {
            }
            Url = line?.Substring(line.IndexOf(" listening on ", StringComparison.Ordinal) + 14).Trim()
                  ?? throw new InvalidOperationException(name + " did not start: " + _process.StandardError.ReadToEnd());
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill(true);
            _process.Dispose();
        }
    }
}
