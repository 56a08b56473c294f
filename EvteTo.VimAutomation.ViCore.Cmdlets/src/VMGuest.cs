/*
 * Implements the Get-VMGuest cmdlet, which reads the guest information of each given virtual
 * machine and writes it to the pipeline. The cmdlet's own DoWork only throws. The guest lookup
 * happens in GetVMGuestWorker, which CreateWorker builds from an output sink, a connection id and
 * an object list. The worker calls the guest service once per VM and writes each result as it
 * arrives. A VimException for one VM is reported to the error service, and the loop goes on with
 * the remaining VMs.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using Strings = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    [Cmdlet(VerbsCommon.Get, "VMGuest", ConfirmImpact = ConfirmImpact.None)]
    public class GetVmGuest : BaseCmdlet, ParallelConnectionExecutor
    {
        private VirtualMachine[] _vm;

        /// <summary>
        /// <para type="description">
        /// VMs to get the guest for.
        /// </para>
        /// </summary>
        [ObnArgumentTransformation(typeof(VirtualMachine))]
        [ViParameter(Mandatory = true)]
        [Parameter(Position = 0, ValueFromPipeline = true)]
        public VirtualMachine[] VM
        {
            get { return _vm; }
            set { _vm = value; }
        }


        private VIServer[] _server;

        /// <summary>
        /// <para type="description">
        /// Server(s) on which to perform the operation. This can be an array of either VIServer or
        /// string objects.
        /// </para>
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        public GetVmGuest()
        {
            // The same resource string names the operation in the worker's per-VM error messages.
            _opName = Strings.Core_GetVmGuest_OperationName;
        }

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }
        

        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
            out string parameterName,
            out bool isServerParameterObnOnly)
        {
            // The VM objects are converted to the Sdk interop base type, and "VM" is reported as
            // the parameter they came from.
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vm);
            parameterName = nameof(VM);
            isServerParameterObnOnly = false;
        }


        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            // This always throws, so calling the cmdlet's DoWork fails instead of doing any work.
            throw new NotImplementedException("The cmdlet logic is implemented in GetVMGuestWorker class");
        }

        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
        {
            // The list is downcast from the Sdk interop type to the ViCore interop type that the
            // worker constructor expects.
            return new GetVMGuestWorker(outputSink, connectionId, CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList));
        }

        /// <summary>
        /// The new modifier hides the inherited WriteOutput, and this version simply forwards to
        /// WriteObject.
        /// </summary>
        public new void WriteOutput(object obj)
        {
            WriteObject(obj);
        }
    }

    public class GetVMGuestWorker: CmdletWorker
    {
        public GetVMGuestWorker(
            ThreadSafeList outputSink,
            string connectionId,
            List<VIObjectCoreInterop> moList)
            : base(outputSink, connectionId, moList)
        {
        }


        protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
        {
            // The object list passes through NullToDefault before each entry is downcast to
            // VirtualMachineInterop.
            var vmList = CommonUtil.DowncastList<VIObjectCoreInterop,VirtualMachineInterop>(CommonUtil.NullToDefault(moList));
            foreach (var vm in vmList)
            {
                try
                {
                    // The guest service is called once for each VM, looked up by the VM's Uid.
                    VMGuestInterop vmGuest = Client.VmGuestService.GetVmGuest(vm.Uid);
                    WriteOutput(vmGuest);
                }
                catch (Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
                {
                    // Only VimException is caught here, wrapped with the operation name and the VM
                    // name. Any other exception type escapes the loop and ends processing of the
                    // remaining VMs.
                    var e = VmGuestCmdletBase.CreateVmSpecificException(Strings.Core_GetVmGuest_OperationName, vm.Name, vimException);
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                }
            }

            // No task list is returned, because results are written directly through WriteOutput.
            return null;
        }

    }
}
