/*
 * Gets virtual machine start policies, either for whole hosts or for chosen virtual machines. The
 * cmdlet accepts VMHost or VM, and TryValidateParameterListEx_OnProcessRecord throws unless
 * exactly one of the two fields is non-null. GetMoListFromCmdletParameter sends on the host list
 * when VMHost is set and the VM list otherwise. CreateWorker passes a flag that tells the worker
 * which kind of object the list holds. The worker then asks for the policy by host, or checks that
 * each virtual machine still exists on the server before asking for its policy. A custom parameter
 * binder skips binding the host context parameter when VM is given.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ParallelConnectionExecutor = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor;
using ParameterHelper = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParameterHelper;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">The Get-VMStartPolicy cmdlet gets the vSphere DRS virtual machine start policy defined for hosts, or the start policy for a specific virtual machine on a host.</para>
   /// </summary>
   ///
   /// <example>
   /// <code>
   /// PS> get-vmhost -Name esx01 | get-vmstartpolicy
   /// </code>
   /// <para>Retrieves the policy defined for the host esx01.</para>
   /// </example>
   /// <example>
   /// <code>
   /// PS> get-vmhost -Name esx01 | get-vm | get-vmstartpolicy
   /// </code>
   /// <para>Retrieves the policy defined for a specific virtual machine on the host esx01.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Get, "VMStartPolicy")]
   public class GetVMStartPolicy : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Both object fields start from framework default instances rather than null; the null
      /// checks in validation and in the mo-list choice work on whatever values these fields hold
      /// after binding.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
      private VirtualMachine[] _vm = DefaultVmValue.ArrayInstance;
      private VIServer[] _server;

      /// <summary>
      /// <para type="description">Specifies the value of the host for which this cmdlet retrieves a policy.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [ProviderContext]
      [Alias("Host")]
      [VmHostContextParameter]
      [Parameter(ValueFromPipeline = true)]
      [ViParameterAttribute(Mandatory = false)]
      [ObnArgumentTransformation(new[] { typeof(VMHost) })]
      public VMHost[] VMHost
      {
         get
         {
            return _vmHost;
         }
         set
         {
            _vmHost = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies a virtual machine for which this cmdlet gets the start policy. If you use the VM parameter, the cmdlet retrieves the start policy for the specified virtual machine only. If you omit this parameter, the cmdlet retrieves the start policy for all virtual machines on the specified host.</para>
      /// </summary>
      [System.Management.Automation.Parameter(Position = 0, ValueFromPipeline = true)]
      [ProviderContext(AcceptableType = typeof(VirtualMachine))]
      [ObnArgumentTransformation(new[] { typeof(VirtualMachine) })]
      [ValidateNotNullOrEmpty]
      public VirtualMachine[] VM
      {
         get
         {
            return _vm;
         }
         set
         {
            _vm = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the vSphere servers to perform the operation on. If no server is specified, then EvteTo vSphere PowerCLI uses the default servers.</para>
      /// </summary>
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // VMHost is checked first, so when it is non-null the host list is used and VM is ignored
         // here; the validation method is what rejects giving both.
         if (VMHost != null)
         {
            parameterName = "VMHost";
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         }
         else
         {
            parameterName = "VM";
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vm);
         }

         // Set to false on both branches, so it does not depend on which parameter was chosen.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Validate the parameters set on OnProcessRecord level
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Both lists set, for example hosts piped in together with -VM, raises the
         // parameter-mismatch client-side error; the method throws rather than returning false.
         if (_vmHost != null && _vm != null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Core_GetVmStartPolicy_TryValidateParameterList_ParameterSetMissmatch",
               ErrorCategory.InvalidArgument,
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService);
         }
         // Neither list set raises a separate "no parameter specified" error, so the method only
         // returns true when exactly one of the two is non-null.
         if (_vmHost == null && _vm == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Core_GetVmStartPolicy_TryValidateParameterList_NoParameterSpecified",
               ErrorCategory.InvalidArgument,
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService);
         }
         return true;
      }

      /// <summary>
      /// Never used for the real work: the per-object logic runs in GetVMStartPolicyWorker, which
      /// is built through CreateWorker.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMStartPolicyWorker class");
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The flag `_vmHost != null` must match the choice made in GetMoListFromCmdletParameter,
         // which also tests VMHost, a property that returns _vmHost; a mismatch would make the
         // worker cast hosts to VirtualMachineInterop or the other way round.
         return new GetVMStartPolicyWorker(outputSink, connectionId,
            CommonUtil.DowncastList<VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList), _vmHost != null);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      /// <summary>
      /// Changes only the rule for binding the host context parameter; all other binding stays as
      /// in ParameterBinder.
      /// </summary>
      private class CustomParameterBinder : ParameterBinder
      {
         public CustomParameterBinder(ParameterHelper parameterHelper)
            : base(parameterHelper)
         { }

         /// <summary>
         /// Returns false when the VM property is non-null, so the host context is not bound
         /// alongside explicit virtual machines; otherwise it returns true.
         /// </summary>
         protected override bool ShouldBindHostContextParameter()
         {
            var client = true;
            if (((GetVMStartPolicy)Cmdlet).VM != null)
            {
               client = false;
            }
            return client;
         }
      }

      /// <summary>
      /// Replaces the default binder with CustomParameterBinder and sets its Cmdlet to this
      /// instance, which ShouldBindHostContextParameter needs because it casts Cmdlet to
      /// GetVMStartPolicy.
      /// </summary>
      public GetVMStartPolicy()
      {
         _parameterBinder = new CustomParameterBinder(_parameterHelper);
         _parameterBinder.Cmdlet = this;
      }
   }

   public class GetVMStartPolicyWorker : CmdletWorker
   {
      /// <summary>
      /// True means moList holds hosts, false means it holds virtual machines; the value is fixed
      /// when the worker is built.
      /// </summary>
      private readonly bool _vmHostSpecified;
      public GetVMStartPolicyWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList, bool vmHostSpecified)
         : base(outputSink, connectionId, moList)
      {
         _vmHostSpecified = vmHostSpecified;
      }

      protected override List<TaskInterop> DoWork(List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         if (_vmHostSpecified)
         {
            foreach (var vmhost in moList)
            {
               try
               {
                  // Each host's policy is fetched with one call; a VimException is reported and
                  // the loop goes on to the next host.
                  WriteOutput(Client.VmService.GetVmStartPolicyByHost((VMHostInterop)vmhost), true);
               }
               catch (Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
            }
         }
         else
         {
            foreach (var vm in moList)
            {
               Exception ex;
               // Checks by Id that the virtual machine still exists on this connection; if it does
               // not, the returned exception and the VM name are wrapped into an ObjectNotFound
               // error, the error is reported, and the policy lookup is skipped.
               if (!Client.MoService.IsMoExisting(((VirtualMachineInterop)vm).Id, out ex))
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateServerWrapperException(
                     "Core_GetVmStartPolicy_TryValidateParameterList_NotExistingVm",
                     ErrorCategory.ObjectNotFound,
                     vm,
                     ex,
                     typeof(InvalidArgument),
                     ResourceHelper.ResourceService,
                     vm.Client.ConnectionId, ((VirtualMachineInterop)vm).Name));
                  // Skips the start policy call for a virtual machine that was not found, so only
                  // one error is reported for it.
                  continue;
               }

               try
               {
                  WriteOutput(Client.VmService.GetVmStartPolicyByVm((VirtualMachineInterop)vm), true);
               }
               catch (Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
            }
         }
         // Returns null because reading start policies starts no server tasks.
         return null;
      }
   }
}
