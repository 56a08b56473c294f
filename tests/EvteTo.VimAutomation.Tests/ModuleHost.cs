using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

// The module keeps its connections process-wide, as one PowerShell session would: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>A runspace with the module imported from out/module/, as the README's start imports it.</summary>
    public sealed class ModuleHost : IDisposable
    {
        public static readonly string Root = FindRoot();
        public static readonly string ModulePath = Path.Combine(Root, "out", "module", "EvteTo.VimAutomation.psd1");
        private readonly Runspace _runspace;
        public TestHost Host { get; } = new TestHost();

        public ModuleHost()
        {
            var state = InitialSessionState.CreateDefault2();
            state.ImportPSModule(new[] { ModulePath });
            _runspace = RunspaceFactory.CreateRunspace(Host, state);
            _runspace.Open();
        }

        /// <summary>Runs a script; returns its output, and the errors it wrote in <paramref name="errors"/>.</summary>
        public Collection<PSObject> Run(string script, out ErrorRecord[] errors)
        {
            using var ps = PowerShell.Create();
            ps.Runspace = _runspace;
            ps.AddScript(script);
            var output = ps.Invoke();
            errors = ps.Streams.Error.ToArray();
            return output;
        }

        /// <summary>Runs a script that must write no error.</summary>
        public Collection<PSObject> Run(string script)
        {
            var output = Run(script, out var errors);
            if (errors.Length > 0)
                throw new InvalidOperationException(string.Join(Environment.NewLine, errors.Select(e => e.ToString())));
            return output;
        }

        public void Dispose() => _runspace.Dispose();

        private static string FindRoot()
        {
            var dir = AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "EvteTo.VimAutomation.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir ?? throw new DirectoryNotFoundException("EvteTo.VimAutomation.sln");
        }
    }
}
