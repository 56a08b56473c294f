/*
 * Supplies a PowerShell host for tests that answers choice prompts from a preset label and records
 * each prompt's caption. It discards all output and fails on any other kind of input request. The
 * nested TestUI holds the answer and the caption list, and TestHost only forwards Answer and
 * Prompts to it. A test sets Answer before running a command that asks, and reads Prompts
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Management.Automation;
using System.Management.Automation.Host;
using System.Security;

namespace EvteTo.VimAutomation.Tests
{
    /// <summary>A host whose user answers each choice prompt with the choice labelled <see cref="Answer"/>.</summary>
    public sealed class TestHost : PSHost
    {
        private readonly TestUI _ui = new TestUI();
        /// <summary>
        /// Made once per instance, so InstanceId stays the same for the host's lifetime.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();

        /// <summary>The label of the choice to take (its '&amp;' marks ignored), e.g. "Accept Once".</summary>
        public string Answer { get => _ui.Answer; set => _ui.Answer = value; }
        /// <summary>
        /// Returns the UI's own list, so it holds the captions in the order the prompts were asked.
        /// </summary>
        public IList<string> Prompts => _ui.Prompts;

        public override string Name => "TestHost";
        public override Version Version => new Version(1, 0);
        public override Guid InstanceId => _id;
        public override PSHostUserInterface UI => _ui;
        public override CultureInfo CurrentCulture => CultureInfo.InvariantCulture;
        public override CultureInfo CurrentUICulture => CultureInfo.InvariantCulture;
        /// <summary>
        /// Exit requests and application notifications are ignored; nested prompts are refused.
        /// </summary>
        public override void SetShouldExit(int exitCode) { }
        public override void EnterNestedPrompt() => throw new NotSupportedException();
        public override void ExitNestedPrompt() => throw new NotSupportedException();
        public override void NotifyBeginApplication() { }
        public override void NotifyEndApplication() { }

        private sealed class TestUI : PSHostUserInterface
        {
            public string Answer;
            public readonly List<string> Prompts = new List<string>();

            /// <summary>
            /// Compares each label with its '&amp;' marks removed, so '&amp;Accept Once' matches an
            /// Answer of 'Accept Once'. The first match wins. With no match, including a null
            /// Answer, the caller's default index is returned.
            /// </summary>
            public override int PromptForChoice(string caption, string message, Collection<ChoiceDescription> choices, int defaultChoice)
            {
                Prompts.Add(caption);
                for (int i = 0; i < choices.Count; i++)
                    if (choices[i].Label.Replace("&", "") == Answer)
                        return i;
                return defaultChoice;
            }

            /// <summary>
            /// There is no raw console, and output of every kind is dropped, so tests observe only
            /// pipeline results and errors.
            /// </summary>
            public override PSHostRawUserInterface RawUI => null;
            public override string ReadLine() => "";
            public override SecureString ReadLineAsSecureString() => new SecureString();
            public override void Write(string value) { }
            public override void Write(ConsoleColor foregroundColor, ConsoleColor backgroundColor, string value) { }
            public override void WriteLine(string value) { }
            public override void WriteErrorLine(string value) { }
            public override void WriteDebugLine(string message) { }
            public override void WriteProgress(long sourceId, ProgressRecord record) { }
            public override void WriteVerboseLine(string message) { }
            public override void WriteWarningLine(string message) { }
            /// <summary>
            /// Field and credential prompts throw with the caption as the message, so a command
            /// asking for them fails the test and names the prompt.
            /// </summary>
            public override Dictionary<string, PSObject> Prompt(string caption, string message, Collection<FieldDescription> descriptions) =>
                throw new NotSupportedException(caption);
            public override PSCredential PromptForCredential(string caption, string message, string userName, string targetName) =>
                throw new NotSupportedException(caption);
            public override PSCredential PromptForCredential(string caption, string message, string userName, string targetName,
                PSCredentialTypes allowedCredentialTypes, PSCredentialUIOptions options) => throw new NotSupportedException(caption);
        }
    }
}
