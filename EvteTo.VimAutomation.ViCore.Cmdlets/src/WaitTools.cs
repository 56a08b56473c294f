/*
 * A PowerShell cmdlet that takes virtual machines or their guests, an optional timeout and
 * optional host credentials, in two parameter sets named VM and Guest.
 * GetMoListFromCmdletParameter hands the base class whichever of VM or Guest is set, along with
 * the name of the parameter it came from. The begin-processing hook checks host credentials only
 * when some were given.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    [Cmdlet(VerbsLifecycle.Wait, "Tools", ConfirmImpact = ConfirmImpact.None)]
    public class WaitTools : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        private VirtualMachine[] _vm = DefaultVmValue.ArrayInstance;
        /// <summary>
        /// -1 marks "not given", since ValidateRange keeps any bound TimeoutSeconds at 0 or above.
        /// </summary>
        private int _timeoutSeconds = -1;
        [ProviderContext(SearchUp = false)]
        [ObnArgumentTransformation(typeof(VirtualMachine))]
        [Parameter(Position = 1, ValueFromPipeline = true, ParameterSetName = VM_PARAMETER_SET), ViParameter(Mandatory = true)]
        public VirtualMachine[] VM
        {
            get { return _vm; }
            set { _vm = value; }
        }

        [ValidateRange(0, Int32.MaxValue)]
        [Parameter(Position = 0)]
        public int TimeoutSeconds
        {
            get { return _timeoutSeconds; }
            set { _timeoutSeconds = value; }
        }

        [Parameter]
        public PSCredential HostCredential
        {
            get { return _hostCredential; }
            set { _hostCredential = value; }
        }

        [Parameter]
        public String HostUser
        {
            get { return _hostUser; }
            set { _hostUser = value; }
        }

        [SecureStringArgumentTransformation]
        [Parameter]
        public SecureString HostPassword
        {
            get { return _hostPassword; }
            set { _hostPassword = value; }
        }

        [Parameter(Position = 1, ValueFromPipeline = true, Mandatory = true, ParameterSetName = GUEST_PARAMETER_SET)]
        public VMGuest[] Guest
        {
            get { return _guest; }
            set { _guest = value; }
        }


        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        [Parameter(ParameterSetName = VM_PARAMETER_SET)]
        public new VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        private PSCredential _hostCredential;
        private String _hostUser;
        private SecureString _hostPassword;

        private VMGuest[] _guest;
        private VIServer[] _server;
        /// <summary>
        /// These values also equal the VM and Guest parameter names, which is why
        /// GetMoListFromCmdletParameter can report them as parameterName.
        /// </summary>
        private const string VM_PARAMETER_SET = "VM";
        private const string GUEST_PARAMETER_SET = "Guest";

        protected override void GetMoListFromCmdletParameter(
            out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // Any non-null VM wins; Guest is used only when VM is null.
            if (VM != null)
            {
                moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VM);
                parameterName = VM_PARAMETER_SET;
            }
            else
            {
                moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(Guest);
                parameterName = GUEST_PARAMETER_SET;
            }
            // Set to true here, unlike in Set-ScsiController, whichever parameter set supplied the
            // objects.
            isServerParameterObnOnly = true;
        }

        protected override Type[] AffectedObjectTypes
        {
            // No affected object types are reported for this command.
            get { return null; }
        }

        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            // HostPassword alone doesn't trigger the check; a credential or a user name must be
            // present.
            if (_hostCredential != null || _hostUser != null)
            {
                // User and password are passed by reference, so the helper may overwrite these
                // fields; "host" and Host.UI are passed through unchanged.
                SharedParameterHelper.TryValidateCredential(_hostCredential,
                                                           ref _hostUser,
                                                           ref _hostPassword,
                                                           "host",
                                                           true,
                                                           Host.UI);
            }
        }
    }
}
